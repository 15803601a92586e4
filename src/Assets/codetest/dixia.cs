using UnityEngine;

public class dixia : MonoBehaviour {
	private GameObject player;
	// Use this for initialization
	void Start () {
		player=GameObject.Find("Witch");
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the player's x only; y and z stay fixed.
		transform.position=new Vector3(player.transform.position.x,transform.position.y,transform.position.z);
	}
}
