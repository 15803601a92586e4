/*
 * Runs the witch's bar-building turn. After Starttime runs out, and with no dialogue and no
 * shuoming flag, a click spawns a bar at the current ground's top-right corner. Holding the button
 * stretches the bar, and releasing it rotates the bar down; she then walks until she reaches
 * lastdimian or the downward raycast finds nothing. A hit on Cube holds her, and isHelped later
 * lets her land again, setting dimian.shengchengNext as a normal arrival does.
 */
using UnityEngine;

public class Witch : Character
{
	public RaycastHit2D HIT;
	dimianshengcheng dimian;
	public GameObject bar;
	public GameObject mbar;

	float i;
	public bool zhuandong;
	public bool yidong;
	Rigidbody2D Crigid;
	int bianhuanbiaoji;
	public int zhuandongsudu;
	public int shengchengshuliang;
	public GameObject EX;
	public bool helped;
	public GameObject SS;
	public WitchS SS_Script;
	public MUBU guanliqi;
	public Animator Witch_Ani;
	public Canvas mUI;
	public UI ui;
	public float Starttime=1.0f;
	
	public UO Shuoming;
	public AudioClip shifa;
	public AudioClip zoulu;
	public AudioClip shumuluodi;
	public AudioClip diaoluo;
	
	public bool shengkong=true;
	
	void Start()
	{
		Camera.main.aspect=1.6f;
		ui=mUI.GetComponent<UI>();
		
		
		dimian = Camera.main.GetComponent<dimianshengcheng>();
		Crigid = transform.GetComponent<Rigidbody2D>();
		LoadComponents();
		
		SS = GameObject.Find("WitchS");
		SS_Script = SS.GetComponent<WitchS>();
		guanliqi = Camera.main.GetComponent<MUBU>();
		Witch_Ani = GetComponent<Animator>();
		Shuoming=GameObject.Find("shuoming").GetComponent<UO>();
	}
	
	void Update()
	{
		qingchuduihua();
		sound();
		if (Starttime >= 0)
		{
			Starttime -= Time.deltaTime;
		}
		// duihuaB is one-shot: the first frame after Starttime runs out turns duihua on and clears
		// duihuaB.
		if (Starttime <= 0 && duihuaB)
		{
			duihua = true;
			duihuaB = false;
		}
		if(Starttime<0&&duihua==false&&Shuoming.shuoming==false){
			
			
			shengchengBar();
		}
		// The raycast runs after shengchengBar, so shengchengBar sees the previous frame's HIT
		// while isHelped sees this frame's.
		HIT = Physics2D.Raycast(transform.position,-Vector3.up,1.0f);
		
		
		isHelped();
	}
	void shengchengBar()
	{
		print(mbar);
		float yub = bar.GetComponent<BoxCollider2D>().size.y / 2;
		// The spawn point is huoqudimiann's right edge (centre x plus half its scaled collider
		// width) and its top edge, each pulled in by yub, half the bar collider's height.
		Vector3 weizhi = new Vector3(dimian.huoqudimiann.transform.position.x + dimian.huoqudimiann.GetComponent<BoxCollider2D>().size.x / 2 * dimian.huoqudimiann.transform.localScale.x - yub, dimian.huoqudimiann.transform.position.y + dimian.huoqudimiann.GetComponent<BoxCollider2D>().size.y * dimian.huoqudimiann.transform.localScale.y / 2 - yub, dimian.huoqudimiann.transform.position.z);
		if (Input.GetMouseButtonDown(0) && shengchengshuliang == 1 &&ui.menuzhankai==false)
		{
			if(Input.mousePosition.x<ui.wuxiaoquyu1.x){
				if(Input.mousePosition.y<ui.wuxiaoquyu1.y){
					dimian.zongshu++;
					mbar = Instantiate(bar, weizhi, bar.transform.rotation) as GameObject;
					mbar.transform.localScale = new Vector3(0, 1f, 1f);
					shengchengshuliang--;
				}
			}
		}
		if (Input.GetMouseButton(0) && shengchengshuliang == 0&&mbar!=null)
		{
			
			Witch_Ani.Play("Witch_SHIFA");	
			// The test comes before the increment, so the width can pass 4.5 by one frame's time;
			// holding for 2 s gives width 2.
			if (mbar.transform.localScale.x <= 4.5f)
			{
				
				i += Time.deltaTime;
				mbar.transform.localScale = new Vector3(i, 1f, 1f);
			}
		}
		if (Input.GetMouseButtonUp(0) && shengchengshuliang == 0)
		{
			
			Witch_Ani.Play("IDLE");		
			
			SS_Script.guancechuangdu();
			zhuandong = true;
			shengchengshuliang--;
			i = 0;
		}
		if (mbar != null)
		{
			if (zhuandong)
			{
				// Rotates clockwise at zhuandongsudu degrees per second; the stop test reads the
				// quaternion's z component, not an angle.
				mbar.transform.Rotate(-Vector3.forward * Time.deltaTime * zhuandongsudu);
				if(mbar.transform.rotation.z<=0){
					mAudio.PlayOneShot(shumuluodi);
		            zhuandong = false;
					mbar.transform.rotation=new Quaternion(0,0,0,0);
					mbar.GetComponent<BoxCollider2D>().isTrigger=false;
					yidong = true;
				}
			}
		}
		if (yidong)
		{
			Witch_Ani.Play("Witch_Walk");		
			Crigid.velocity = new Vector2(1f, Crigid.velocity.y);
		}
		if (mbar != null)
		{
			// The tip is position.x + 1.23 * width. She stops only if the tip stays within
			// lastdimian's right edge (centre + half scale), or when guankashuliang is -2.
			if (mbar.transform.position.x + 1.23f * mbar.transform.localScale.x <= dimian.lastdimian.transform.position.x + dimian.lastdimian.transform.localScale.x / 2||dimian.guankashuliang==-2)
			{
				if (transform.position.x >= dimian.lastdimian.transform.position.x&&!helped)
				{
					// With lastdimian at x 10 and scale 2, the edges are 9 and 11, so a tip at 9.5
					// scores jifen(1), while one at 8 scores jifen(3).
					if(mbar.transform.position.x+ 1.23f * mbar.transform.localScale.x>=dimian.lastdimian.transform.position.x-dimian.lastdimian.transform.localScale.x/2)
					dimian.jifen(1);
					if(mbar.transform.position.x+ 1.23f * mbar.transform.localScale.x<dimian.lastdimian.transform.position.x-dimian.lastdimian.transform.localScale.x/2)
					dimian.jifen(3);
				
					yidong = false;
					if(!Witch_Ani.GetCurrentAnimatorStateInfo(0).IsName("Witch_Toground")){
						Witch_Ani.Play("IDLE");		}
		           
					Crigid.velocity = new Vector2(0f, Crigid.velocity.y);
					dimian.shengchengNext = true;
		            mbar = null;
					print("zhuyizheli ");

				}
			}

		}
		// When nothing lies within one unit below, clearing yidong makes the fall sound play once,
		// and the trigger collider lets her drop through.
		if (mbar!=null && HIT == false)
		{
			if (yidong)
			{
				mAudio.PlayOneShot(diaoluo);
				yidong = false;
			}
			if(!helped){
				Witch_Ani.Play("Witch_Fail_Fall");	}
			Crigid.velocity = new Vector2(0f, Crigid.velocity.y);
			
			transform.GetComponent<CircleCollider2D>().isTrigger=true;
			Camera.main.GetComponent<camera>().fail=true;
		}
		if (HIT == true&&HIT.transform.name=="Cube")
		{
			GetComponent<Rigidbody2D>().isKinematic=true;
		}
		if (HIT == true && HIT.transform.name == "Cube")
		{
			helped = true;
			
			Witch_Ani.Play("Witch_Behelp");		
			if (transform.parent == null)
			{
				transform.localScale = SS.transform.localScale;
			}
		}
		
		
	} 
	
	void isHelped()
	{
		if (helped == true && SS_Script.moveB==false)
		{
			if (transform.position.y > dimian.lastdimianPos.y)
			{
				transform.parent = null;
				transform.GetComponent<CircleCollider2D>().isTrigger=false;
				GetComponent<Rigidbody2D>().isKinematic=false;
				Witch_Ani.Play("Witch_FALL");
				
				
			}
		}
		// Landing again needs no parent, a dimian-tagged object or a bar clone below, and zero
		// vertical velocity.
		if (transform.parent == null && HIT == true)
		{
			
			if ( HIT.transform.tag == "dimian" || HIT.transform.name == "bar(Clone)")
			{
				
				
				
				if (Crigid.velocity.y == 0 && helped == true)
				{
					
					
					Witch_Ani.Play("Witch_Toground");		
					helped = false;
					transform.localScale=new Vector3(-1f,1f,1f);
					Camera.main.GetComponent<camera>().fail=false;
					
					dimian.shengchengNext = true;
				}
			}
		}
		
	}
	void OnGUI()
	{
		if (duihua)
		{
			Dialogue(true);		}
		if (duihua == false)
		{
			mPage = 0;
		}
	}
	
	/// <summary>
	/// shengkong latches the sounds: a clip plays on the first Update that shows one of its frames
	/// and is re-armed only by a frame outside all five names.
	/// </summary>
	void sound()
	{
		
			if(Character_Sprite.sprite.name=="1"||Character_Sprite.sprite.name=="5")
			{
			if(shengkong==true){
				mAudio.PlayOneShot(shifa);
				shengkong=false;
			}
		}
		
		
		if (Character_Sprite.sprite.name == "c9_walk2_0"||Character_Sprite.sprite.name == "c9_walk2_4")
		{
			if(shengkong==true){
				mAudio.PlayOneShot(zoulu);
				shengkong=false;
			}
		}
	
    	if (Character_Sprite.sprite.name == "C9_toground2_0"&&shengkong==true)
		{
			mAudio.PlayOneShot(zoulu);
			shengkong=false;
		}
		

		if(Character_Sprite.sprite.name!="1"&&Character_Sprite.sprite.name!="5"&&Character_Sprite.sprite.name!="C9_toground2_0"
				&&Character_Sprite.sprite.name!="c9_walk2_0"
				&&Character_Sprite.sprite.name!="c9_walk2_4"
				&&shengkong==false)
		{
			shengkong=true;
		}
	
}
	
	
	
	
}
