/*
 * Runs a timed stage. Once mubu reports StartState, it sets ui.start and counts jishi down from 6
 * seconds. When jishi runs out, it asks mubu to finish with "Sence6". Meanwhile, it plays chuizi
 * each time the Player's sprite switches to "dingding_2".
 */
using UnityEngine;

public class Sence6_1 : MonoBehaviour {

	public MUBU mubu;
	
	public UI ui;
	//音频
	public AudioSource mAudio;

	//C5
	public SpriteRenderer C5;

	//初始化创建空洞
	public bool shengkong ;

	//空洞铁锥
	public AudioClip chuizi;

	//程序计时器
	public float jishi =6f;


	// Use this for initialization
	void Start () {
		mubu = GameObject.Find("mubu").GetComponent<MUBU>();
		
		ui = GameObject.Find ("UI").GetComponent<UI> ();
		//创建C5 得到精灵和音频资源
		C5 = GameObject.FindWithTag ("Player").GetComponent<SpriteRenderer>();
		mAudio = GameObject.FindWithTag ("Player").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		sound ();

		//开始打击状态strar
		if (mubu.StartState&&!ui.start) {
			ui.start=true;
		}
		//强制结束条件
		if(mubu.OverState)
		{
			ui.start=false;
		}
		
		if (ui.start) {
			jishi-=Time.deltaTime;
		}
		if (jishi<=0.0f) {
			mubu.Calljiesu("Sence6");
		}
	}
	//判断声音方法
	void sound()
	{
		// shengkong makes the clip play once per switch: it is cleared after playing and set again
		// only once the sprite changes away.
		if(C5.sprite.name=="dingding_2"&&shengkong)
		{
			mAudio.PlayOneShot(chuizi);
			shengkong=false;
		}
		
		if(C5.sprite.name!="dingding_2")
		{
			shengkong=true;
		}
	}
}
