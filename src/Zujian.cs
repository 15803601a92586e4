using UnityEngine;

public class Zujian : MonoBehaviour {

	//判断两个组件是否连接
	public bool lianjie;
	//组件刚体
	public Rigidbody2D rigi;
	//组建碰撞器
	public BoxCollider2D coll;

	//组件音效
	public AudioSource mAudio;
	public AudioClip shengyin;
	// Use this for initialization
	void Start () {
	
		rigi = GetComponent<Rigidbody2D> ();
		coll = GetComponent<BoxCollider2D> ();
		mAudio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// A piece with no parent that has never touched a trigger becomes a solid dynamic body;
		// lianjie is never cleared once set.
		if (transform.parent == null) {
			if (lianjie==false){
			rigi.isKinematic = false;
			coll.isTrigger=false;
				}
		}

	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		lianjie = true;

		Debug.Log (other.name);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{

		mAudio.PlayOneShot (shengyin);
	}
}
