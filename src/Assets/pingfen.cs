/*
 * Shows the result screen for the scene named in MUBU.pingjiaguankamingcheng. Start picks a sprite
 * from A and a line from yuyan.pingjia by scene and by the grade in MUBU.pingjia. TimeControl then
 * reveals the parts on the timer j, which runs from 2 down to -8. The image appears at 0, the text
 * and a grade sound at -2, a second sound and the Pass or NoPass image at -4, and the menu loads
 * at -8. The shengkong flags make each sound play once.
 */
using UnityEngine;
using UnityEngine.UI;

public class pingfen : MonoBehaviour
{
    public Image xianshi;
    public Sprite[] A;
    public Text B;
    public string pass;
    public Image Pass;
    public Image NoPass;
    public AudioSource mAudio;
    public AudioClip chenggong;
    public AudioClip shibai;
    public AudioClip chuo;
    /// <summary>
    /// The start value sets the delay before the image appears. Raising it to 3 shifts every later
    /// stage one second later.
    /// </summary>
    public float j = 2;
    public bool shengkong = true;
    public bool shengkong2 = true;
    // Use this for initialization
    void Start()
    {
        mAudio = GetComponent<AudioSource>();
        // Relies on MUBU's static scene name and grade already being set when this scene starts.
        // The cases below index A and yuyan.pingjia up to 15.
        pingjia(MUBU.pingjiaguankamingcheng, MUBU.pingjia);
        pass = MUBU.pingjia;
    }

    // Update is called once per frame
    void Update()
    {
        TimeControl();
    }
    void pingjia(string sence, string fenshu)//评价场景中的文件与评价系统同步
    {
        // Each listed scene owns two slots: the even index for grade "A" and the next odd index
        // for any other grade, so Sence5 with "B" shows A[9]. The third level is matched as
        // "Sence3_2". Any other scene leaves the sprite and text unchanged.
        switch (sence)
        {
            case "Sence1":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[0];
                        B.text = yuyan.pingjia[0];
                        break;
                    default:
                        xianshi.sprite = A[1];
                        B.text = yuyan.pingjia[1];
                        break;
                }
                break;
            case "Sence2":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[2];
                        B.text = yuyan.pingjia[2];
                        break;
                    default:
                        xianshi.sprite = A[3];
                        B.text = yuyan.pingjia[3];
                        break;
                }
                break;
            case "Sence3_2":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[4];
                        B.text = yuyan.pingjia[4];
                        break;
                    default:
                        xianshi.sprite = A[5];
                        B.text = yuyan.pingjia[5];
                        break;
                }
                break;
            case "Sence4":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[6];
                        B.text = yuyan.pingjia[6];
                        break;
                    default:
                        xianshi.sprite = A[7];
                        B.text = yuyan.pingjia[7];
                        break;
                }
                break;
            case "Sence5":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[8];
                        B.text = yuyan.pingjia[8];
                        break;
                    default:
                        xianshi.sprite = A[9];
                        B.text = yuyan.pingjia[9];
                        break;
                }
                break;
            case "Sence6":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[10];
                        B.text = yuyan.pingjia[10];
                        break;
                    default:
                        xianshi.sprite = A[11];
                        B.text = yuyan.pingjia[11];
                        break;
                }
                break;
            case "Sence7":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[12];
                        B.text = yuyan.pingjia[12];
                        break;
                    default:
                        xianshi.sprite = A[13];
                        B.text = yuyan.pingjia[13];
                        break;
                }
                break;
            case "Sence8":
                switch (fenshu)
                {
                    case "A":
                        xianshi.sprite = A[14];
                        B.text = yuyan.pingjia[14];
                        break;
                    default:
                        xianshi.sprite = A[15];
                        B.text = yuyan.pingjia[15];
                        break;
                }
                break;
            default:
                break;
        }
    }

    void TimeControl()//时机控制
    {
        // The first countdown takes j from 2 to 0, and then xianshi is activated.
        if (j > 0)
        {
            j -= Time.deltaTime;
        }
        if (j <= 0)
        {
            xianshi.gameObject.SetActive(true);
        }
        // Once xianshi is active this is the only decrement, so j falls from 0 to -8 in about 8
        // seconds. If xianshi starts active, both decrements run while j is above 0, which halves
        // the first delay.
        if (xianshi.gameObject.activeSelf && j > -8)
        {
            j -= Time.deltaTime;
        }
        if (j <= -2)
        {
            // Only grades "A" and "B" have a sound; any other grade plays neither, but its text
            // still appears.
            if (MUBU.pingjia == "A" && shengkong)
            {
                shengkong = false;
                mAudio.PlayOneShot(chenggong);
            }
            if (MUBU.pingjia == "B" && shengkong)
            {
                shengkong = false;
                mAudio.PlayOneShot(shibai);
            }
      
            B.gameObject.SetActive(true);
        }
        if (j <= -4)
        {
            if (shengkong2)
            {
                // chuo plays once, 4 seconds after xianshi appears, together with the pass mark.
                mAudio.PlayOneShot(chuo);
                shengkong2 = false;
            }
            // pass holds the grade copied in Start, so any grade other than "A" shows NoPass.
            if (pass == "A" && !Pass.gameObject.activeSelf)
            {
                Pass.gameObject.SetActive(true);
            }
            if (pass != "A" && !NoPass.gameObject.activeSelf)
            {
                NoPass.gameObject.SetActive(true);
            }
        }
        if (j <= -8)
        {
            // j stops falling at -8, so this branch stays true and LoadLevel is called each frame
            // from then on. With the default j of 2, this comes about 10 seconds after the scene
            // starts.
            Application.LoadLevel("menu");
        }
    }

}
