using UnityEngine;

public class cam : MonoBehaviour {

	public GameObject C5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The camera only follows leftward, closing a deltaTime fraction of the gap to 0.07 left
		// of C5 each frame.
		if (transform.position.x > C5.transform.position.x-0.07f) {
			//向参照物的坐标一点点的移动
			transform.position= Vector3.Lerp(transform.position,new Vector3(C5.transform.position.x-0.07f,transform.position.y,transform.position.z),Time.deltaTime);
		}
		
	}
	
}
