/*
 * On colliding with an instantiated apple, matched by Unity's "(Clone)" name suffix, splits it
 * through Apple.posui.
 */
using UnityEngine;

public class Attack : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name=="S8_Apple(Clone)")
		{
			collision.transform.GetComponent<Apple>().posui();
		}
	}
}
