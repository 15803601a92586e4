using UnityEngine;

public class AppleS : MonoBehaviour {
	public AudioSource mAuido;
	public AudioClip luodi;
	void Start () {
		mAuido=GetComponent<AudioSource>();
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
