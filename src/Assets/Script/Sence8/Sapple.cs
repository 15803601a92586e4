/*
 * Switches to layer 17 on touching "dimian" or once x velocity drops below 1, which includes
 * leftward motion.
 */
using UnityEngine;

public class Sapple : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		if(GetComponent<Rigidbody2D>().velocity.x<1)
		{
			gameObject.layer=17;
		}
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name=="dimian")
		{
			gameObject.layer=17;
		}
	}
}
