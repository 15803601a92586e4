/*
 * Runs a pin-pressing stage. Start and genghuanmubiao pick the "dingzi"-tagged object horizontally
 * nearest the head and cache its dingmao, dingshen and nullpos children. A left click in Update
 * spawns a single arm copy. On the pin, the click shortens the pin; left of it, the head cries;
 * right of it, a hole appears. The last two add to shiwu. A finished pin walks C5 0.2 left and a
 * new pin is chosen, until C5 reaches x -4.73 and pingfen grades the stage.
 */
using UnityEngine;


public class Sence6 : MonoBehaviour {
	//手臂
	public GameObject wanquanshoubi;
	public GameObject shenzhishoubi;
	//手臂动画登组件
	public Animator wanshou_Ani;
	//手臂渲染
	public SpriteRenderer wanqu_Spr;
	public SpriteRenderer shezhi_Spr;
	//获取完全手臂（单例）
	private GameObject mWanshoubi;

	//丁子数组
	public GameObject[] dingzi;

	//当前丁子
	private GameObject mdingzi;

	//丁帽
	public GameObject dingmao;
	//丁身
	public GameObject dingshen;
	//丁身渲染
	public SpriteRenderer dingshenS;

	//箭头
	public GameObject jiantou;

	//方向
	public int fangxiang;

	//鼠标点击位置
	public Vector2 A ;

	//右手位置
	public GameObject youshou;

	//空洞生成位置
	public GameObject nullpos;

	//个体头
	public SpriteRenderer head;
	//受伤脸
	public Sprite face1;

	//正常脸
	public Sprite face2;

	//创建头部哭个数
	public int i;

	[HideInInspector]
	//是否哭
	public bool cryB;

	//鲜血
	public GameObject shang;
	/// <summary>
	/// mShang and mkeng each hold at most one instance, because a new one is created only while the
	/// field is null.
	/// </summary>
	private GameObject mShang;

	//空洞
	public GameObject keng;
	private GameObject mkeng;




	public GameObject C5;


	/// <summary>
	/// This is the x position that move walks C5 to; on arrival it is set another 0.2 to the left.
	/// </summary>
	public float mubiaoPos;



	//开事是否移动开关
	public bool moveB;

	//检测是否寻找丁子数组循环
	public bool findingzi;

	//MUBU加载
	public MUBU mubu;

	//UI加载
	public UI ui;

	//Player控制加载
	public Character player_Script;

	//Sence6说明
	//第六关进度控制
	public UO shuoming;

	//失误次数
	public int shiwu;

	//音效组件
	public AudioSource mAudio;
	//被按到地面发出的声音
	public AudioClip mubansheng;
	//踩下按钮受伤的声音
	public AudioClip dingzisheng;
	//手部受伤的声音
	public AudioClip shoushangsheng;
	//背景音乐
	public AudioClip yinyue;

	//用来计算 丁子与Head最近的距离
	private float j = 100f;
	//按的时间
	public float jishimove = 1f;
	//对话时间。
	public float duihuajishi = 1f;
	// Use this for initialization
	void Start () {

		mAudio = GetComponent<AudioSource>();
		//头
		head = GameObject.Find ("head").GetComponent<SpriteRenderer>();
		//丁子数组集合
		dingzi = GameObject.FindGameObjectsWithTag ("dingzi");
		// This keeps the pin with the smallest horizontal distance to the head. Because j starts
		// at 100, a pin 100 or more units away is never picked.
		foreach (GameObject ding in dingzi) {
			//k为丁子与头的水平距离
			float k= Mathf.Abs(ding.transform.position.x-head.transform.position.x);
			//当 K < 最小的距离或者j的值就赋值与k
			if (k < j) {
				//就把K的值赋值于J
				j = k;
				mdingzi = ding;
			}			
		}

		wanshou_Ani = wanquanshoubi.GetComponent<Animator> ();
		wanqu_Spr = wanquanshoubi.GetComponent<SpriteRenderer> ();
		shezhi_Spr = shenzhishoubi.GetComponent<SpriteRenderer> ();

		//找到当前丁子数组里的丁帽
		dingmao = mdingzi.transform.FindChild("dingmao").gameObject;
		//找到当前丁子数组里的丁身
		dingshen = mdingzi.transform.FindChild("dingshen").gameObject;
		//找到当前数组里丁身的渲染
		dingshenS = dingshen.GetComponent<SpriteRenderer> ();

		//nullpos空洞位置
		nullpos = mdingzi.transform.FindChild ("nullpos").gameObject;

		//中移动位置大小
		mubiaoPos = C5.transform.position.x-0.2f;
		//找到mubu
		mubu = GameObject.Find("mubu").GetComponent<MUBU>();
		//找到UI
		ui = GameObject.Find ("UI").GetComponent<UI> ();
		//寻找主角对话状态
		player_Script = GameObject.FindGameObjectWithTag ("Player").GetComponent<Character>();
		//找到说明
		shuoming = GameObject.Find ("shuoming").GetComponent<UO> ();

	}

	// Update is called once per frame
	void Update () {




		//调用Cry方法可用条件
		headcry ();
		//开始前不能动判定+对话结束能动
		move ();


		//mubu开始状态可用
		//对话状态结束
		//shuoming（新手引导）状态结束
		if (mubu.StartState&&!player_Script.duihuaB&&!player_Script.duihua&&!shuoming.shuoming&&!ui.start) {
			// Setting ui.start also stops this block from running again, so the music starts once
			// per stage start.
			ui.start=true;
			//MUSIC
			music();
		}
		if(mubu.OverState)
		{
			ui.start=false;
		}




		//对话计时
		if (mubu.StartState&&duihuajishi>0.0f) {
			duihuajishi-=Time.deltaTime;
		}
		// Once duihuajishi (1 s by default) has run out under StartState, player_Script.duihuaB is
		// swapped for duihua.
		if (duihuajishi<=0.0f&&player_Script.duihuaB) {
			player_Script.duihua=true;
			player_Script.duihuaB=false;
		}
	

		//判断手臂是否为空
		if(mWanshoubi!=null)
		{
			// The shenzhishoubi sprite is hidden while the spawned wanquanshoubi copy exists, and
			// it is shown again after that copy is destroyed.
			shezhi_Spr.enabled=false;
		}
		if(mWanshoubi==null)
		{
			shezhi_Spr.enabled=true;
		}

		//UI开始>0&&左键按下&&mWanshoubi单例为空
		if(ui.start&&Input.GetMouseButtonDown(0)&&mWanshoubi==null)
		{
			//丁身大小大于1/5时
			if(dingshen.transform.localScale.y>=0.2f)
			{

				//鼠标坐标x小于UI左边区域
				if(Input.mousePosition.x<ui.wuxiaoquyu1.x)
				{
					//鼠标y坐标小于UI制定区域y轴
					if(Input.mousePosition.y<ui.wuxiaoquyu1.y)
					{
						

						//获取2d鼠标坐标
						A = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10.0f));

						//当选择中数组丁子的2D碰撞器 与获取的位置相同时
						if(mdingzi.GetComponent<BoxCollider2D>()==Physics2D.OverlapPoint (A))
						{
							// Each hit takes 0.2 off the body's y scale, and clicks are accepted
							// only while the scale is at least 0.2. The cap is then placed at the
							// body's top, which is body y plus sprite height times scale. For
							// example, with a 2-unit sprite at scale 0.6 the cap sits 1.2 above
							// the body.
							mAudio.PlayOneShot(dingzisheng);
							//对应钉身大小 Y值-1/5
							dingshen.transform.localScale =new Vector3(1,dingshen.transform.localScale.y-0.2f,1);
							//丁帽坐标=丁身.坐标.y+丁身精灵高度*y缩放；
							dingmao.transform.position = new Vector3(dingmao.transform.position.x,dingshen.transform.position.y+dingshenS.sprite.bounds.size.y*dingshen.transform.localScale.y,dingmao.transform.position.z);


							//手臂（单例）从丁帽上方生成
							mWanshoubi = Instantiate(wanquanshoubi, dingmao.transform.position, transform.rotation) as GameObject;
			
						}


						// A click that misses the pin and lands left of its centre sends the arm
						// to youshou, starts the cry sequence and counts a miss.
						if (mdingzi.GetComponent<BoxCollider2D> ()!=Physics2D.OverlapPoint (A)&&A.x<mdingzi.transform.position.x) {

							mWanshoubi = Instantiate(wanquanshoubi, youshou.transform.position, transform.rotation) as GameObject;
							//头部创建哭泣方法
							CallCry();
							//失误计数++
							shiwu ++ ;



						}




						// A click that misses the pin and lands right of its centre spawns the arm
						// at nullpos. The hole and its miss are added only once per pin, since
						// mkeng is cleared only when the pin is finished.
						if(mdingzi.GetComponent<BoxCollider2D>()!=Physics2D.OverlapPoint (A)&&A.x>mdingzi.transform.position.x)
						{
								mAudio.PlayOneShot(mubansheng);
								mWanshoubi =	Instantiate(wanquanshoubi, nullpos.transform.position, transform.rotation) as GameObject;

								//控制单例防止空洞无线叠加
								if(mkeng ==null)
								{
									mkeng = Instantiate(keng, nullpos.transform.position, transform.rotation) as GameObject;

									shiwu ++;
								}
						}
						}
					}
				}

			}


		//判断手臂的动画时间
		if(mWanshoubi!=null)
		{
			// The arm copy is destroyed once its layer-0 animation passes 90% of its length.
			// mWanshoubi then compares equal to null, which allows the next click.
			if(mWanshoubi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime>0.9f)
			{
				//动画结束后删除，脱离的组件 手臂
				Destroy(mWanshoubi);
			}
		
		}


		//丁子持续按 如果钉身大小小于1/5
		if(mWanshoubi==null)
		{	
			//丁子已经按下时
			if(dingshen.transform.localScale.y<0.2f&&mdingzi!=null)
			{
				//将此时mdingzi的单例置空
				mdingzi=null;

				// While C5 is above x -4.73 it steps on, and j is reset so the next search starts
				// fresh. At or below that x, the stage is graded and mubu is told to end with
				// "pingfen".
				if(C5.transform.position.x>-4.73f)
				{
					Callmove();
					//下一个丁子重新比较距离
					j = 100f;

				}

				//删除空洞
				mkeng=null;
				if(C5.transform.position.x <=-4.73f)
				{//找到Pingfen方法 根据方法获取mubu传递的参数
					this.pingfen();
					//改变mubu状态 当状态改变时即被调取
					mubu.Calljiesu("pingfen");
				}
				
			}
		}
		//丁子置空且不在移动时 寻找下一个丁子
		if(mdingzi==null&&!moveB)
		{
			
			// This runs only after move has finished, so the next pin is measured against the
			// head's position at that time. It repeats each frame while no pin is found.
			genghuanmubiao();

		}
	}
	//遍历丁子数组 寻找最近的丁子
	void genghuanmubiao()
	{

		foreach (GameObject ding in dingzi) {
			//k为丁子与头的水平距离
			float k= Mathf.Abs(ding.transform.position.x-head.transform.position.x);
			//当 K < 最小的距离或者j的值就赋值与k
			if (k < j) {
				//就把K的值赋值于J
				j = k;
				mdingzi = ding;
			}			
		}

		if (mdingzi != null) {
			
			
			dingmao = mdingzi.transform.FindChild("dingmao").gameObject;
			dingshen = mdingzi.transform.FindChild("dingshen").gameObject;
			//身渲染
			dingshenS = dingshen.GetComponent<SpriteRenderer> ();
			//无效位置；
			nullpos = mdingzi.transform.FindChild ("nullpos").gameObject;

		}
		
	}
	//创建Cry方法
	public void CallCry()
	{
		i = 0;
		cryB = true;


		}
	public void headcry()
	{
		if (cryB) {

			// The sequence is counted in frames, not seconds. On the fourth call the head
			// stretches 1.1 in y, takes face1, plays the hurt sound and gets one blood object
			// parented to youshou. On the eighth call its scale becomes (2,2,2). On the fortieth
			// call face2 returns and the sequence stops.
			if (i==3){
				head.transform.localScale=new Vector3(head.transform.localScale.x,head.transform.localScale.y*1.1f,head.transform.localScale.z);
				mAudio.PlayOneShot(shoushangsheng);
				head.sprite=face1;
				if (mShang ==null) {
					mShang = Instantiate(shang, youshou.transform.position, transform.rotation) as GameObject;
					//绑定到手上
					mShang.transform.parent = youshou.transform;
				}
			}
			i ++;
			if (i==8){
				head.transform.localScale=new Vector3(2f,2f,2f);
				}

			if (i==40){
				//头部修改原来
				head.sprite=face2;
				cryB=false;

			}
		}
	}

	//改变C5的状态使其移动
	public void Callmove()
	{
		moveB = true;
	}
	//改变C5的状态使其移动
	public void move()
	{
		//判定开始移动
		if (moveB) {
			//如果c5>移动相对主角
			if(C5.transform.position.x>mubiaoPos)
			{
				// C5 moves left at half a unit per second while youshou is hidden, so a 0.2 step
				// takes about 0.4 s.
				C5.transform.position = new Vector3(C5.transform.position.x-Time.deltaTime/2f,C5.transform.position.y,C5.transform.position.z);
				youshou.SetActive(false);

			}
			//c5C主角位置不大于相对位置；
			if(C5.transform.position.x<=mubiaoPos)
			{
				//moveB 停止
				moveB = false;
				mubiaoPos = C5.transform.position.x-0.2f;
				youshou.SetActive (true);
			
			}
		}
	}
	//简单生死判定
	public void pingfen()
	{
		// Three or more misses give grade B. Up to two give grade A, set Sence6State to 2, and set
		// Sence7State to 1 unless the "End" preference is "tong".
		if (shiwu > 2) {
			//声明mubupingjia静态赋值为B
			MUBU.pingjia = "B";
		}
		if (shiwu <= 2) {
			//声明mubupingjia静态赋值为A
			MUBU.pingjia="A";
			PlayerPrefs.SetInt("Sence6State",2);
			//检测7关(是否解锁
			if(PlayerPrefs.GetString("End")!="tong")
			{
				PlayerPrefs.SetInt("Sence7State",1);
			}
		}
		//声明mubupingjiaguankamingchegn静态自
		MUBU.pingjiaguankamingcheng = Application.loadedLevelName;
		Debug.Log (shiwu);
	}
	void music()
	{
		mAudio.clip=yinyue;
		mAudio.Play();
	}

}
