/*
 * Sizes a speech bubble to its text every frame and mirrors it on the right half of the screen.
 * qipao is activated once the 0.1-second countdown in i runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class duihuaqiqiu : MonoBehaviour {
	
	public Image qipao;
	public Text wenben;

	public float kuan;
	public float gao;
	public float i=0.1f;
	void Awake () {
	
	}

	void Start () {
		qipaodaxiao();
	}

	void Update () {
		qipaodaxiao();
		panduanweizhi();
	}

	private void qipaodaxiao()
	{
		i-=Time.deltaTime;
		if(i<=0){
			qipao.gameObject.SetActive(true);
		}
		// 34 is taken as one line's height. For a text height of 68 (two lines), the bubble gets
		// the text box width plus 50 and a height of 68*2-10*1=126, left-aligned.
		if(wenben.preferredHeight/34f>1){
			qipao.rectTransform.sizeDelta=new Vector2(wenben.rectTransform.sizeDelta.x+50,68f*wenben.preferredHeight/34f-10*(wenben.preferredHeight/34-1));
			wenben.alignment=TextAnchor.MiddleLeft;
		}
		
		if(wenben.preferredHeight/34f<=1)
		{
			// A single line sizes to the text's preferred width plus 50 and twice its height,
			// centered.
			qipao.rectTransform.sizeDelta=new Vector2(wenben.preferredWidth+50,68f*wenben.preferredHeight/34f);
			wenben.alignment=TextAnchor.MiddleCenter;
		}
	}

	private void panduanweizhi()
	{
		// Bubble and text are both flipped with -1 x scale when the bubble's x passes the screen's
		// midpoint.
		if(qipao.rectTransform.position.x>Screen.width/2)
		{
			qipao.rectTransform.localScale=new Vector3(-1,1,1);
			wenben.rectTransform.localScale=new Vector3(-1,1,1);
		}
		if(qipao.rectTransform.position.x<=Screen.width/2)
		{
			qipao.rectTransform.localScale=new Vector3(1,1,1);
			wenben.rectTransform.localScale=new Vector3(1,1,1);
		}
	}
}
