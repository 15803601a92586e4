/*
 * Same dialogue pattern as the other characters, but it calls Dialogue(false) and takes its pages
 * from yuyan.C9. In any scene other than "Sence4" it starts by playing Witch_peiyao.
 */
using UnityEngine;

public class C9_Sence4 : Character
{
    // Use this for initialization
    void Start()
    {
        LoadComponents();
        // Only a scene whose name differs from "Sence4" plays Witch_peiyao at start. In Sence4 the
        // animator keeps its default state.
        if (Application.loadedLevelName != "Sence4")
        {
            Character_Ani.Play("Witch_peiyao");
        }
    }

    // Update is called once per frame
    void Update()
    {
        qingchuduihua();
    }

    void OnGUI()
    {
        if (duihua)
        {
            Dialogue(false);
        }
        if (!duihua)
        {
            mPage = 0;
        }
    }

    /// <summary>
    /// Pages 0 to 4 of the default state return C9[0] to C9[4]. Later pages only clear duihua;
    /// unlike C11, nothing is destroyed here.
    /// </summary>
    public override string talk(string zhuangtai = "1", int page = 0)
    {
        string str = string.Empty;
        switch (zhuangtai)
        {
            case "1":
                str = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA\0";
                break;
            case "2":
                str = "BBBBBBBBB\0";
                break;
            default:
                switch (page.ToString())
                {
                    case "0":
                        str = yuyan.C9[0];
                        break;
                    case "1":
                        str = yuyan.C9[1];
                        break;
                    case "2":
                        str = yuyan.C9[2];
                        break;
                    case "3":
                        str = yuyan.C9[3];
                        break;
                    case "4":
                        str = yuyan.C9[4];
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
        }
        return str;
    }

}
