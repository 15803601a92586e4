/*
 * Lays out ground and drives the stage counter guankashuliang, which WitchS also reads and writes.
 * Start lays 15 tiles at 0.5 spacing from x -17.19, leaving lastdimianPos at -10.19. Once the
 * Witch dialogue flags, shoming.shuoming and Starttime allow it, Update shows the UI button and
 * begins a cycle. Each cycle picks a gap buzheng, sends WitchS ahead and counts the stage down;
 * when WitchS stops, it triggers building. OverExist checks for arrival at the end and runs the
 * scoring.
 */
using UnityEngine;

public class dimianshengcheng : MonoBehaviour {
	//生成的是预设地面，如果需要生成管理地面比如毒素，需要生成管理器
	public GameObject dimian;
	//引用坐标
	public Vector3 lastdimianPos;
	private GameObject mdimian;
	//连接上一块地面
	public GameObject huoqudimiann;
	//获取地面
	public GameObject lastdimian;
	public GameObject lastSecdimian;
   //开始生成地面
	public bool shengchengNext=false;
	public bool OnlyOnce=true;

	public float j;//从1开始使地面开始慢慢变长,随两个grid表达式配合出来
	public float i=1f;
	public bool CallMoveB=true; //使 SS_script.CallMove(new Vector3(lastdimianPos.x+buzheng,lastdimianPos.y+2,lastdimianPos.z));只运行一次
	public int bianhuachangdu=2;
	public bool OnlyOnce2=true;
	//求地面长度
	public GameObject player;
	public WitchS SS_script;//主角
	public float buzheng;
	public Animator WitchS_Ani;
	public GameObject WitchS;
	public Canvas UI;
	//获取管理器
	public MUBU guanliqi;
	//管卡数量
	public int guankashuliang;
	public UI ui;//分数处理
	public float  jisuanguankashuliang;

	public float A; //分数
	public float B;
	public float C;
	public int zongshu;

	public UO shuoming;

	// Use this for initialization
	void Start () {
		startshengcheng();//开始生成
		j=i;
		player=GameObject.Find("Witch");
		SS_script=GameObject.Find("WitchS").GetComponent<WitchS>();
		WitchS_Ani=GameObject.Find("WitchS").GetComponent<Animator>();
		WitchS=GameObject.Find("WitchS");
		guanliqi=GameObject.Find("mubu").GetComponent<MUBU>();
		ui=GameObject.Find("UI").GetComponent<UI>();
		jisuanguankashuliang=guankashuliang;
		shuoming=GameObject.Find("shuoming").GetComponent<UO>();


	}
	
	// Update is called once per frame
	void Update () {

		if(OnlyOnce&&!player.GetComponent<Witch>().duihua&&!player.GetComponent<Witch>().duihuaB&&!shuoming.shuoming&&player.GetComponent<Witch>().Starttime<=0)
		{
			UI.GetComponent<UI>().start=true;
			shengchengNext=true;
			OnlyOnce=false;
		}
		if (shengchengNext&&guankashuliang!=-2&&guankashuliang!=-1)//地面生成一半，开始生成切换地面//guankashuliang为0时换上为1时还会产生预设地面，产生完成后减成-1转换地面，减成-2完成
		{
			if(CallMoveB)
			{
			    // For guankashuliang 5 to 8, bianhuachangdu becomes 10 minus it, so 7 gives 3 and
			    // a gap of 2 to 3. Outside that band it keeps its last value, and at 2 or below
			    // the minimum gap rises to 3.
			    if (10 - guankashuliang <= 5 && 10 - guankashuliang >= 2f)
			    {
			        bianhuachangdu= 10 - guankashuliang;//使绘制道路的难度增加
			    }
				buzheng=Random.Range(2f,bianhuachangdu);//设置出场间距

				if(10-guankashuliang>=8)
				{
					buzheng=Random.Range(3f,bianhuachangdu);
				}
				SS_script.CallMove(new Vector3(lastdimianPos.x+0.8f+buzheng,lastdimianPos.y+2,lastdimianPos.z));//directly out
				CallMoveB=false;//两个二级生成对象都是控制SS.moveB为fasle,会导致第一次判断后会立刻初始化，因此额外设置一个判断。每次悬挂地面同时进行
				if(guankashuliang!=-3)
				{
					guankashuliang--;//生成一块（几块，根据判断）悬挂地面
				}
			}
			if(!SS_script.moveB)//运动到结束位置停止运动
			{
				j=i;//使j重置为1
				WitchS.transform.localScale=new Vector3(1,WitchS.transform.localScale.y,transform.localScale.z);//运动到指定位置向右边生成地面
				// At stage 0 no SCDM trigger is set; lastjieduan in WitchS plays the final attack
				// for that stage instead.
				if(guankashuliang>0||guankashuliang==-3)
					WitchS_Ani.SetTrigger("SCDM");

				SS_script.IsShengcheng=true;
				shengchengNext=false;//应该放在生成代码之后

				CallMoveB=true;//CallMove运动部分结束
			}
		}
		OverExist();
	}
	void startshengcheng()//初始化生成函数
	{
		for(int i=0;i<=14;i++)
		{
			huoqudimiann= Instantiate(dimian,new Vector3(-17.19f+i*0.5f,-0.53f, 0), transform.rotation)as GameObject;
			lastdimianPos=new Vector3(-17.19f+i*0.5f,-0.53f, 0);//实时更新暂存位置。
		}
	}
	/// <summary>
	/// Advances lastdimianPos by the current buzheng, keeps the previous piece in huoqudimiann, and
	/// gives the new piece a random x scale of 0.2 to 0.5.
	/// </summary>
	public void zhongtushengcheng(float p=0)//按钮函数
	{
		if(lastdimian!=null)
			huoqudimiann=lastdimian;
		lastdimianPos=new Vector3(lastdimianPos.x+buzheng,lastdimianPos.y, lastdimianPos.z);
		lastdimian= Instantiate(dimian,lastdimianPos, transform.rotation)as GameObject;//将SCDM动作停留时间作为生成地面的动作
		lastdimian.transform.localScale=new Vector3(Random.Range(0.2f,0.5f),0.65f,0.5f);
		player.GetComponent<Witch>().shengchengshuliang=1;//此时更新距离对象
		player.GetComponent<Witch>().zhuandong=false; //此时禁止响应用户操作
	}
	public void OverExist()
	{
		// Arrival means the player has reached lastdimian's left edge (x minus half its x scale)
		// while idle, not helped, not yet over and in stage -2.
		if(lastdimian!=null)//主角到时判断胜利
		{
			//到达终点需要先对话。对话执行马上调用御剑术
			if(player.transform.position.x>=lastdimian.transform.position.x-lastdimian.transform.localScale.x/2&&
			   !player.GetComponent<Witch>().helped&&guanliqi.IsOver==false&&
			   player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")
			   &&guankashuliang==-2)
			{
				SS_script.CallDuihua("8");
				Debug.Log("isover");
				guanliqi.Calljiesu("pingfen");
			}
		}
		// OnlyOnce2 makes the scoring run once, after guanliqi.i falls to 0 or below.
		if(OnlyOnce2&&guanliqi.i<=0)
		{
			nextpingfen();
		}
	}
	/// <summary>
	/// The total, jisuanguankashuliang, is guankashuliang as it was at Start. Grade A needs A /
	/// total ≥ 0.7, for example 7 of 10. Otherwise C over the remainder decides: A = 5 and C = 3 of
	/// 10 give 3 / 5 = 0.6, which is B; a ratio below 0.5 gives C. Grading is skipped while
	/// ui.yonghengguanka is set.
	/// </summary>
	public void nextpingfen()
	{
		//计算分数
		Debug.Log(jisuanguankashuliang);
        if (!ui.yonghengguanka)
        {
            if (A/ jisuanguankashuliang >= 0.7f)
            {
                MUBU.pingjia = "A";
                PlayerPrefs.SetInt("Sence1State", 2);
                if (PlayerPrefs.GetString("End") != "tong")
                {
                    PlayerPrefs.SetInt("Sence2State", 1);
                }

            }
            if (A / jisuanguankashuliang < 0.7f)
            {
                if (C/(jisuanguankashuliang-A) >= 0.5f)
                {
                    MUBU.pingjia = "B";
                }
                if (C / (jisuanguankashuliang - A) < 0.5f)
                {
                    MUBU.pingjia = "C";
                }
            }
        }
		MUBU.pingjiaguankamingcheng=Application.loadedLevelName;//将获取到的评分汇总到另一个脚本调用并且清零
		OnlyOnce2=false;
		Debug.Log(MUBU.pingjia);
	}
	/// <summary>
	/// Only in Sence1: a value of 1 counts toward A and 3 toward C; any other value or scene
	/// changes nothing.
	/// </summary>
	public void jifen(int fenshu)
	{
		switch(Application.loadedLevelName)
		{
		case "Sence1":
			if(fenshu==1)
			{
				A++;
			}
			if(fenshu==3)
			{
				C++;
			}
			break;
		//暂定其他场景的评分规则不变
		}
	}
}
