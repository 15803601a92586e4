/*
 * Plays luodi from its own AudioSource each time it collides with an object named "dimian".
 */
using UnityEngine;

public class AppleS : MonoBehaviour {
	public AudioSource mAudio;
	public AudioClip luodi;
	void Start () {
		mAudio=GetComponent<AudioSource>();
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
