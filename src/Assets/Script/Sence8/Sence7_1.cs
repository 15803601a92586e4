/*
 * Opening sequence. Once mubu reports StartState, the object glides forward, waits jishi seconds,
 * then opens the Player character's pending dialogue. From page 2 on, mengjing fades in and fuxian
 * plays once. After the dialogue closes, the object pulls back and mubu is told to end "Sence7".
 */
using UnityEngine;

public class Sence7_1 : MonoBehaviour {
	public MUBU mubu;
	public SpriteRenderer mengjing;
	public Character Sence7C10;

	public float A;//睡眠渐变时间

	public AudioSource mAudio;
	public AudioClip fuxian;

	public float jishi=1;
	public bool shengkong=true;
	void Start () {
		mubu=GameObject.Find ("mubu").GetComponent<MUBU>();
		mengjing=GameObject.Find("mengjing").GetComponent<SpriteRenderer>();
		Sence7C10=GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
	
		mAudio=GetComponent<AudioSource>();
	}

	void Update () {
		if(mubu.StartState)
		{
			// Lerp by deltaTime/2 only approaches z -5, so reaching the -5.5 threshold is what
			// ends the glide.
			if(transform.position.z<-5.5f)
				transform.position=Vector3.Lerp(transform.position,new Vector3(transform.position.x,-1.5f,-5),Time.deltaTime/2);
		}
		if(mubu.StartState&&transform.position.z>=-5.5f&&jishi>0)
		{
			jishi-=Time.deltaTime;
		}
		if(jishi<=0&&Sence7C10.duihuaB)
		{
			Sence7C10.duihuaB=false;
			Sence7C10.duihua=true;
		}
		if(Sence7C10.mPage>=2)
		{
			// A grows by deltaTime/3 and Color.Lerp clamps it, so alpha reaches 0.42 after about
			// three seconds and stays there.
			mengjing.color=Color.Lerp(new Color(1,1,1,0),new Color(1,1,1,0.42f),A+=Time.deltaTime/3);
			if(shengkong)
			{
				mAudio.PlayOneShot(fuxian);
				shengkong=false;
			}
		}
		if(Sence7C10.duihuaB==false&&Sence7C10.duihua==false)
		{
			transform.position=Vector3.Lerp(transform.position,new Vector3(transform.position.x,-1.65f,-3),Time.deltaTime/2);
			mubu.Calljiesu("Sence7");
		}
	}
}
