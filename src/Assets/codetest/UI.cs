/*
 * Shows or hides an in-level button and a pop-up panel A, and changes scenes by storing a target
 * name in Loading.SenceName and then loading the "Load" scene. Outside the "menu" scene, Update
 * applies the start flag every frame. While start is false, the button and A are hidden and
 * menuzhankai is cleared, so A can stay open only while start is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour {
	//按钮
	public Button mbutton;
	//无效区域1
	public Vector2 wuxiaoquyu1;
	//按钮弹出
	public GameObject A;


	public bool start=false;//开始显示按钮
	public bool End=false;//战斗失败控制按钮隐藏

	public bool menuzhankai=false;
	public bool yonghengguanka=false;//永恒形成管卡用以控制判断var

	//引用管理器
	public MUBU mubu;

	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName!="menu")
		{
			wuxiaoquyu1=new Vector2(mbutton.transform.position.x-25,mbutton.transform.position.y-25);
		}
		//获取分数管理器
		mubu=GameObject.Find("mubu").GetComponent<MUBU>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName!="menu")
		{
			//动态管理询界面按钮显示
			anniuxianshikongzhi();
		
		}
	
	}
	public void anniuxianshikongzhi()
	{
		if(start)//start
		{
			mbutton.gameObject.SetActive(true);

			
		}
		if(!start)//start
		{
			mbutton.gameObject.SetActive(false);
			A.gameObject.SetActive(false);
			menuzhankai=false;
			
		}
	}
	public void menu()//A变量在OnGui中检测"在检测到A是活跃状态，将会调用WitchS的dialogue设置duihua为false" ——————UIO
	{
		if(!A.activeSelf)//主界面菜单按钮，暂停游戏
		{
			A.gameObject.SetActive(true);
			menuzhankai=true;
		}
		else if(A.activeSelf)
		{
			A.gameObject.SetActive(false);
			menuzhankai=false;
		}
		else
			Debug.Log("OK");
	}
	public void reset()//继续游戏保持本次记录
	{
		Loading.SenceName=Application.loadedLevelName;//获取上次的场景名字
		// Any scene name starting with Sence3 is reduced to plain "Sence3", so continuing from
		// such a scene reloads that one.
		if(Application.loadedLevelName.StartsWith("Sence3"))
		{
			Loading.SenceName="Sence3";
		}
		Application.LoadLevel("Load");
	}
	public void quit()//menu中退出游戏
	{
		Application.Quit();
	}
	public void reMenu()
	{
		Loading.SenceName="menu";
		Application.LoadLevel("Load");
	}
}
