/*
 * Player controller for this scene's character, with click-to-move, a chained skill on the wolf,
 * hits and dialogue. Update plays footstep sounds, runs Control only while kekong is set and no
 * damage animation is playing, then applies any hit queued by CallDam and updates the knock-back
 * animations. The string field zhuangtai is the state shared by every method: "Walk", "Run",
 * "skill1_Part1" to "skill1_Part4", "dead" or empty. The skill chain moves forward when the
 * player's animator or a spawned effect's animator reaches named states, and each step spawns or
 * destroys the effect objects that the step before it made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class C1_S7 : Character
{
    /// <summary>
    /// World-space target of click-to-move; only its x is compared with the player's position.
    /// </summary>
    public Vector3 Pos;
    public Rigidbody2D rigi;
    public bool moveb;
    /// <summary>
    /// Hold timer: each frame the left button is held it counts down from 0.2 s, and at zero the
    /// move state turns from Walk into Run; stopping or taking a hit resets it to 0.2.
    /// </summary>
    public float jishi=0.2f;
    public string zhuangtai;
    private UI ui;
    /// <summary>
    /// Set only in OnTriggerStay2D, when an "item"-tagged object is touched; clicking the wolf only
    /// starts the skill once this is true.
    /// </summary>
    private bool skill1B;
    /// <summary>
    /// Set when the wolf is clicked; the next frame with the button still held plays Skill1_Part1
    /// and clears it.
    /// </summary>
    public bool skillReady;
    public BoxCollider2D Enemy;
    public GameObject Impact1;
    /// <summary>
    /// Each spawned effect is kept here, and a new one is only made while the field is null, so at
    /// most one of each exists at a time.
    /// </summary>
    private GameObject mImpact1;
    public Transform Attack;
    public GameObject Impact2;
    private GameObject mImpact2;
    public GameObject Impact3;
    private GameObject mImpact3;
    public GameObject S7_EX;
    /// <summary>
    /// shanghai, laiyuan and b hold the hit that CallDam queued; Update hands it to Damger on its
    /// next run.
    /// </summary>
    public int shanghai;
    public Transform laiyuan;
    public bool b;
    public AudioClip zoulu;
    public AudioClip chidaoju;
    public AudioClip paobu;
    /// <summary>
    /// Re-arms the footstep sound so that each matching sprite frame plays it only once; see
    /// sound().
    /// </summary>
    public bool shengkong=false;
    public int HP = 10;
    public BoxCollider2D Enemy2;
    /// <summary>
    /// Passed to Dialogue in OnGUI; Sence7 sets it false before the closing dialogues.
    /// </summary>
    public bool C=true;

    /// <summary>
    /// Looks up objects by the names "UI" and "wolf"; Enemy is the collider on the wolf's "body"
    /// child and Enemy2 the one on the wolf itself, and Control tests the cursor against both.
    /// </summary>
    void Start()
    {
        LoadComponents();
        rigi = GetComponent<Rigidbody2D>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        Enemy = GameObject.Find("wolf").transform.FindChild("body").GetComponent<BoxCollider2D>();
        Enemy2 = GameObject.Find("wolf").GetComponent<BoxCollider2D>();
        Attack = transform.FindChild("Attack");

    }

    void Update()
    {
        sound();
        qingchuduihua();
        // Control runs only when control is allowed, no animation tagged "damger" is playing and
        // the character is not dead.
        if (kekong)
        {
            if (
                !Character_Ani.GetCurrentAnimatorStateInfo(0).IsTag("damger")
                && zhuangtai != "dead")
            {
                Control();
            }
        }
        // While control is off, every frame forces idle and sets the state back to Walk with a
        // full timer, so the next click starts out walking.
        if (!kekong)
        {
            moveb = false;
            Character_Ani.Play("C1_S7_Idle");
            jishi = 0.2f;
            zhuangtai = "Walk";
        }
        Debug.Log(zhuangtai);

        // dead() runs before the queued hit so that at HP 0 or below the state is already "dead",
        // and Damger then ignores the hit.
        dead();
        if (b)
        {
            Damger(shanghai, laiyuan);
        }
        fly();
        // Destroyed Unity objects compare equal to null, so once the wolf's body collider is gone,
        // control is switched off for good.
        if (Enemy == null)
        {
            kekong = false;
        }
    }

    void Control()
    {
        if (!zhuangtai.StartsWith("skill1"))
        {
            // The cursor is turned into a world point at the player's depth and OverlapPoint finds
            // the collider under it; the move branch passes when no item has been picked up yet,
            // or when the cursor is over neither wolf collider, which leaves clicks on the wolf to
            // the skill branch.
            if (!skill1B || (Enemy != Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z))) && Enemy2 != Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z)))))
            {
                // Clicks only count when the screen position is left of and below ui.wuxiaoquyu1
                // on both axes.
                if (Input.mousePosition.x < ui.wuxiaoquyu1.x)
                {
                    if (Input.mousePosition.y < ui.wuxiaoquyu1.y)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            Pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                               Mathf.Abs(Camera.main.transform.position.z - transform.position.z)));
                            moveb = true;
                            zhuangtai = "Walk";
                        }
                        // The press frame also counts as held, so the timer starts falling at
                        // once; at 60 fps about 12 held frames use up 0.2 s and the state turns to
                        // Run.
                        if (Input.GetMouseButton(0))
                        {
                            if (jishi > 0)
                            {
                                jishi -= Time.deltaTime;
                            }
                            Pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                               Mathf.Abs(Camera.main.transform.position.z - transform.position.z)));
                            moveb = true;
                            if (jishi <= 0)
                            {
                                zhuangtai = "Run";
                            }
                        }
                    }
                }
            }
        }
        // Moves until the player is within 0.1 units of the target on x; the target's y plays no
        // part.
        if (moveb)
        {
            if (Mathf.Abs(Pos.x - transform.position.x) > 0.1f)
            {
                if (Pos.x >= transform.position.x)
                {
                    move("right", Pos, zhuangtai);
                }
                if (Pos.x < transform.position.x)
                {
                    move("left", Pos, zhuangtai);
                }
            }
            if (Mathf.Abs(Pos.x - transform.position.x) <= 0.1f)
            {

                moveb = false;

            }
        }
        // When the target is reached but a walk or run animation is still playing, it drops back
        // to idle and resets the hold timer.
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Walk") || Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Run"))
        {
            if (!moveb)
            {
               
                Character_Ani.Play("C1_S7_Idle");
                jishi = 0.2f;
            }
        }
        // Letting go while running stops at once without reaching the target, while a walk goes on
        // to the target.
        if (zhuangtai == "Run")
        {
            if (Input.GetMouseButtonUp(0))
            {
                moveb = false;
                Character_Ani.Play("C1_S7_Idle");
                jishi = 0.2f;
            }
        }
        // Starting the skill needs the item picked up, no damage animation, no skill already
        // running, and a fresh click on either wolf collider; it cancels any move.
        if (Enemy != null)
        {
            if (!Character_Ani.GetCurrentAnimatorStateInfo(0).IsTag("damger")
                && !zhuangtai.StartsWith("skill1")
                && skill1B)
            {
                if (Enemy == Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z))) || Enemy2 == Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z))))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (moveb)
                        {
                            moveb = false;
                        }


                        skillReady = true;
                        zhuangtai = "skill1_Part1";

                        // Faces the cursor: a localScale.x of -1 faces right, just as move() sets
                        // it.
                        if (Input.mousePosition.x > Camera.main.WorldToScreenPoint(transform.position).x)
                        {

                            transform.localScale = new Vector3(-1, 1, 1);

                        }
                        if (Input.mousePosition.x <= Camera.main.WorldToScreenPoint(transform.position).x)
                        {
                            transform.localScale = new Vector3(1, 1, 1);

                        }
                    }
                }
            }


        }


        if (skillReady)
        {

            if (Input.GetMouseButton(0))
            {
                Character_Ani.Play("Skill1_Part1");
                skillReady = false;
            }
        }

        // Skill chain: once the player's animator is in Skill1_Part2, Impact1 spawns at the Attack
        // point.
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Skill1_Part2"))
        {
            if (mImpact1 == null)
            {
                mImpact1 = Instantiate(Impact1, Attack.position, transform.rotation) as GameObject;
            }
        }
        // Impact1's own animator reaching C1_Impact1_2 spawns Impact2 and moves the state on to
        // part 2.
        if (mImpact1 != null)
        {
            if (mImpact1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("C1_Impact1_2"))
            {
                if (mImpact2 == null)
                {
                    mImpact2 = Instantiate(Impact2, Attack.position, transform.rotation) as GameObject;
                    zhuangtai = "skill1_Part2";
                }
            }
        }
        // Letting go during part 1 cancels the skill: back to idle, Impact1 removed, state
        // cleared.
        if (zhuangtai == "skill1_Part1")
        {
            if (Input.GetMouseButtonUp(0))
            {
                Character_Ani.Play("C1_S7_Idle");                
                Destroy(mImpact1);
                zhuangtai = string.Empty;
            }
        }

        // Letting go during part 2, with Impact2 present, plays the Part3 animation and moves the
        // state to part 3.
        if (mImpact2 != null)
        {
            if (zhuangtai == "skill1_Part2")
            {
                if (Input.GetMouseButtonUp(0))
                {
                    Character_Ani.Play("C1_S7_Skill_Part3");
                    zhuangtai = "skill1_Part3";
                }
            }
        }

        // Live effects are moved to the Attack child each frame, so they follow the player.
        if (mImpact1 != null)
        {
            mImpact1.transform.position = Attack.position;
        }
        if (mImpact2 != null)
        {
            mImpact2.transform.position = Attack.position;
        }
        // When Impact3 reaches C1_Impact3_2 the player plays Part5, and once that effect is past
        // 90% of its clip all three effects are destroyed.
        if (mImpact3 != null)
        {
            if (mImpact3.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("C1_Impact3_2"))
            {
                Character_Ani.Play("C1_S7_Skill1_Part5");
                if (mImpact3.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                {
                    Destroy(mImpact3);
                    Destroy(mImpact2);
                    Destroy(mImpact1);
                }
            }
        }
        // Impact3 spawns when the animator reaches Part4 in state part 3; its x scale is the
        // player's negated, so it is mirrored against the player and squashed to 0.8 high.
        if (mImpact3 == null)
        {
            if (
                Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Skill1_Part4")
                && zhuangtai == "skill1_Part3"
                )
            {
                mImpact3 = Instantiate(Impact3, Attack.position, transform.rotation) as GameObject;
                mImpact3.transform.localScale = new Vector3(-transform.localScale.x, 0.8f, 1);
                zhuangtai = "skill1_Part4";
            }
        }

        // Near the end of Part5 the state is cleared, which lets movement input through again.
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Skill1_Part5"))
        {
            if (
                Character_Ani.GetCurrentAnimatorStateInfo(0).normalizedTime>0.9f
                && zhuangtai!=string.Empty
                )
            {
                zhuangtai = string.Empty;
            }
        }
    }

    /// <summary>
    /// Sets only the x velocity and keeps the y velocity: 0.6 units/s when walking and 1.5 when
    /// running, signed by direction; the zhuangtai parameter hides the field, and any other state
    /// leaves velocity as it is.
    /// </summary>
    void move(string fangxiang, Vector3 mudi, string zhuangtai)
    {
        if (Mathf.Abs(Pos.x - transform.position.x) > 0.1f)
        {
            if (fangxiang == "right")
            {
                transform.localScale = new Vector3(-1, 1, 1);
                
                if (zhuangtai == "Walk")
                {
                    rigi.velocity = new Vector2(0.6f, rigi.velocity.y);
                    Character_Ani.Play("C1_S7_Walk");
                }
                if (zhuangtai == "Run")
                {
                    rigi.velocity = new Vector2(1.5f, rigi.velocity.y);
                    Character_Ani.Play("C1_S7_Run");
                }
            }
            if (fangxiang == "left")
            {
                transform.localScale = new Vector3(1, 1, 1);
                if (zhuangtai == "Walk")
                {
                    Character_Ani.Play("C1_S7_Walk");
                    rigi.velocity = new Vector2(-0.6f, rigi.velocity.y);
                }
                if (zhuangtai == "Run")
                {
                    rigi.velocity = new Vector2(-1.5f, rigi.velocity.y);
                    Character_Ani.Play("C1_S7_Run");
                }
            }
        }
    }
    /// <summary>
    /// Ignored while dead or in skill part 4. Otherwise it clears the state, takes hurt off HP,
    /// stops movement, restarts the damage animation (or fires "dam" if it is already playing) and
    /// removes Impact1 and Impact2. It then faces the attacker and knocks the player away. Example:
    /// attacker at x=5, player at x=3 gives scale -1, an S7_EX effect at x 3.08 (0.2 higher) and
    /// velocity (-2, 2).
    /// </summary>
    public void Damger(int hurt, Transform gongjilaiyuan)
    {

        if (zhuangtai != "dead" && zhuangtai != "skill1_Part4")//没死
        {
            jishi = 0.2f;
            zhuangtai = string.Empty;
            HP -= hurt;
            moveb = false;

            if (!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Damger"))
            {
                Character_Ani.Play("C1_S7_Damger");

            }

            if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Damger"))
            {
                Character_Ani.SetTrigger("dam");
            }
            if (mImpact1 != null)
            {
                Destroy(mImpact1);
            }
            if (mImpact2 != null)
            {
                Destroy(mImpact2);
            }


            if (gongjilaiyuan.position.x > transform.position.x)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                S7_EX.transform.localScale = new Vector3(1, 1, 1);
                Instantiate(S7_EX, new Vector3(transform.position.x - 0.08f * transform.localScale.x, transform.position.y + 0.2f, transform.position.z),
                    transform.rotation);
                rigi.velocity = new Vector3(-2, 2);
            }
            if (gongjilaiyuan.position.x <= transform.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
                S7_EX.transform.localScale = new Vector3(-1, 1, 1);
                Instantiate(S7_EX, new Vector3(transform.position.x - 0.08f * transform.localScale.x, transform.position.y + 0.2f, transform.position.z),
                    transform.rotation);
                rigi.velocity = new Vector3(2, 2);
            }
        }
        // Cleared even when the hit is ignored, so it is never tried again.
        b = false;
    }
    /// <summary>
    /// Queues a hit for the next Update; if it is called twice before then, only the last values
    /// are used.
    /// </summary>
    public void CallDam(int mhurt, Transform mlaiyuan)
    {
        shanghai = mhurt;
        laiyuan = mlaiyuan;
        b = true;
    }
    /// <summary>
    /// During a damage animation, any vertical speed switches to "fly"; when y velocity is exactly
    /// 0 again, it either fires "idle" or plays the death animation, depending on HP.
    /// </summary>
    public void fly()
    {
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Damger")
            || Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Damger 0"))
        {
            if (rigi.velocity.y != 0)
            {
                Character_Ani.Play("fly");

            }
        }
        if (Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("fly"))
        {
            if (rigi.velocity.y == 0)
            {
                if (HP > 0)
                {
                    Character_Ani.SetTrigger("idle");
                }
                if (HP <= 0)
                {
                    Character_Ani.Play("C1_S7_Dead");
                }

            }
        }
    }
    /// <summary>
    /// Fires the "dead" trigger on every frame while HP is 0 or below.
    /// </summary>
    public void dead()
    {
        if (HP <= 0)
        {
            Character_Ani.SetTrigger("dead");
            zhuangtai = "dead";

        }
    }
    /// <summary>
    /// Shows dialogue while duihua is set; otherwise the page goes back to 0, so the next dialogue
    /// starts on its first page.
    /// </summary>
    void OnGUI()
    {

        if (duihua)
        {
            Dialogue(C);

        }
        if (!duihua)
        {
            mPage = 0;
        }
    }
    /// <summary>
    /// Keys "1" to "3" map two pages each to yuyan.S7C1 (for example key "2", page 1 gives index
    /// 3), key "4" has one page, and any other key uses five fixed lines; a page past the last
    /// clears duihua and returns an empty string.
    /// </summary>
    public override string talk(string zhuangtai = "1", int page = 0)
    {
        string mes = string.Empty;
        switch (zhuangtai)
        {
            case "1":
                switch (page.ToString())
                {
                    case "0":
                        mes = yuyan.S7C1[0];
                        break;
                    case "1":
                        mes = yuyan.S7C1[1];
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
            case "2":
                switch (page.ToString())
                {
                    case "0":
                        mes = yuyan.S7C1[2];
                        break;
                    case "1":
                        mes = yuyan.S7C1[3];
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
            case "3":
                switch (page.ToString())
                {
                    case "0":
                        mes = yuyan.S7C1[4];
                        break;
                    case "1":
                        mes = yuyan.S7C1[5];
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
            case "4":
                switch (page.ToString())
                {
                    case "0":
                        mes = yuyan.S7C1[6];
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
            default:
                switch (page.ToString())
                {
                    case "0":
                        mes = "欢迎来到这里，这是我的炼金屋。" + '\0';
                        break;
                    case "1":
                        mes = "我在配置各种药品，有的时候能配出好东西。" + '\0';
                        break;
                    case "2":
                        mes = "目前出现过的最好的东西就是饮料了。" + '\0';
                        break;
                    case "3":
                        mes = "配制药品最大的要诀就是手不能抖。" + '\0';
                        break;
                    case "4":
                        mes = "今天我看看能不能配出点以前没见过的东西呢？。" + '\0';
                        break;
                    default:
                        duihua = false;
                        break;
                }
                break;
        }
        return mes;
    }
    /// <summary>
    /// Plays the walk clip on sprite walk_0 or walk_4 and the run clip on C1_RUN_0, once per
    /// showing; it re-arms only when some other sprite is shown, even if the same sprite lasts
    /// several frames.
    /// </summary>
    void sound()
    {
        if (Character_Sprite.sprite.name == "walk_0" || Character_Sprite.sprite.name == "walk_4")
        {
            if (shengkong)
            {
                mAudio.PlayOneShot(zoulu);
                shengkong=false;
            }
        }
        if (Character_Sprite.sprite.name == "C1_RUN_0" )
        {
            if (shengkong)
            {
                mAudio.PlayOneShot(paobu);
                shengkong=false;
            }
        }
        if (Character_Sprite.sprite.name != "walk_0" && Character_Sprite.sprite.name != "walk_4"&& Character_Sprite.sprite.name != "C1_RUN_0"
            )
        {
            shengkong = true;
        }
    }
    /// <summary>
    /// Touching an "item" trigger plays the pickup clip, destroys the item and unlocks the skill;
    /// Sence7 sees the destroyed item as null.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "item")
        {           
            mAudio.PlayOneShot(chidaoju);
            Destroy(other.gameObject);
            skill1B = true;
        }

    }
}
