/*
 * Drives the CrowGirl character. While the animation state "CrowGirl_jiejiu" plays, Power grows
 * with time. When "CrowGirl_songjiu" reaches sprite "tuijiubei_3", it spawns a Cup prefab and
 * sends it Power units to the right through CUP.CallMove, counting throws in CupCount. The Once
 * flag limits this to one spawn per songjiu pass. OnGUI shows the dialogue through the Character
 * base while duihua is set, and talk supplies its lines from yuyan.C4 by page.
 */
using UnityEngine;

public class CrowGirl : Character{

    public bool DuihuaB = false;
    public GameObject Cup;
    public GameObject mCup;
    public CUP Cup_Script;
    public float Power=0;
    public int CupCount=0;
    public bool Once = true;
	// Use this for initialization
	void Start () {
     
        LoadComponents();

    }
	
	// Update is called once per frame
	void Update () {

        qingchuduihua();
        Action();
    }

    void Action()
    {
        if(Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_jiejiu"))
        {
            // Power grows by one per second spent in jiejiu, so 1.5 seconds there sends the next
            // cup 1.5 units further right.
            Power += Time.deltaTime;
        }
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_songjiu") && Character_Sprite.sprite.name == "tuijiubei_3" && Once)
        {
            // The cup spawns 0.1 to the right of and 0.33 above this character. Its target keeps
            // the spawned cup's y and z and adds Power to its x.
            mCup = Instantiate(Cup, new Vector3(this.transform.position.x+0.1f, this.transform.position.y+0.33f, this.transform.position.z), this.transform.rotation) as GameObject;
            mCup.GetComponent<CUP>().CallMove(new Vector3(mCup.transform.position.x+Power, mCup.transform.position.y , mCup.transform.position.z));
            Once = false;
            // Power is reset so that each cup's distance counts only the jiejiu time since the
            // previous throw.
            Power = 0;
            CupCount++;
        }
        // Once is re-armed as soon as the songjiu state is left, so the next songjiu pass spawns a
        // new cup.
        if (!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_songjiu")&&!Once)
        {
            Once = true;
        }
    }
    void OnGUI()
    {
        if (duihua)
        {
            Dialogue(true);
        }
        if (!duihua)
        {
            // Resets the page so that a later conversation starts from its first line.
            mPage = 0;
        }
    }

    public override string talk(string zhuangtai = "1", int page = 0)
    {
        // Only states other than "1" and "2" read yuyan.C4. Pages 0 to 3 return the matching
        // entry. Any other page clears duihua, destroys mDuihuakuang and returns an empty string.
        string neirong = string.Empty;
        switch (zhuangtai)
        {
            case "1":
                neirong = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA\0";
                break;
            case "2":
                neirong = "BBBBBBBBB\0";
                break;
            default://角色CrowGirl(C4)
                switch (page.ToString())
                {
                    case "0":
                        neirong = yuyan.C4[0];
                        break;
                    case "1":
                        neirong = yuyan.C4[1];
                        break;
                    case "2":
                        neirong = yuyan.C4[2];
                        break;
                    case "3":
                        neirong = yuyan.C4[3];
                        break;
                    default:
                        duihua = false;
                        Destroy(mDuihuakuang);
                        break;
                }
                break;
        }

        return neirong;
    }
}
