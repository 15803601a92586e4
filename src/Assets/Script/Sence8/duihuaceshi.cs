/*
 * Mouse-following bubble test. A left click spawns one duihua prefab if none exists; each frame
 * its Image child gets fixed text and moves to the cursor; a right click destroys it. Destroyed
 * Unity objects compare equal to null, so a later click can spawn again.
 */
using UnityEngine;
using UnityEngine.UI;

public class duihuaceshi : MonoBehaviour {
	
	public GameObject duihua;
	public GameObject Mduihua;
	public Image hua;
	public Transform wenben;
	void Start () {
	
	}

	void Update () {
		if(Input.GetMouseButtonDown (0))
		{
			if(Mduihua==null)
			{
				Mduihua=Instantiate(duihua,Input.mousePosition,transform.rotation)as GameObject;
			}
		}
		if(Mduihua!=null){
			hua=Mduihua.transform.FindChild("Image").GetComponent<Image>();
			wenben=hua.transform.FindChild("Text");
			hua.transform.FindChild("Text").GetComponent<Text>().text="bbbbbbbbbbbbbbbbbbbbbbbbb";
		}
		if(hua!=null)
		{
			hua.rectTransform.position=Input.mousePosition;

		}
		if(Input.GetMouseButtonDown(1))
		{
			Destroy(Mduihua);
		}
	}
}
