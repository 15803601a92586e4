/*
 * Supplies one character's dialogue text. Start loads the shared components and Update calls
 * qingchuduihua. OnGUI draws Dialogue while duihua is set and otherwise resets mPage to 0, so a
 * reopened dialogue starts on its first page.
 */
using UnityEngine;
using System.Collections.Generic;
public class Sence5_C6 : Character {

	static Dictionary<string,int>huihuamap = new Dictionary<string,int>(){
		
		{"头",0},
		{"尾",1},
		{"随便",2},
		
	};
	static Dictionary<string,int>huihuamap2;
	// Use this for initialization
	void Start () {
		LoadComponents ();
	}
	void Update () {
		qingchuduihua ();

	}
	void OnGUI()
	{
		//对话
		if (duihua) {
			Dialogue (true);
		}

		if (!duihua) {
			mPage=0;
		}
	}

	public override string talk (string zhuangtai = "1",int page = 0)
	{
		string a = string.Empty;//if c# string 加\0结束。a = a +\0；
		switch (zhuangtai)
		{

		case "1":
			a = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA"+'\0';

			break;
		case "2":

			a = "BBBBBBBBB"+'\0';

			break; 
		default:
			switch(page.ToString())
			{
			case "0":
				a = yuyan.C6[0];
				break;
			case "1":
				a = yuyan.C6[1];
				break;
			case "2":
				a = yuyan.C6[2];
				break;
			case "3":
				a = yuyan.C6[3];
				break;

			// A page past 3 ends the conversation by clearing duihua and returns an empty string.
			default:
				duihua = false;
				break;
			}
			break;
		}
		return a;

	}
}
