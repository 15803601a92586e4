/*
 * Apple piece sound. It plays luodi in Awake if the loaded level name starts with "Sence3",
 * otherwise qiepingguo in Start. Each touch of an object named "dimian" plays luodi again.
 */
using UnityEngine;

public class AppleR : MonoBehaviour {
	public AudioSource mAudio;
	public AudioClip qiepingguo;
	public AudioClip luodi;
	void Awake () {
		mAudio=GetComponent<AudioSource>();
		if(Application.loadedLevelName.StartsWith("Sence3"))
		{
			mAudio.PlayOneShot(luodi);
		}
	}

	void Start () {
		mAudio=GetComponent<AudioSource>();
		if(!Application.loadedLevelName.StartsWith("Sence3")){
			mAudio.PlayOneShot(qiepingguo);
		}
	}

	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		
		if(collision.gameObject.name=="dimian")
		{
			mAudio.PlayOneShot(luodi);
		}
	}
}
