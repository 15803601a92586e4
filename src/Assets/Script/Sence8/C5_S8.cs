/*
 * Sword character that the player controls in the scene Sence8 runs. While kekongB is set, a left
 * click below and left of ui.wuxiaoquyu1 plays huijian and starts the attack animation. Sence8
 * reads hurt for the final grade.
 */
using UnityEngine;

public class C5_S8 : Character {
	public Animator C5_Ani;
	public GameObject mAttack;
	public SpriteRenderer C5_Spr;
	public UI ui;
	public bool kekongB=false;

	public int hurt=0;

	public GameObject EX;

	public AudioClip huijian;
	void Start () {
		LoadComponents();
		C5_Ani=GameObject.Find("Sence8_C5").GetComponent<Animator>();
		C5_Spr=GameObject.Find("Sence8_C5").GetComponent<SpriteRenderer>();
		mAttack=transform.FindChild("SWORD").gameObject;
		ui=GameObject.Find("UI").GetComponent<UI>();
	}

	void Update () {
		qingchuduihua();
		if(kekongB&&Input.GetMouseButtonDown(0))
		{
			if(Input.mousePosition.x<ui.wuxiaoquyu1.x)
			{
				if(Input.mousePosition.y<ui.wuxiaoquyu1.y)
				{
				// Only an idle character can attack, so clicks during a swing do not restart it.
				if(C5_Ani.GetCurrentAnimatorStateInfo(0).IsName("C5_S8_Idle")){
							mAudio.PlayOneShot(huijian);
							C5_Ani.Play("C5_S8_Attack");
						}
					}
			}
		}
	}
	void OnGUI() {
		if (duihua) {
			Dialogue(true);
		}
		if (!duihua) {
			mPage=0;
		}
	}
	/// <summary>
	/// Rounds "1" and "2" return fixed strings. Any other round serves pages 0–2 from yuyan.S8C5,
	/// and page 3 ends the dialogue.
	/// </summary>
	public override string talk(string zhuangtai="1", int page = 0){
		string s = string.Empty;
		switch (zhuangtai) {
		case"1":
			s="AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA\0";
			break;
		case"2":
			s="BBBBBBBBB\0";		
			break;
		default:
			switch (page.ToString()) {
			case"0":
				s=yuyan.S8C5[0];
				break;
			case"1":
				s=yuyan.S8C5[1];
				break;
			case"2":
				s=yuyan.S8C5[2];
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
