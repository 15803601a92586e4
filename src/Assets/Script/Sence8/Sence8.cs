/*
 * Round controller for the apple-throwing scene. It advances C1_Scr.question from "A" through "1",
 * "2" and "3" to "4". Between rounds it opens C1's dialogue by turning duihuaB (pending) into
 * duihua (showing). During a round C5 may attack, and a 4-second timer makes C1 throw each time it
 * runs out. After the last round, pingjia grades C5's hurt count and mubu ends the level toward
 * "pingfen".
 */
using UnityEngine;

public class Sence8 : MonoBehaviour {
	public MUBU mubu;
	public UI ui;
	public UO shuoming;
	public C5_S8 C5_Scr;
	public C1_S8 C1_Scr;
	public float jishiTime=4f;
	public bool jishikaishi=false;
	public int I;
	public AudioSource mAudio;
	public AudioClip yinyue;
	public bool shengkong=true;
	void Start () {
		mubu=GameObject.Find("mubu").GetComponent<MUBU>();
		ui=GameObject.Find("UI").GetComponent<UI>();
		shuoming=GameObject.Find("shuoming").GetComponent<UO>();
		C5_Scr=GameObject.Find("Sence8_C5").GetComponent<C5_S8>();
		C1_Scr=GameObject.Find("Sence8_C1").GetComponent<C1_S8>();
		mAudio=GetComponent<AudioSource>();
	}

	void Update () {
		if(ui.start&&shengkong)
		{
			music();
			shengkong=false;
		}
		if(mubu.StartState&&C5_Scr.duihuaB)
		{
				C5_Scr.duihuaB=false;
				C5_Scr.duihua=true;
		}
		if(shuoming.shuoming==false&&C5_Scr.duihuaB==false&&C5_Scr.duihua==false&&C1_Scr.duihua==false)
		{
			if(ui.start==false)
				ui.start=true;
			if(Camera.main.transform.position.x<-10)
			{
				Camera.main.transform.position=Vector3.Lerp(transform.position,new Vector3(-9.99f,-0.34f,-2),Time.deltaTime);
			}
			if(Camera.main.transform.position.x>=-10&&C1_Scr.duihuaB&&C1_Scr.question=="A")
			{
				//开始游戏
					C1_Scr.question="1";
					C1_Scr.duihuaB=false;
					C1_Scr.duihua=true;
			}
		}
		// Runs once after each round's dialogue closes. Setting duihuaB again blocks this branch
		// on later frames and lets the round's end open the next dialogue.
		if(C1_Scr.question=="1"&&C1_Scr.duihuaB==false&&C1_Scr.duihua==false)
		{
			C1_Scr.duihuaB=true;
			C5_Scr.kekongB=true;
			jishikaishi=true;
		}
		if(jishikaishi)
		{
			jishiTime-=Time.deltaTime;
		}
		if(jishiTime<=0){
			C1_Scr.Calltouzhi();
			jishiTime=4;
			I++;
		}
		if(I==6&&jishiTime<=2&&C1_Scr.question=="1")
		{
			jishikaishi=false;
			jishiTime=4;
			C1_Scr.question="2";
			if(C1_Scr.duihuaB)
			{
				C1_Scr.duihua=true;
				C1_Scr.duihuaB=false;
			}
		}
		
		
		if(C1_Scr.question=="2"&&C1_Scr.duihuaB==false&&C1_Scr.duihua==false)
		{
			C1_Scr.duihuaB=true;
			jishikaishi=true;
			C5_Scr.kekongB=true;
			I=0;
		}
		
		if(I==8&&jishiTime<=2&&C1_Scr.question=="2")
		{
			jishikaishi=false;
			jishiTime=4;
			C1_Scr.question="3";
			if(C1_Scr.duihuaB)
			{
				C1_Scr.duihua=true;
				C1_Scr.duihuaB=false;
			}
		}
		if(C1_Scr.question=="3"&&C1_Scr.duihuaB==false&&C1_Scr.duihua==false)
		{
			C1_Scr.duihuaB=true;
			jishikaishi=true;
			C5_Scr.kekongB=true;
			I=0;
		}
		if(I==10&&jishiTime<=2&&C1_Scr.question=="3")
		{
			jishikaishi=false;
			jishiTime=4;
			C1_Scr.question="4";
			if(C1_Scr.duihuaB)
			{
				C1_Scr.duihua=true;
				C1_Scr.duihuaB=false;
			}
		}
		if(C1_Scr.question=="4"&&C1_Scr.duihuaB==false&&C1_Scr.duihua==false)
		{
			C1_Scr.duihuaB=true;
			C5_Scr.kekongB=false;
			I=0;
			pingjia();
			mubu.Calljiesu("pingfen");
		}
		if(mubu.StartState==false)
		{
			ui.start=false;
		}
		// While C1 speaks, ui.start and C5's control are switched off every frame, overriding what
		// the round branches set.
		if(C1_Scr.duihua){
			ui.start=false;
		}
		if(C1_Scr.duihua){
			C5_Scr.kekongB=false;
		}
	}
	private void pingjia()
	{
		// A hurt count below 6 earns "A" and stores Sence8State as 2; anything else earns "B".
		if(C5_Scr.hurt<6){
			MUBU.pingjia="A";
			PlayerPrefs.SetInt("Sence8State",2);
		}
		if(C5_Scr.hurt>=6){
			MUBU.pingjia="B";
		}
		MUBU.pingjiaguankamingcheng=Application.loadedLevelName;
	}
	private void music()
	{
		mAudio.clip=yinyue;
		mAudio.Play();
	}
}
