/*
 * Runs a throwing sequence. After a dialogue delay it spawns the C1 object once and follows that
 * instance leftwards; the player charges with the left mouse button and releases to throw an
 * apple, and the audio pauses while the instance plays C1_daodi. Each frame Update first syncs
 * ui.start with mubu's flags, then runs the follow, throw and end checks. AppleCount is static, so
 * the subclasses for later rounds add to the same tally.
 */
using UnityEngine;
//挂载在野猪和猴子身上
public class Sence3 : MonoBehaviour
{
    public GameObject C11;
    public MUBU mubu;
    public UI ui;
    private Animator C11_Ani;
    public Character Player_Script;
    public UO shuoming;

    //动物
    public GameObject C1;
    public GameObject mC1;
    public GameObject apple;
    /// <summary>
    /// Charge that grows by 10 per second while the button is held; every release resets it to
    /// zero.
    /// </summary>
    public float power;
    private GameObject mApple;
    /// <summary>
    /// Only this class's Start zeroes it. The Start methods of Sence3_1 and Sence3_2 do not reset
    /// it, so their throws keep adding to the count until Sence3_2 grades it.
    /// </summary>
    public static int AppleCount;
    public GameObject Throw;
    public GameObject mThrow;
    //森林音效
    public AudioSource mAudio;
    public AudioClip yinyue;
    public AudioClip diedao;

    public float jishi = 1;
    // Use this for initialization
    void Start()
    {
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        C11_Ani = C11.GetComponent<Animator>();
        Player_Script = C11.GetComponent<Character>();
        shuoming = GameObject.Find("shuoming").GetComponent<UO>();
        AppleCount = 0;
        mAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        panduanshengyin();
        if (mubu.StartState == true && ui.start == false && Player_Script.duihuaB == false && Player_Script.duihua == false && shuoming.shuoming == false)
        {
            ui.start = true;
        }
        if (mubu.OverState == true)
        {
            ui.start = false;
        }
        if (mubu.StartState)
        {
            jishi -= Time.deltaTime;
        }
        if (jishi <= 0 && Player_Script.duihuaB == true)
        {
            Player_Script.duihuaB = false;
            Player_Script.duihua = true;
        }
        if (Player_Script.duihuaB == false && Player_Script.duihua == false && shuoming.shuoming == false && mC1 == null)
        {
            // The null test makes this a one-time spawn, and the music starts along with it.
            mC1 = Instantiate(C1, new Vector3(6.15f, 2.46f, 0), transform.rotation) as GameObject;
            music();
        }


        if (mC1 != null)
        {
            if (mC1.transform.position.x <= this.transform.position.x)
            {
                // Follows only while this object is at or right of 1.81. Starting from x 3, it
                // tracks the instance down to about 1.81 and then stays there.
                if(this.transform.position.x>=1.81f)
                {
                    transform.position = new Vector3(mC1.transform.position.x, transform.position.y, transform.position.z);
                }
                
            }

        }



        if (mC1 != null)
        {
            if (mC1.transform.position.x <= 3.6f)
            {
                if (Input.mousePosition.x < ui.wuxiaoquyu1.x)
                {
                    if (Input.mousePosition.y < ui.wuxiaoquyu1.y)
                    {
                        // The release test comes before the hold test, and GetMouseButton is false
                        // on the release frame, so a release never respawns the indicator. An
                        // apple is thrown only if the indicator's animator has reached Throw2.
                        // Either way, the charge resets and the indicator is destroyed.
                        if (Input.GetMouseButtonUp(0) && mubu.OverState == false)
                        {
                            if (mThrow != null)
                            {
                                if (mThrow.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Throw2"))
                                {
                                    mApple = Instantiate(apple, new Vector3(transform.position.x + 1, transform.position.y, 0), transform.rotation) as GameObject;
                                    mApple.GetComponent<Rigidbody2D>().AddForce(new Vector2(-power, 0));
                                    AppleCount++;
                                }
                            }

                            power = 0;
                            Destroy(mThrow);

                        }
                        if (Input.GetMouseButton(0))
                        {
                            power += Time.deltaTime * 10;
                            if (mThrow == null)
                            {
                                mThrow = Instantiate(Throw, new Vector3(transform.position.x + 1, transform.position.y, 0), transform.rotation) as GameObject;
                            }
                            mThrow.transform.position = new Vector3(transform.position.x + 1, transform.position.y, 0);
                            // The C1 object's x scale divided by its magnitude is ±1, so the
                            // indicator takes that facing without being stretched.
                            mThrow.transform.localScale = new Vector3(C1.transform.localScale.x / Mathf.Abs(C1.transform.localScale.x), 1, 1);
                        }
                    }

                }


            }
        }

        if (mThrow != null && mubu.OverState)
        {
            Destroy(mThrow);
        }




        if (mC1 != null)
        {
            if (mC1.GetComponent<C1>().xiangshangB == true)
            {
                // Calljiesu receives "Sence3_1" on every frame while xiangshangB stays true, not
                // just once.
                mubu.Calljiesu("Sence3_1");
            }
        }
    }

    public void music()
    {
        mAudio.clip = yinyue;
        mAudio.Play();
    }
    public void panduanshengyin()//判断声音
    {
        // Pauses only while home is false and the instance plays C1_daodi. The second block
        // resumes play whenever the instance is in any other state, whether or not home is set.
        if (mC1 != null && mC1.GetComponent<C1>().home == false)
        {
            if (mC1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
            {
                if (mAudio.isPlaying)
                {
                    mAudio.Pause();
                }
            }
        }
        if (mC1 != null && !mAudio.isPlaying)
        {
            if (!mC1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("C1_daodi"))
            {
                mAudio.Play();
            }
        }

    }
}
