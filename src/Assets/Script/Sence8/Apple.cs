/*
 * An apple that, on touching the object named "dimian", moves to layer 10 and plays luodo. posui
 * breaks it into three pieces: it clones the Apple_l, Apple_M and Apple_R prefabs at its own pose,
 * gives each its current velocity plus a random push, then destroys itself.
 */
using UnityEngine;

public class Apple : MonoBehaviour {
	public GameObject Apple_R;
	public GameObject Apple_l;
	public GameObject Apple_M;
	public AudioSource mAudio;
	public AudioClip luodo;
	void Start () {
		mAudio=GetComponent<AudioSource>();
	}

	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name=="dimian")
		{
				gameObject.layer=10;
			mAudio.PlayOneShot(luodo);
		}
	}
	public void posui()
	{
		Apple_l=Instantiate(Apple_l,transform.position,transform.rotation)as GameObject;
		Apple_l.GetComponent <Rigidbody2D>().velocity=GetComponent<Rigidbody2D>().velocity;
		// Integer Random.Range excludes its maximum, so Range(1,3) gives 1 or 2: the left piece
		// loses 1 or 2 in x and gains 0 to 2 in y.
		Apple_l.GetComponent <Rigidbody2D>().velocity=new Vector2(Apple_l.GetComponent <Rigidbody2D>().velocity.x-Random.Range(1,3),Apple_l.GetComponent <Rigidbody2D>().velocity.y+Random.value*Random.Range(1,3));
		Apple_M=Instantiate(Apple_M,transform.position,transform.rotation)as GameObject;
		Apple_M.GetComponent <Rigidbody2D>().velocity=GetComponent<Rigidbody2D>().velocity;
		// Range(-1,2) gives -1, 0 or 1, so the middle piece's x shift is one of -2, -1, 0, 1 or 2.
		Apple_M.GetComponent <Rigidbody2D>().velocity=new Vector2(Apple_M.GetComponent <Rigidbody2D>().velocity.x+Random.Range(-1,2)*Random.Range(1,3),Apple_M.GetComponent <Rigidbody2D>().velocity.y+Random.Range(1,3));
		Apple_R=Instantiate(Apple_R,transform.position,transform.rotation)as GameObject;
		Apple_R.GetComponent <Rigidbody2D>().velocity=GetComponent<Rigidbody2D>().velocity;
		Apple_R.GetComponent <Rigidbody2D>().velocity=new Vector2(Apple_R.GetComponent <Rigidbody2D>().velocity.x+Random.Range(1,3),Apple_R.GetComponent <Rigidbody2D>().velocity.y+Random.Range(1,3));
		Destroy(gameObject);
	}
}
