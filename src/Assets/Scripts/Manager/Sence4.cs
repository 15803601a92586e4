/*
 * Runs a drip minigame. After a one-second delay, an arm wanders randomly between x -0.4 and
 * 0.055, and each valid click drops one yao from its "diluoweizhi" child. xiashiguan counts caught
 * drops. When its zhuangtai reaches 9, the arm stops and the level is graded by how many drops
 * were used. While a drop exists the arm freezes, and it moves again once the drop is gone or one
 * second passes.
 */
using UnityEngine;

public class Sence4 : MonoBehaviour
{
    // 手臂
    public GameObject shoubishiguan;
    // 方向->速度（临时）
    public int fangxiang = 1;
    public int speed;
    public float jishi = 1f;
    // 临时声音
    public AudioSource mAudio;
    public AudioClip zilasheng;
    // 手臂起始前操作计时器
    public float sjishi = 1f;
    public bool caozuoB = true;
    // 必须滴落后离开手臂移动范围内才能再次滴落
    public bool diluo = false;
    // 药
    public GameObject yao;
    private GameObject myao;
    // 变身
    public SpriteRenderer C9_render;
    public Sprite[] C9_Sprite;
    // 参数
    public MUBU mubu;
    public UI ui;
    // 接药装置
    public GameObject Gxiashiguan;
    public xiashiguan Sxiashiguan;
    // 方向变化间隔
    public float fangxiangjiange = 0.5f;
    /// <summary>
    /// Counts every drop made. Fewer than 15 grades "A".
    /// </summary>
    public int pingfenjishu = 0;

    public UO shuoming;

    void Start()
    {
        mAudio = GetComponent<AudioSource>();
        C9_render = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        C9_render.sprite = C9_Sprite[0];
        Sxiashiguan = Gxiashiguan.GetComponent<xiashiguan>();
        shuoming = GameObject.Find("shuoming").GetComponent<UO>();
    }

    // Update is called once per frame
    void Update()
    {
        // Until ui.start is set, any pending dialogue on the Player is cancelled each frame.
        if (mubu.StartState && !ui.start)
        {
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().duihuaB)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().duihuaB = false;
            }
        }
        // 开始延时计数计时器
        if (mubu.StartState && sjishi > 0 && !shuoming.shuoming)
        {
            sjishi -= Time.deltaTime;
            ui.start = true;
        }

        // 延时
        if (sjishi <= 0 && caozuoB)
        {
            C9_render.sprite = C9_Sprite[1];
            shoubishiguan.SetActive(true);
            caozuo();
        }


        // 9 is the highest zhuangtai xiashiguan allows, so a full tube ends the level. Grading
        // runs on every frame from then on.
        if (Sxiashiguan.zhuangtai == 9)
        {
            caozuoB = false;
            C9_render.sprite = C9_Sprite[0];
            shoubishiguan.SetActive(false);
            mubu.Calljiesu("pingfen");
            pingjia();
        }
    }

    // 控制手臂
    void caozuo()
    {
        if (!diluo)
        {
            // At either edge the direction is forced back toward the inside, whatever the random
            // roll gave.
            if (shoubishiguan.transform.position.x <= -0.4f)
            {
                fangxiang = 1;
            }
            if (shoubishiguan.transform.position.x >= 0.055f)
            {
                fangxiang = -1;
            }
            // Speed is re-rolled from 1 to 9 every frame. With speed 5 and a deltaTime of 0.02,
            // the arm moves 0.02 units that frame.
            speed = Random.Range(1, 10);

            // 随机发生停下和转向
            if (Random.value >= 0.9 || fangxiang == 0)
            {
                if (shoubishiguan.transform.position.x > -0.4f)
                {
                    if (shoubishiguan.transform.position.x < 0.055f)
                    {
                        fangxiangjiange -= Time.deltaTime;
                    }
                }
            }
            if (fangxiangjiange <= 0)
            {
                fangxiang = Random.Range(-1, 2);
                if (fangxiang != 0)
                {
                    fangxiangjiange = 0.1f;
                }
            }
            shoubishiguan.transform.position = new Vector3(shoubishiguan.transform.position.x + fangxiang * Time.deltaTime / 5 * speed, shoubishiguan.transform.position.y, shoubishiguan.transform.position.z);
            Debug.Log(speed);
        }

        // A click inside the valid area drops one yao at the arm's diluoweizhi child and counts
        // it.
        if (Input.GetMouseButtonDown(0) && !diluo)
        {
            if (Input.mousePosition.x < ui.wuxiaoquyu1.x)
            {
                if (Input.mousePosition.y < ui.wuxiaoquyu1.y)
                {
                    pingfenjishu++;
                    myao = Instantiate(yao, shoubishiguan.transform.FindChild("diluoweizhi").transform.position, transform.rotation) as GameObject;
                    diluo = true;
                }
            }
        }
        // 药留一段时间
        if (myao != null)
        {
            jishi -= Time.deltaTime;
            if (jishi <= 0)
            {
                Destroy(myao);
                diluo = false;
                jishi = 1f;
            }
        }
        if (myao == null)
        {
            if (diluo)
            {
                diluo = false;
            }
            if (jishi != 1)
            {
                jishi = 1f;
            }
        }
    }

    void pingjia()
    {
        // 7-8空白瓶子的量
        if (pingfenjishu < 15)
        {
            MUBU.pingjia = "A";

            PlayerPrefs.SetInt("Sence4State", 2);
            if (PlayerPrefs.GetString("End") != "tong")
            {
                PlayerPrefs.SetInt("Sence5State", 1);
            }
        }

        // 7-8空白瓶子的量
        if (pingfenjishu >= 15)
        {
            MUBU.pingjia = "B";
        }
        MUBU.pingjiaguankamingcheng = Application.loadedLevelName;
    }
    // 药滴到桌子上的音效
    public void zilas()
    {
        mAudio.PlayOneShot(zilasheng);
    }
}
