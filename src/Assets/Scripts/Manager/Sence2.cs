/*
 * Sence2的脚本
 */
using UnityEngine;

public class Sence2 : MonoBehaviour
{
    // 参数
    public MUBU mubu;
    public UI ui;
    // 顾客生成量
    public int shengchengshuliang = 4;
    // 背景跟随
    public GameObject player;
    // 摄像机到达主角右侧
    public bool OnlyOnce = false;
    // 主角的脚本
    public CrowGirl player_Script;
    // 鼠标说明
    public UO shuoming;
    // 角色刚体
    public Rigidbody2D player_Rigi;
    // 角色动画控制器
    public Animator player_Ani;
    // 场景准备完成
    public bool GameReady = false;
    // 酒桶旋转
    public GameObject jiutong;
    public Animator jiutong_Ani;
    // 顾客生成间隔时间
    public float shengchengjiange;
    // 顾客
    public GameObject C5;
    public GameObject C1;
    public GameObject C6;
    public GameObject C8;
    public GameObject mNpc;
    /// <summary>
    /// shengkong stops the pour clip from replaying while the button is held. shengkong2 starts the
    /// music only once.
    /// </summary>
    public bool shengkong = true;
    public bool shengkong2 = true;
    // 计数
    public int Overjishu;
    // 音乐和音效
    public AudioSource mAudio;
    public AudioClip jiushuisheng;
    public AudioClip yinyue;
    public AudioSource M2Audio;

    void Start()
    {
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        player = GameObject.FindGameObjectWithTag("Player");
        player_Script = player.GetComponent<CrowGirl>();
        shuoming = GameObject.Find("shuoming").GetComponent<UO>();
        player_Rigi = player.GetComponent<Rigidbody2D>();
        player_Ani = player.GetComponent<Animator>();
        jiutong_Ani = jiutong.GetComponent<Animator>();
        mAudio = jiutong.GetComponent<AudioSource>();
        M2Audio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // The player walks and the camera follows only after mubu.StartState is set, no dialogue
        // is pending or open, and the shuoming instructions are hidden.
        if (mubu.StartState && !player_Script.duihuaB && !player_Script.duihua && !shuoming.shuoming)
        {
            ui.start = true;
            // The camera copies the player's x only while it is right of -0.28, so it stops at
            // that left edge.
            if (transform.position.x > -0.28f)
            {
                transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
            }
            playerMove();

            if (shengkong2)
            {
                music();
                shengkong2 = false;
            }
        }
        // 跟随
        if (transform.position.x > player.transform.position.x && !OnlyOnce)
        {
            // Eases toward a point 0.3 left of the player with t = deltaTime/2.5. At 60 fps that
            // closes about 0.7% of the gap per frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x - 0.3f, transform.position.y, transform.position.z), Time.deltaTime / 2.5f);

        }
        // The first time the camera reaches the player, any pending duihuaB is turned into an open
        // dialogue.
        if (transform.position.x <= player.transform.position.x && !OnlyOnce)
        {
            OnlyOnce = true;
            if (player_Script.duihuaB)
            {
                player_Script.duihua = true;
                player_Script.duihuaB = false;
            }
        }

        // 玩家操作
        playerAction();

        // The O key spawns an extra C5 and overwrites mNpc, so CallNpc's Sitted wait then follows
        // that new copy.
        if (Input.GetKeyDown(KeyCode.O))
        {
            mNpc = Instantiate(C5, C5.transform.position, C5.transform.rotation) as GameObject;
        }

        CallNpc();

        // Grading runs on every frame while four customers have passed out.
        if (Overjishu == 4)
        {
            mubu.Calljiesu("pingfen");
            pingjia();
        }
    }

    /// <summary>
    /// Spawns C1, then C5, C6 and C8, all at C5's position, and starts each one walking.
    /// Random.Range(6, 10) with ints returns 6 to 9.
    /// </summary>
    void CallNpc()
    {
        if (GameReady)
        {
            // 生成顾客,一次生成一个(直到生成完)
            if (shengchengjiange <= 0 && shengchengshuliang > 0)
            {
                if (shengchengshuliang == 4)
                {
                    mNpc = C1;
                }
                if (shengchengshuliang == 3)
                {
                    mNpc = C5;
                }
                if (shengchengshuliang == 2)
                {
                    mNpc = C6;
                }
                if (shengchengshuliang == 1)
                {
                    mNpc = C8;
                }
                mNpc = Instantiate(mNpc, C5.transform.position, C5.transform.rotation) as GameObject;
                mNpc.GetComponent<hejiuNPC>().CallMove();
                shengchengjiange = Random.Range(6, 10);
                shengchengshuliang--;
            }
            // 上一个顾客坐下后间隔时间才开始减少
            if (shengchengjiange > 0 && mNpc.GetComponent<hejiuNPC>().Sitted)
            {
                shengchengjiange -= Time.deltaTime;
            }
        }
    }

    // 角色走向桌子
    void playerMove()
    {
        // Pushes the player left at 0.5 until x ≤ -1.08, then GameReady opens spawning and
        // pouring.
        if (player.transform.position.x > -1.08f)
        {
            player_Rigi.velocity = new Vector2(-0.5f, player_Rigi.velocity.y);
        }
        if (player.transform.position.x <= -1.08f)
        {
            GameReady = true;
        }

    }

    void playerAction()
    {
        // 动画
        if (GameReady)
        {
            // 角色待机
            if (player_Ani.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_Idle"))
            {
                // 按下左键->动画接酒
                if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
                {
                    // 没有菜单的时候火酒才有用，否则会影响菜单
                    if (!ui.menuzhankai)
                    {
                        // Only clicks left of and below ui.wuxiaoquyu1, in screen pixels, pour.
                        // Clicks elsewhere are left to the UI.
                        if (Input.mousePosition.x < ui.wuxiaoquyu1.x)
                        {
                            if (Input.mousePosition.y < ui.wuxiaoquyu1.y)
                            {
                                player_Ani.Play("CrowGirl_jiejiu");
                                jiutong_Ani.Play("jiutong");

                                if (shengkong)
                                {
                                    mAudio.PlayOneShot(jiushuisheng);
                                    shengkong = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        // 接酒中
        if (player_Ani.GetCurrentAnimatorStateInfo(0).IsName("CrowGirl_jiejiu"))
        {
            // 松开左键->角色松酒,酒桶静止
            if (Input.GetMouseButtonUp(0))
            {
                mAudio.Stop();
                player_Ani.Play("CrowGirl_songjiu");
                jiutong_Ani.Play("jiutongjingzhi");
                shengkong = true;
            }
        }
    }

    /// <summary>
    /// Fewer than 20 cups gives "A", saves Sence2State = 2, and sets Sence3State = 1 unless End is
    /// "tong". 20 or more gives "B" and saves nothing. The scene name is stored alongside the grade
    /// either way.
    /// </summary>
    void pingjia()
    {
        if (player_Script.CupCount < 20)
        {
            MUBU.pingjia = "A";

            PlayerPrefs.SetInt("Sence2State", 2);
            if (PlayerPrefs.GetString("End") != "tong")
            {
                PlayerPrefs.SetInt("Sence3State", 1);
            }
        }

        if (player_Script.CupCount >= 20)
        {
            MUBU.pingjia = "B";
        }
        MUBU.pingjiaguankamingcheng = Application.loadedLevelName;
    }
    void music()
    {
        M2Audio.clip = yinyue;
        M2Audio.Play();
    }
}
