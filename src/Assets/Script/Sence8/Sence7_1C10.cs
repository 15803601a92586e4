/*
 * Narrating character for the Sence7 opening. It shows its dialogue while duihua is set and
 * otherwise resets mPage, which Sence7_1 watches. Outside rounds "1" and "2", talk serves pages
 * 0–3 from yuyan.S7C10, and page 4 closes the dialogue.
 */
using UnityEngine;

public class Sence7_1C10 : Character {

	void Start () {
		mduihuajishu=duihuaxianshishijian;
		LoadComponents();
	}

	void Update () {
		qingchuduihua();
	}
	void OnGUI() {
		if (duihua) {
			Dialogue(false);
		}
		if (!duihua) {
			mPage=0;
		}
	}
	public override string talk(string zhuangtai="1", int page = 0){
		string s = string.Empty;
		switch (zhuangtai) {

		case"1":
			s="AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA\0";
			break;
		case"2":
			s="BBBBBBBBB\0";		
			break;
		default:
			switch (page.ToString()) {
			case"0":
				s=yuyan.S7C10[0];
				break;
			case"1":
				s=yuyan.S7C10[1];
				break;
			case"2":
				s=yuyan.S7C10[2];
				break;
			case"3":
				s=yuyan.S7C10[3];
				break;
			default:
				duihua=false;
				break;
			}
			break;
		}
		return s;
	}
}
