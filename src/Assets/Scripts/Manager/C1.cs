/*
 * Runs a walking character that moves sideways only while its walk frames are showing, and climbs
 * once it touches a ladder. Touching a "door" trigger makes it fall, opens dialogue state
 * duihuashuzhi and destroys that door. While it is fallen and not home, an "Apple" hit squashes it
 * for five frames and replays the walk animation after 2 seconds. talk turns the dialogue state
 * into text, and OnGUI shows it only while ui.A is inactive. The shengkong and shengkong2 flags
 * make each footstep or fall clip play once for each time its frame or state is entered.
 */
using UnityEngine;

public class C1 : Character
{
    public Animator C1_ani;
    public SpriteRenderer C1_Spr;
    public Rigidbody2D C1_rigi;
    public bool suofangB;
    /// <summary>
    /// Frame counter for suofang. Callsuofang resets it to 0, and suofang ends the squash when it
    /// reaches 5.
    /// </summary>
    public float i;
    public bool chongxinMoveB;
    /// <summary>
    /// Seconds left before chongxinzhanqilai replays the walk animation. An apple hit while fallen
    /// sets it to 2.
    /// </summary>
    public float j;
    /// <summary>
    /// Set by the "louti" trigger. Nothing in this class clears it, so the character keeps rising
    /// on every later walk frame.
    /// </summary>
    public bool xiangshangB;
    // 是否到达村庄
    public bool home;
    public GameObject texiao;
    /// <summary>
    /// Passed as a string to CallDuihua on each fall, then incremented, so every fall asks talk for
    /// the next state.
    /// </summary>
    public int duihuashuzhi = 1;
    // 音效
    public AudioClip zoulusheng;
    /// <summary>
    /// Footstep gate: false after the step clip plays on heizuimove2gai_2, true again once another
    /// frame shows.
    /// </summary>
    public bool shengkong = true;
    public AudioClip jizhongsheng;
    public AudioClip diedaoyinyue;
    /// <summary>
    /// Fall-sound gate: false after the fall clip plays in C1_daodi, true again once the animator
    /// leaves that state.
    /// </summary>
    public bool shengkong2 = true;
    public UI ui;

    // Use this for initialization
    void Start()
    {
        C1_ani = GetComponent<Animator>();
        C1_Spr = GetComponent<SpriteRenderer>();
        C1_rigi = GetComponent<Rigidbody2D>();
        C1_ani.Play("C1_hezuiMove");
        ui = GameObject.Find("UI").GetComponent<UI>();
        // Picks the first dialogue state per scene: Sence3 starts at 1, Sence3_1 at 3 and Sence3_2
        // at 6. Any other scene keeps the inspector value.
        if (Application.loadedLevelName == "Sence3")
        {
            duihuashuzhi = 1;
        }
        if (Application.loadedLevelName == "Sence3_1")
        {
            duihuashuzhi = 3;
        }
        if (Application.loadedLevelName == "Sence3_2")
        {
            duihuashuzhi = 6;
        }
        LoadComponents();
    }

    // Update is called once per frame
    void Update()
    {
        qingchuduihua();

        sound();

        // Both the climb and the sideways step happen only on these three walk frames, so the
        // character stands still during the fall and any other animation.
        if (C1_Spr.sprite.name == "heizuimove2gai_1" || C1_Spr.sprite.name == "heizuimove2gai_2" ||
            C1_Spr.sprite.name == "heizuimove2gai_3")
        {
            // Kinematic mode stops gravity from pulling the body back down while it rises at
            // deltaTime/5 per frame, which is 0.2 units per second.
            if (xiangshangB)
            {
                C1_rigi.isKinematic = true;
                transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime / 5,
                    transform.position.z);
            }
            // The sign comes from localScale.x. A scale of 1 gives -1 and moves left at 0.2 units
            // per second; a negative scale moves right.
            transform.position = new Vector3(transform.position.x + Time.deltaTime / 5 *
                -(transform.localScale.x / Mathf.Abs(transform.localScale.x)),
                transform.position.y, transform.position.z);
        }
        if (suofangB)
        {
            suofang();
        }
        if (chongxinMoveB)
        {
            chongxinzhanqilai();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "door")
        {
            // Skipping the fall while already in C1_shuaidao or C1_daodi means one door opens
            // dialogue once. Destroying the door also stops any later trigger from it.
            if (!C1_ani.GetCurrentAnimatorStateInfo(0).IsName("C1_shuaidao"))
            {
                if (!C1_ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
                {
                    C1_ani.Play("C1_shuaidao");
                    CallDuihua(duihuashuzhi.ToString());
                    duihuashuzhi += 1;
                    // Reaching the door named "C-2" sets home. After that, apple hits no longer
                    // stand the character up and the fall clip is muted.
                    if (other.gameObject.name == "C-2")
                    {
                        home = true;
                    }
                    Destroy(other.gameObject);
                }
            }
        }
        // Ladders are ignored while the character is lying in C1_daodi.
        if (!C1_ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
        {
            // 没有倒地的时候会爬楼梯
            if (other.gameObject.name == "louti")
            {
                xiangshangB = true;
            }
        }
    }

    /// <summary>
    /// On the first call (i == 0) the y scale shrinks to 90%. On the fifth call i reaches 5, y is
    /// set to a fixed 1.1 and the effect stops. So the squash lasts five Update frames whatever the
    /// starting scale was.
    /// </summary>
    void suofang()
    {
        if (i == 0)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * 0.9f, transform.localScale.z);
        }
        i += 1;
        if (i == 5)
        {
            transform.localScale = new Vector3(transform.localScale.x, 1.1f, transform.localScale.z);
            suofangB = false;
        }
    }

    /// <summary>
    /// Resetting i restarts the squash from its first frame, even if an earlier squash was still
    /// running.
    /// </summary>
    void Callsuofang()
    {
        mAudio.PlayOneShot(jizhongsheng);
        suofangB = true;
        i = 0;
    }

    /// <summary>
    /// Either branch retags the apple "UnApple" and moves it to layer 10, so the same apple never
    /// counts twice. Only the first branch (fallen and not home) squashes the character and
    /// schedules it to stand up. The second branch, used while standing, only spawns the effect.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Apple")
        {
            if (C1_ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi") && !home)
            {
                Callsuofang();
                collision.gameObject.tag = "UnApple";
                collision.gameObject.layer = 10;
                chongxinMoveB = true;
                j = 2;
                Debug.Log("cishu");
                // The prefab's x scale is set to +1 or -1 to match the character's facing before
                // it is instantiated, so the spawned effect faces the same way.
                texiao.transform.localScale = new Vector3(transform.localScale.x / Mathf.Abs(transform.localScale.x), 1, 1);
                Instantiate(texiao, collision.contacts[0].point, transform.rotation);
            }
        }
        if (collision.gameObject.tag == "Apple")
        {
            if (!C1_ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
            {
                collision.gameObject.tag = "UnApple";
                collision.gameObject.layer = 10;
                texiao.transform.localScale = new Vector3(transform.localScale.x / Mathf.Abs(transform.localScale.x), 1, 1);
                Instantiate(texiao, collision.contacts[0].point, transform.rotation);
            }
        }
    }

    /// <summary>
    /// Counts j down by frame time. At zero it replays the walk animation, which makes the
    /// walk-frame movement in Update run again.
    /// </summary>
    void chongxinzhanqilai()
    {
        j -= Time.deltaTime;
        if (j <= 0)
        {
            C1_ani.Play("C1_hezuiMove");
            chongxinMoveB = false;
        }
    }

    /// <summary>
    /// Uses the base class's Character_Sprite and Character_Ani rather than C1_Spr and C1_ani. The
    /// footstep plays once per walk cycle, on frame heizuimove2gai_2.
    /// </summary>
    void sound()
    {
        if (Character_Sprite.sprite.name == "heizuimove2gai_2")
        {
            if (shengkong)
            {
                mAudio.PlayOneShot(zoulusheng);
                shengkong = false;
            }
        }

        if (Character_Sprite.sprite.name != "heizuimove2gai_2")
        {
            shengkong = true;
        }

        if (!home)
        {
            if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
            {
                if (shengkong2)
                {
                    mAudio.PlayOneShot(diedaoyinyue);
                    shengkong2 = false;
                }
            }
        }

        if (!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
        {
            if (!shengkong2)
            {
                shengkong2 = true;
            }
        }
    }

    /// <summary>
    /// States "1" to "7" map to S3C1 indices 0 to 6; for example "3" returns S3C1[2]. These states
    /// and "8" clear duihua once page is above 0, so each shows a single page. Any other state
    /// pages through three fixed lines and clears duihua at page 3, returning an empty string.
    /// </summary>
    public override string talk(string zhuangtai = "1", int page = 0)
    {
        string str = string.Empty;
        switch (zhuangtai)
        {
            case "1":
                str = yuyan.S3C1[0];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "2":
                str = yuyan.S3C1[1];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "3":
                str = yuyan.S3C1[2];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "4":
                str = yuyan.S3C1[3];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "5":
                str = yuyan.S3C1[4];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "6":
                str = yuyan.S3C1[5];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "7":
                str = yuyan.S3C1[6];
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            case "8":
                str = "我们到达了。\0";
                if (page > 0)
                {
                    duihua = false;
                }
                break;
            default:
                switch (page.ToString())
                {
                    case "0":
                        str = "我们要修一条平坦的道路（或桥）通往村庄。。。。。\0";
                        break;
                    case "1":
                        str = "我能变出木材，我妹妹能帮我垫些石头。\0";
                        break;
                    case "2":
                        str = "木材到底多长才合适呢？\0";
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
        }
        return str;
    }

    /// <summary>
    /// An active ui.A both hides and ends dialogue. mPage returns to 0 whenever duihua is false, so
    /// the next dialogue opens on its first page.
    /// </summary>
    void OnGUI()
    {
        if (duihua && !ui.A.activeSelf)
        {
            Dialogue(false);
        }
        if (!duihua)
        {
            mPage = 0;
        }
        if (ui.A.activeSelf)
        {
            duihua = false;
        }
    }

}
