/*
 * Moves the diaobi object through a scripted sequence. After the dialogue delay, zhijia rises and
 * diaobi removes the "lvdai" object; it then fetches seven zujian entries one at a time and lowers
 * each to a point the player clicks. Update advances the part counter and calls four routines
 * every frame, each idle unless its own flag is set: qidongcaijie, qidongnawujian, zuzhuangReady
 * and kaishizuzhuang. Afterwards, Update rebuilds the diaobishensuogan scale from changdu and
 * hangs diaogou below it. When the seventh part is placed, pingfen scores the placements into the
 * static fenshu.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sence5:MonoBehaviour 
{
    //挂载在钓鱼竿上
    public GameObject diaobi;
    public GameObject diaobishensuogan;
    public GameObject diaogou;
    public SpriteRenderer diaobishensuoganS;
    public SpriteRenderer diaobiS;
    public SpriteRenderer diaogouS;

    /// <summary>
    /// Y scale of diaobishensuogan. The routines change only this value, because Update copies it
    /// into localScale every frame and would overwrite any direct scale change.
    /// </summary>
    public float changdu=1;
    public bool qidongcaijie;
    public string chaijiemubiao;
    public GameObject[] zujian;

    public float jishi = 1;
    public float jishu2 = 1;

    /// <summary>
    /// Part currently hanging from diaogou, or null when nothing hangs there. nawuwujian and
    /// zhuzhuangStart use this to pick their phase.
    /// </summary>
    public GameObject mWUTI;
    public bool qidongnawujian;
    public int nawujianID;
    public bool zuzhuangReady; 
       
    /// <summary>
    /// Placement target in world space. The value (0, 0, 0) means unset, so a target lying exactly
    /// at the origin also counts as unset.
    /// </summary>
    public Vector3 zuzhuangPOS;

    public bool kaishizuzhuang;

    public int tiquID;

    public GameObject jijiazhuti;

    public UI ui;
    public MUBU mubu;
    public UO shuoming;
    public GameObject zhijia;
    public Character C6_Script;

    /// <summary>
    /// Stage counter. It stays 0 while lvdai is removed, then holds n while zujian[n - 1] is
    /// fetched and placed, and ends at 8 after seven parts.
    /// </summary>
    public int part;
    /// <summary>
    /// Makes Callnawujian(0) run only once when part becomes 1; zhuzhuangStart starts every later
    /// fetch.
    /// </summary>
    public bool linshiCall;

    /// <summary>
    /// Static score, zeroed in Start and raised by pingfen once for each part found inside its box.
    /// </summary>
    public static int fenshu;

    public GameObject[] jijiazujian;

    public AudioSource mAudio;
    public AudioClip yinyue;
    private static Dictionary<string, int> fx;
	// Use this for initialization
	void Start () 
    {

        diaobi = GameObject.Find("diaobi");
        diaobishensuogan = diaobi.transform.FindChild("diaobishensuogan").gameObject;
        diaogou = diaobi.transform.FindChild("diaogou").gameObject;
        diaobishensuoganS = diaobishensuogan.GetComponent<SpriteRenderer>();
        diaobiS = diaobi.GetComponent<SpriteRenderer>();
        diaogouS = diaogou.GetComponent<SpriteRenderer>();
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        shuoming = GameObject.Find("shuoming").GetComponent<UO>();
        C6_Script = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
        zuzhuangPOS = new Vector3(0, 0, 0);
        mAudio = GetComponent<AudioSource>();
        fenshu = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (mubu.StartState == true && C6_Script.duihua==false && C6_Script.duihuaB==false && shuoming.shuoming == false && ui.start == false)
        {
            ui.start = true;
            // Runs only on the frame when ui.start turns true, because the test needs it false, so
            // the clip is started just once.
            music();
        }
        if (mubu.StartState)
        {
            jishi -= Time.deltaTime;
        }
        if (jishi <= 0 && C6_Script.duihuaB == true)
        {
            C6_Script.duihuaB = false;
            C6_Script.duihua = true;
        }
        if (mubu.OverState == true)
        {
            ui.start = false;
        }
        if (ui.start)
        {
            if (zhijia.transform.position.y < 0.6f)
            {
   
                // Rises at 1/3 unit per second; from y 0 it passes 0.6 after about 1.8 s, and then
                // jishu2 runs down.
                zhijia.transform.position += new Vector3(0, Time.deltaTime/3, 0);
            }
            if (zhijia.transform.position.y >= 0.6f)
            {
                jishu2 -= Time.deltaTime;
            }
        }
        
        if (jishu2 <= 0 && part == 0)
        {
            // Repeats on every frame while part is 0, but Callcaijie only sets the same target and
            // flag again, so the removal does not restart.
            Callcaijie("lvdai");
        }
        if (part == 1 && linshiCall == false)
        {
            Callnawujian(part - 1);
            linshiCall = true;
        }






        // These four run every frame in this order, and each returns at once unless its own flag
        // is set.
        Callzuzhuang();
        nawuwujian(nawujianID);
        caijielvdai(chaijiemubiao);
        zhuzhuangStart(zuzhuangPOS);



        diaobishensuogan.transform.localScale = new Vector3(1, changdu, 1);
        // Puts diaogou below diaobishensuogan's position by the sprite height times the y scale.
        // For example, a height of 2 and a changdu of 1.5 place it 3 units below.
        diaogou.transform.position = new Vector3(diaobishensuogan.transform.position.x, diaobishensuogan.transform.position.y - diaobishensuoganS.sprite.bounds.size.y* diaobishensuogan.transform.localScale.y, diaogou.transform.position.z);
        


	}

    //钓鱼竿自动完成钓鱼的过程
    private void caijielvdai(string caijiewuti)//调用
    {
        // Moves right at 1 unit/s to the target's x, then lengthens changdu until diaogou reaches
        // the target's y, and then makes the target a child of diaogou. Once it is attached,
        // changdu shrinks to 0.5 and diaobi moves back to x -2; only then is the target destroyed
        // and part set to 1. The target is looked up by name on every frame.
        if (qidongcaijie)
        {
            if (diaobi.transform.position.x < GameObject.Find(caijiewuti).transform.position.x )
            {
                diaobi.transform.position = new Vector3(diaobi.transform.position.x + Time.deltaTime, diaobi.transform.position.y , diaobi.transform.position.z);
            }
            if (diaobi.transform.position.x >= GameObject.Find(caijiewuti).transform.position.x)
            {
                if (diaogou.transform.position.y > GameObject.Find(caijiewuti).transform.position.y)
                {
                    diaobishensuogan.transform.localScale = new Vector3(1, changdu += Time.deltaTime, 1);
                }
            }
            if (diaogou.transform.position.y <= GameObject.Find(caijiewuti).transform.position.y)
            {
                GameObject.Find(caijiewuti).transform.parent = diaogou.transform;
            }
            if (diaogou.transform.FindChild(caijiewuti) != null)
            {
                if (changdu > 0.5f)
                {
                    diaobishensuogan.transform.localScale = new Vector3(1, changdu -= Time.deltaTime, 1);
                }
                if (changdu <= 0.5)
                {
                    if (diaobi.transform.position.x>-2f)
                    {
                        diaobi.transform.position = new Vector3(diaobi.transform.position.x-Time.deltaTime , diaobi.transform.position.y , diaobi.transform.position.z);
                    }
                }
                if(diaobi.transform.position.x<=-2f)
                {
                    Destroy(diaogou.transform.FindChild(caijiewuti).gameObject);
                    qidongcaijie = false;
                    part=1;
                }
            }
        }

    }
    public void Callcaijie(string caijiewuti)//开始
    {
        chaijiemubiao = caijiewuti;
        qidongcaijie = true;
    }


    //挂载在钓鱼竿上


    //钓鱼竿抓住物体拿上来
    public  void nawuwujian(int i)
    {
        // Works in phases keyed on mWUTI. With nothing held, diaobi moves left to x -2 and spawns
        // zujian[i] on diaogou. While holding it, diaobi moves right to -1.25; then the routine
        // stops and sets zuzhuangReady so the next click is accepted.
        if (qidongnawujian)
        {
            if (diaobi.transform.position.x > -2f&& mWUTI==null)
            {
                diaobi.transform.position = new Vector3(diaobi.transform.position.x - Time.deltaTime, diaobi.transform.position.y, diaobi.transform.position.z);
            }
            if (diaobi.transform.position.x <= -2f&& mWUTI == null)
            {
                mWUTI = Instantiate(zujian[i], diaogou.transform.position, transform.rotation) as GameObject;
                mWUTI.transform.parent = diaogou.transform;
                // Stacks sorting orders under the part so the part draws on top. For example, a
                // part order of 5 gives diaogou 4, diaobishensuogan 3 and diaobi 2.
                diaogouS.sortingOrder = mWUTI.GetComponent<SpriteRenderer>().sortingOrder - 1;
                diaobishensuoganS.sortingOrder = diaogouS.sortingOrder - 1;
                diaobiS.sortingOrder = diaobishensuoganS.sortingOrder - 1;
            }
            if (diaobi.transform.position.x < -1.25f&& mWUTI != null)
            {
                diaobi.transform.position = new Vector3(diaobi.transform.position.x + Time.deltaTime, diaobi.transform.position.y, diaobi.transform.position.z);
            }
            if (diaobi.transform.position.x >= -1.25f&& mWUTI != null)
            {
                qidongnawujian = false;
                zuzhuangReady = true;
            }
        }
    }
    public void Callnawujian(int i)
    {
        nawujianID = i;
        qidongnawujian = true;
    }
    public void Callzuzhuang()
    {
        // GetComponentsInChildren includes diaogou's own Transform, so Length > 1 means something
        // hangs from it. The mouse must also be pressed on this frame.
        if (diaogou.GetComponentsInChildren<Transform>().Length > 1 && zuzhuangReady && Input.GetMouseButtonDown(0))
        {
            if (zuzhuangPOS.x == 0 && zuzhuangPOS.y == 0 && zuzhuangPOS.z == 0)
            {
                // Reflects the mouse position through the screen centre before converting it, with
                // z set to -10. On an 800 x 600 screen, a click at (100, 50) converts the point
                // (700, 550).
                zuzhuangPOS = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - Input.mousePosition.x, Screen.height - Input.mousePosition.y, -10));
            }
            // Accepts only targets right of and below diaogou. Any other target is cleared, so the
            // next click computes a new one.
            if (zuzhuangPOS.x > diaogou.transform.position.x && zuzhuangPOS.y < diaogou.transform.position.y)
            {
                kaishizuzhuang = true;
                zuzhuangReady = false;
            }
            else
            {
                zuzhuangPOS = new Vector3(0, 0, 0);
            }
        }
    }
    /// <summary>
    /// Receives zuzhuangPOS by value, so clearing the field below affects only later frames'
    /// arguments. Moves diaobi right to the target x and lengthens changdu until diaogou reaches
    /// the target y. It then releases the part there and shrinks changdu back to 1 before ending
    /// the stage.
    /// </summary>
    private void zhuzhuangStart(Vector3 zuobiaoPOS)
    {
        if (kaishizuzhuang)
        {
            if (diaobi.transform.position.x < zuobiaoPOS.x && mWUTI != null)
            {
                diaobi.transform.position = new Vector3(diaobi.transform.position.x + Time.deltaTime, diaobi.transform.position.y, diaobi.transform.position.z);
            }
            if (diaobi.transform.position.x >= zuobiaoPOS.x)
            {
                if (diaogou.transform.position.y > zuobiaoPOS.y && mWUTI != null)
                {
                    diaobishensuogan.transform.localScale = new Vector3(1, changdu += Time.deltaTime, 1);
                }
            }
            if (diaogou.transform.position.y <= zuobiaoPOS.y && diaogou.GetComponentsInChildren<Transform>().Length > 1)
            {
                // Index 1 is the first Transform after diaogou itself. Clearing its parent leaves
                // the part at its current world position.
                diaogou.GetComponentsInChildren<Transform>()[1].parent = null;
                mWUTI = null;
            }
            if (mWUTI == null)
            {
                if (diaobishensuogan.transform.localScale.y > 1f)
                {
                    zuzhuangPOS = new Vector3(0, 0, 0);
                    diaobishensuogan.transform.localScale = new Vector3(1, changdu -= Time.deltaTime, 1);
                }


            }
            if (mWUTI == null)
            {
                if (diaobishensuogan.transform.localScale.y <= 1f)
                {
                    kaishizuzhuang = false;
                    // Advances the stage. Parts 2 to 7 fetch zujian[part - 1]; reaching 8 scores
                    // and passes "pingfen" to Calljiesu. kaishizuzhuang is already false at this
                    // point, so this runs once per placed part.
                    part++;
                    if (part < 8)
                    {
                        Callnawujian(part - 1);
                    }
                    if (part == 8)
                    {
                        pingfen();
                        mubu.Calljiesu("pingfen");
                        Debug.Log(fenshu);
                    }
     
                }
            }
        }
    }


    /// <summary>
    /// Counts each object tagged zujian whose name, including the "(Clone)" suffix, matches a case
    /// and whose position lies strictly inside that case's box. For example, qiantui(Clone) at
    /// (-0.75, 0.92) scores, but at x -0.7 it does not. Names with no case are skipped, and
    /// duplicates each score.
    /// </summary>
    public void pingfen()
    {
        jijiazujian = GameObject.FindGameObjectsWithTag("zujian");
        for (int i = 0; i < jijiazujian.Length; i++)
        {
            switch (jijiazujian[i].name)
            {
                case "qiantui(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.7f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.8f)
                        {
                            if (jijiazujian[i].transform.position.y > 0.9f)
                            {
                                if (jijiazujian[i].transform.position.y < 0.95f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "houtui(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.45f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.55f)
                        {
                            if (jijiazujian[i].transform.position.y > 0.9f)
                            {
                                if (jijiazujian[i].transform.position.y < 0.95f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "houshou(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.4f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.5f)
                        {
                            if (jijiazujian[i].transform.position.y > 1f)
                            {
                                if (jijiazujian[i].transform.position.y < 1.1f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "qianshou(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.8f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.9f)
                        {
                            if (jijiazujian[i].transform.position.y > 0.9f)
                            {
                                if (jijiazujian[i].transform.position.y < 1f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "dun(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.9f)
                    {
                        if (jijiazujian[i].transform.position.x > -1f)
                        {
                            if (jijiazujian[i].transform.position.y > 0.9f)
                            {
                                if (jijiazujian[i].transform.position.y < 1f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "houerduo(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.8f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.9f)
                        {
                            if (jijiazujian[i].transform.position.y > 1.17f)
                            {
                                if (jijiazujian[i].transform.position.y < 1.25f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
                case "qianerduo(Clone)":
                    if (jijiazujian[i].transform.position.x < -0.55f)
                    {
                        if (jijiazujian[i].transform.position.x > -0.65f)
                        {
                            if (jijiazujian[i].transform.position.y > 1.17f)
                            {
                                if (jijiazujian[i].transform.position.y < 1.25f)
                                {
                                    fenshu++;
                                }
                            }
                        }

                    }
                    break;
            }
        }
        // Four or more placements give "A" and store Sence5State 2, plus Sence6State 1 unless End
        // equals "tong"; fewer give "B".
        if (fenshu >= 4)
        {
            MUBU.pingjia = "A";
            PlayerPrefs.SetInt("Sence5State", 2);
            if (PlayerPrefs.GetString("End") != "tong")
            {
                PlayerPrefs.SetInt("Sence6State", 1);
            }
        }
        if (fenshu < 4)
        {
            MUBU.pingjia = "B";
        }
        // Records the current level's name next to the grade.
        MUBU.pingjiaguankamingcheng = Application.loadedLevelName;
    }
    private void music()
    {
        mAudio.clip = yinyue;
        mAudio.Play();
    }
}
