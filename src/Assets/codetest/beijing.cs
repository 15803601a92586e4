/*
 * Keeps two copies each of a front (qianshu) and back (houshu) background sprite, placed one
 * sprite width apart. While shifougundong is on and the player passes the second front copy, the
 * first pair is destroyed and the second becomes the first. A new pair is then placed one sprite
 * width further right. Each frame the object also follows the camera in x and y and rescales
 * itself.
 */
using UnityEngine;

public class beijing : MonoBehaviour {
	public GameObject qianshu;
	public GameObject houshu;

	private GameObject m1qianshu;
	private GameObject m2qianshu;

	private GameObject m1houshu;
	private GameObject m2houshu;

	public GameObject player;
	public float  suofang;

	public bool shifougundong;
	// Use this for initialization
	void Start () {
		player=GameObject.Find("Witch");
		if(qianshu!=null)
		{
		m1qianshu= Instantiate(qianshu,new Vector3(-19.31f,+0.32f, 6f), qianshu.transform.rotation)as GameObject;
		m1houshu=Instantiate(houshu, new Vector3(-18.69f, 0.42f, 8f), houshu.transform.rotation)as GameObject;

		m2qianshu= Instantiate(qianshu,new Vector3(-19.31f+qianshu.GetComponent<SpriteRenderer>().bounds.size.x,+0.32f, 6f), qianshu.transform.rotation)as GameObject;

		m2houshu= Instantiate(houshu, new Vector3(-18.69f+houshu.GetComponent<SpriteRenderer>().bounds.size.x, 0.42f, 8f), houshu.transform.rotation)as GameObject;

		}
	}
	
	// Update is called once per frame
	void Update () {
		if(shifougundong)
		{
			if(player.transform.position.x>=m2qianshu.transform.position.x)
			{
				Destroy(m1qianshu);
				Destroy(m1houshu);
				m1qianshu=m2qianshu;
				m1houshu=m2houshu;
				m2qianshu= Instantiate(qianshu,new Vector3(m1qianshu.transform.position.x+qianshu.GetComponent<SpriteRenderer>().bounds.size.x,+0.32f, 6f), qianshu.transform.rotation)as GameObject;
				m2houshu= Instantiate(houshu, new Vector3(m1houshu.transform.position.x+houshu.GetComponent<SpriteRenderer>().bounds.size.x, 0.42f, 8f), houshu.transform.rotation)as GameObject;
			}
		}
		transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,transform.position.z);

		// suofang is the world height visible at this object's depth, bottom minus top, divided by
		// 5. For example, 10 visible units give a scale of 2 once the sign is dropped.
		suofang=(Camera.main.ScreenToWorldPoint(new Vector3(0,0,Mathf.Abs(Camera.main.transform.position.z-transform.position.z))).y-Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,Mathf.Abs(Camera.main.transform.position.z-transform.position.z))).y)/5;
		transform.localScale=new Vector3(Mathf.Abs(suofang),Mathf.Abs(suofang),1f);
	}
}
