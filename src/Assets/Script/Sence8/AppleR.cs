using UnityEngine;

public class AppleR : MonoBehaviour {
	public AudioSource mAuido;
	public AudioClip qiepingguo;
	public AudioClip luodi;
	void Awake () {
		mAuido=GetComponent<AudioSource>();
		if(Application.loadedLevelName.StartsWith("Sence3"))
		{
			mAuido.PlayOneShot(luodi);
		}
	}

	void Start () {
		mAuido=GetComponent<AudioSource>();
		if(!Application.loadedLevelName.StartsWith("Sence3")){
			mAuido.PlayOneShot(qiepingguo);
		}
	}

	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		
		if(collision.gameObject.name=="dimian")
		{
			mAuido.PlayOneShot(luodi);
		}
	}
}
