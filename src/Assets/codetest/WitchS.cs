/*
 * Moves this character toward a target P and plays ground-building effects on chosen animation
 * frames. It carries the player when the player's HIT reports an object named "Cube", and runs the
 * closing stage that lays the last stretch of ground. It shares guankashuliang, lastdimianPos,
 * buzheng and lastdimian with dimianshengcheng, and writes shengchengshuliang and zhuandong on
 * Witch. Update runs, in order, the dialogue clearing, a Move step while moveB is set, the
 * frame-triggered effect, lastjieduan and help.
 */
using UnityEngine;

public class WitchS : Character {
	//引用
	public Transform player;
	public Witch player_script;
	//移动目的地
	public bool moveB=false;
	public Vector3 P;
	public Animator WitchS_Ani;
	//产生地面
	public bool IsShengcheng = false;
	public dimianshengcheng shengcheng;
	public GameObject EX;
	//地面开始产生
	public bool helpB = false;

	public GameObject dimian;
	public GameObject mEX;
	public string zhuangtai;

	public bool diaoluofangxiang = false;

	//状态裂缝
	public SpriteRenderer WitchS_SpR;

	//引用UI
	public Canvas UI;
	public UI UI_scrpt;

	public GameObject EX2;
	public GameObject gaoshipai;
	public AudioClip shifa;
	public AudioClip shifa2;

	//鼠标碰撞
	public bool kong=true;
	// Use this for initialization
	void Start () {
		LoadComponents();
		player=GameObject.Find("Witch").transform;
		player_script = player.GetComponent<Witch>();
		WitchS_Ani = GetComponent<Animator>();
		shengcheng = Camera.main.GetComponent<dimianshengcheng>();
		WitchS_SpR=GetComponent<SpriteRenderer>();
		//UI
		UI_scrpt=UI.GetComponent<UI>();
	}
	
	// Update is called once per frame
	void Update () {
		qingchuduihua();
		if(moveB)
			Move(P);
		// Fires only when the sprite shows that exact frame while IsShengcheng is set; clearing
		// IsShengcheng stops it repeating on later frames that still show the same sprite.
		if (WitchS_Ani.GetCurrentAnimatorStateInfo(0).IsName("WitchS_shengchengdimian")&&WitchS_SpR.sprite.name=="C10_Final_ATTACK_5"&&IsShengcheng)
		{
			mAudio.PlayOneShot(shifa);
			Instantiate(EX2,new Vector3(transform.position.x-0.2f,transform.position.y+0.2f,transform.position.z),transform.rotation);
			// Uses the same buzheng step from lastdimianPos that zhongtushengcheng adds when it
			// places the next ground piece.
			Instantiate(EX,new Vector3 (shengcheng.lastdimianPos.x+shengcheng.buzheng,shengcheng.lastdimianPos.y,shengcheng.lastdimianPos.z-0.26f), transform.rotation);
			IsShengcheng=false;
		}
	    lastjieduan();
		help();
	}
	/// <summary>
	/// Lerp with Time.deltaTime covers that fraction of the remaining gap each frame, about 1/60 at
	/// 60 fps, so the approach slows near the target. Facing comes from the sign of localScale.x.
	/// Movement stops within 0.3 units on both axes normally, but within 0.1 while helpB is set.
	/// </summary>
	public void Move(Vector3 Target)//移动方法
	{
		if(transform.position.x-Target.x<0)
		{
			if(Mathf.Abs(transform.position.x-Target.x)>0.1f||Mathf.Abs(transform.position.y-Target.y)>0.1f)
			{
				transform.localScale=new Vector3(-1,transform.localScale.y,transform.localScale.z);
				transform.position=Vector3.Lerp(transform.position, Target, Time.deltaTime);
				// The fly animation is not restarted while already playing, and is not started
				// while the player is parented to this object.
				if(!WitchS_Ani.GetCurrentAnimatorStateInfo(0).IsName("WitchS_Fly")&&player.transform.parent==null)
					
					WitchS_Ani.Play("WitchS_Fly");
			}
		}
		if(transform.position.x-Target.x>0)
		{
			if(Mathf.Abs(transform.position.x-Target.x)>0.1f||Mathf.Abs(transform.position.y-Target.y)>0.1f)
			{
				transform.localScale=new Vector3(1,transform.localScale.y,transform.localScale.z);
				transform.position=Vector3.Lerp(transform.position, Target, Time.deltaTime);
				if(!WitchS_Ani.GetCurrentAnimatorStateInfo(0).IsName("WitchS_Fly")&&player.transform.parent==null)//主角提着灯不播放飞行动画
					
					WitchS_Ani.Play("WitchS_Fly");
			}
		}
		if(Mathf.Abs(transform.position.x-Target.x)<0.3f)
		{
			if(Mathf.Abs(transform.position.y-Target.y)<0.3f&&!helpB)
			{
				moveB=false;
				helpB=false;
				WitchS_Ani.Play("WitchS_idle");
			}
		}
		if(Mathf.Abs(transform.position.x-Target.x)<0.1f)
		{
			if(Mathf.Abs(transform.position.y-Target.y)<0.1f&&helpB)
			{
				moveB=false;
				helpB=false;
				WitchS_Ani.Play("WitchS_idle");
			}

		}
	}
	/// <summary>
	/// Only sets the target; the movement happens in later Update calls through Move.
	/// </summary>
	public void CallMove(Vector3 Target)//主角中转方法
	{
		moveB=true;
		P=new Vector3(Target.x,Target.y,Target.z);

	}
	/// <summary>
	/// While HIT names "Cube", P is reset to the player's position every frame. kong alternates, so
	/// line "4" is requested once as the rescue starts and line "6" once on contact.
	/// </summary>
	public void help()//主角申请帮助
	{
		if (player_script.HIT)
		{

        if (player_script.HIT.transform.name == "Cube")
		{
			if(!duihua&&kong)
			{
				CallDuihua("4");
				kong=false;
			}
			
			helpB=true;
			P=player.transform.position;
			moveB=true;
			if(shengcheng.guankashuliang==-3)
				Debug.Log("isover");
			if (helpB)
			{
			    if (Mathf.Abs(transform.position.x - player.transform.position.x) < 0.3f)
			    {
			        if (Mathf.Abs(transform.position.y - player.transform.position.y) < 0.3f)
			        {
			            //碰上之后自定义对话
			            if (!kong)
			            {
			                CallDuihua("6");
			                kong = true;
			            }
			            WitchS_Ani.Play("WitchS_Help");
			            // Parenting makes the player ride along. Unless guankashuliang is -3, the
			            // target then becomes 2 units above lastdimianPos.
			            player.transform.parent = this.transform;
			            player.transform.localPosition = new Vector3(-0.03f, -0.3f, 0);
			            if (player.transform.parent.transform == this.transform&&shengcheng.guankashuliang!=-3)
			            {
			                P = new Vector3(shengcheng.lastdimianPos.x, shengcheng.lastdimianPos.y + 2, shengcheng.lastdimianPos.z);
			                moveB = true;
			            }
			        }
			    }
			}
		}
        }
	}
	/// <summary>
	/// Stage 0 plays BigAttack once movement has stopped. On the named frame it spawns 21 effects
	/// at 0.5 spacing from lastdimianPos.x + buzheng (10 + 2.5 gives x 12.5 to 22.5) and sets stage
	/// -1. Stage -1 waits for the last effect, mEX (i = 20), to reach its named frame. It then lays
	/// 21 tiles at the same x values, records the first as lastdimian, moves lastdimianPos there
	/// and sets stage -2.
	/// </summary>
	public void lastjieduan()
	{
		if(shengcheng.guankashuliang==0&&!moveB)//运动到指定位置停止运动
		{
			WitchS_Ani.Play("WitchS_BigAttack");
			if(WitchS_SpR.sprite.name=="FINAL_C10_shifa_8")//生成到第九帧开始生成地面
			{
				mAudio.PlayOneShot(shifa2);
				for(int i=0;i<=20;i++)
				{
					P=new Vector3 (shengcheng.lastdimianPos.x+shengcheng.buzheng+i*0.5f,-0.53f,-0.26f);
					mEX=Instantiate(EX,P, transform.rotation) as GameObject;
					// Only the first effect keeps its AudioSource enabled, so the 21 spawns play
					// one sound; i = 7 also places gaoshipai 3.5 units along.
					if(i!=0)
					{
						mEX.GetComponent<AudioSource>().enabled=false;
					}
					if(i==7)
					{
						Instantiate(gaoshipai,P,transform.rotation);
					}

				}
				//生成最后一块地
				shengcheng.guankashuliang=-1;
			}

		}
		if(shengcheng.guankashuliang==-1)//生成最后一块地
		{
			if(shengcheng.lastdimian!=null)//连接上一块地面
			{
				shengcheng.huoqudimiann=shengcheng.lastdimian;
			}
			if(mEX.GetComponent<SpriteRenderer>().sprite.name=="mofatexiao_9")
			{
				for(int i=0;i<=20;i++)
				{
					GameObject dimian1=Instantiate(dimian,new Vector3(shengcheng.lastdimianPos.x+shengcheng.buzheng+i*0.5f,-0.53f,0), transform.rotation) as GameObject;
					if(i==0)
					{
						shengcheng.lastdimian=dimian1;
					}
				}
				shengcheng.lastdimianPos=new Vector3(shengcheng.lastdimianPos.x+shengcheng.buzheng,-0.53f,0);
				shengcheng.guankashuliang=-2;
				player_script.shengchengshuliang=1;
				player_script.zhuandong=false; //此时可以响应用户操作
			}
		}

	}

	/// <summary>
	/// Cases "1" to "8" each return one line, and a page above 0 clears duihua so only page 0
	/// shows. Other states give intro pages 0 to 2; page 3 or higher destroys mDuihuakuang and ends
	/// the dialogue.
	/// </summary>
	public override string talk(string zhuangtai="1",int page=0) {
		string a_zhuangtai=string.Empty;
		switch (zhuangtai) {
		case "1":
			a_zhuangtai="我要开始喽！";
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "2":
			a_zhuangtai=yuyan.witchS[0];
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "3":
			a_zhuangtai=yuyan.witchS[1];
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "4":
			a_zhuangtai=yuyan.witchS[2];//"没时间啊，师姐，我可等不了了！";
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "5":
			a_zhuangtai="我来救你！";
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "6":
			a_zhuangtai=yuyan.witchS[3];//"快挡上路刺~..以免.碰到路刺";
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "7":
			a_zhuangtai=yuyan.witchS[4];
			if(page>0)
			{
				duihua=false;
			}
			break;
		case "8":
			a_zhuangtai=yuyan.witchS[5];//"终于修好了！";
			if(page>0)
			{
				duihua=false;
			}
			break;
		default:
			switch(page.ToString())
			{
			case "0":
				a_zhuangtai="我们要修一条平坦的道路（或桥）通往村庄。。。。。\0";
				break;
			case "1":
				a_zhuangtai="我能变出木材，我妹妹能帮我垫些石头。\0";
				break;
			case "2":
				a_zhuangtai="木材到底多长才合适呢？\0";
				break;
			default:
				Destroy(mDuihuakuang);
				duihua=false;
				break;
			}
			break;
		}
		return a_zhuangtai;
	}

	void OnGUI()//对话框
	{

		if(duihua&&!UI_scrpt.A.activeSelf)//引导界面没有弹出
			Dialogue();
		// Resetting mPage whenever no dialogue is active makes the next dialogue start on its
		// first page.
		if(!duihua)
			mPage=0;
		//如果menu出现且处于游戏状态将隐藏TIPS
		if(UI_scrpt.A.activeSelf)  //menu打开设为false
			duihua=false;
		

	}
	/// <summary>
	/// Compares the bar's end, x + 1.23 * scale.x, with lastdimian's span, x ± scale.x / 2, so
	/// lastdimian must be set whenever mbar is. With a span of 9.8 to 10.2, a bar at x 8 with scale
	/// 1.5 ends at 9.845, inside the span, giving "7". Below the span gives "3"; above it gives
	/// "2".
	/// </summary>
	public void guancechuangdu()
	{
		if (player_script.mbar != null)
		{
			  if (player_script.mbar.transform.position.x + 1.23f*player_script.mbar.transform.localScale.x >=
		    shengcheng.lastdimian.transform.position.x - shengcheng.lastdimian.transform.localScale.x/2)
		    if (player_script.mbar.transform.position.x + 1.23f*player_script.mbar.transform.localScale.x <=
		        shengcheng.lastdimian.transform.position.x + shengcheng.lastdimian.transform.localScale.x/2)
		    {

		        CallDuihua("7");
		    }

		    if (player_script.mbar.transform.position.x + 1.23f*player_script.mbar.transform.localScale.x <
		        shengcheng.lastdimian.transform.position.x - shengcheng.lastdimian.transform.localScale.x/2)
		    {
		        CallDuihua("3");
		    }

		    if (player_script.mbar.transform.position.x + 1.23f*player_script.mbar.transform.localScale.x >
		        shengcheng.lastdimian.transform.position.x + shengcheng.lastdimian.transform.localScale.x/2)
		    {
		        CallDuihua("2");
		    }
		}
	}
}
