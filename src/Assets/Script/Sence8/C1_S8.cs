/*
 * Apple-throwing character in the scene that Sence8 runs. Calltouzhi starts the throw animation.
 * Update watches the sprite and launches an apple when the frame named "投掷2_3" shows, with a force
 * set by the current question round. talk maps the round (zhuangtai) and page to yuyan.S8C1
 * entries or fixed lines, and clears duihua once the pages run out.
 */
using UnityEngine;

public class C1_S8 : Character {

	public Animator C1_Ani;
	public SpriteRenderer C1_spr;

	public Transform attack;

	public GameObject Apple;
	private GameObject mApple;

	void Start () {
		C1_Ani=GameObject.Find("Sence8_C1").GetComponent<Animator>();
		C1_spr=GameObject.Find("Sence8_C1").GetComponent<SpriteRenderer>();
		attack=transform.FindChild("Attack");
		mduihuajishu=duihuaxianshishijian;
		LoadComponents();
	}

	void Update () {
		qingchuduihua();
		// mApple stays set while that frame shows and is cleared once the sprite changes. Each
		// throw therefore spawns one apple, even though the frame lasts for several Updates.
		if(C1_spr.sprite.name=="投掷2_3"&&mApple==null)
		{
			mApple=Instantiate(Apple,attack.position,transform.rotation)as GameObject;
			// Later rounds throw flatter and harder: round "1" pushes (-20,20), round "2" pushes
			// (-30,15) and round "3" pushes (-40,10).
			if(question=="3")
			{
			mApple.GetComponent<Rigidbody2D>().AddForce(new Vector2(-40,10));
			}
			if(question=="2")
			{
				mApple.GetComponent<Rigidbody2D>().AddForce(new Vector2(-30,15));
			}
			if(question=="1")
			{
				mApple.GetComponent<Rigidbody2D>().AddForce(new Vector2(-20,20));
			}
		}
		if(C1_spr.sprite.name!="投掷2_3")
		{
			mApple=null;
		}
	}
	void OnGUI() {
		if (duihua) {
			Dialogue (false);
		}
		if (!duihua) {
			mPage=0;
		}
	}


	public void Calltouzhi(){
		C1_Ani.Play("C1_S8_touzhi");
	}
	public override string talk(string zhuangtai="1", int page = 0){
		string s = string.Empty;
		switch (zhuangtai) {
		case"1":
			switch (page.ToString()) {
			case"0":
				s=yuyan.S8C1[0];
				break;
			case"1":
				s=yuyan.S8C1[1];
				break;
			default:
				duihua=false;
				break;
			}
			break;
		case"2":
			switch (page.ToString()) {
			case"0":
				s=yuyan.S8C1[2];
				break;
			case"1":
				s=yuyan.S8C1[3];
				break;
			default:
				duihua=false;
				break;
			}
			break;
		case"3":
			switch (page.ToString()) {
			case"0":
				s=yuyan.S8C1[4];
				break;
			default:
				duihua=false;
				break;
			}
			break;
		case"4":
			switch (page.ToString()) {
			case"0":
				s=yuyan.S8C1[5];
				break;
			default:
				duihua=false;
				break;
			}
			break;
		default:
			switch (page.ToString()) {
			case"0":
				s="我的剑术有些生疏了。\0";
				break;
			case"1":
				s="为此我需要练习一下\0";
				break;
			case"2":
				s="要么被苹果击中，要么击中苹果\0";
				break;
			default:
				duihua=false;
				break;
			}
			break;
		}
		return s;
	}


}
