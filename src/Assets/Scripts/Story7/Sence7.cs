/*
 * Runs this scene's sequence: it fades out an intro image, then moves the player.question key
 * through "A", "1", "2", "3" and "4", switching the player between dialogue (duihua, duihuaB) and
 * play (kekong). Each Update polls flags shared with MUBU, UI, the camera script, the player and
 * Wolf, and changes them in a fixed order. HP icons are hidden as C1_S7.HP drops. The scene ends
 * with a grade from pingfen and mubu.Calljiesu when the player dies or the wolf is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Sence7 : MonoBehaviour
{
    public MUBU mubu;
    public UI ui;
    public Image A;
    public float b;
    public Character player;
    public camera Cam;
    public GameObject Item;
    public Wolf Wolf;

    public C1_S7 sci;
    public UO shuoming;
    public UO shuoming2;
    /// <summary>
    /// Latched true once the first shuoming has been shown; it decides whether shuoming2 appears
    /// after the item is picked up.
    /// </summary>
    public bool liandong;

    /// <summary>
    /// jishi is the 1 s wait after the fade before the first dialogue; jishi2 is the 3 s freeze at
    /// x 12 or more, with the wolf's howl in its last second.
    /// </summary>
    public float jishi=1;
    public float jishi2 = 3;
    public Canvas HP;
    public Animator[] hp_ani;

    /// <summary>
    /// Records that this script took control away for the menu, so only this script gives it back.
    /// </summary>
    public bool kongzhibianliang;
    public AudioSource mAudio;
    public AudioClip yinyue;

    void Start()
    {


        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
        Cam = Camera.main.GetComponent<camera>();
        Wolf = GameObject.Find("wolf").GetComponent<Wolf>();
        sci = GameObject.FindGameObjectWithTag("Player").GetComponent<C1_S7>();
        shuoming = GameObject.Find("shuoming").GetComponent<UO>();
        shuoming2 = GameObject.Find("shuoming2").GetComponent<UO>();
        // hp_ani needs at least three slots set in the Inspector; they are filled from the HP1 to
        // HP3 children.
        hp_ani[0] = HP.transform.FindChild("HP1").transform.GetComponent<Animator>();
        hp_ani[1] = HP.transform.FindChild("HP2").transform.GetComponent<Animator>();
        hp_ani[2] = HP.transform.FindChild("HP3").transform.GetComponent<Animator>();
        mAudio = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (shuoming.shuoming == true && liandong == false)
        {
            liandong = true;
		}	
        // Runs every frame while HP is 0 or below; pingfen gives grade B.
        if (sci.HP <= 0)
        {
            pingfen();
            mubu.Calljiesu("pingfen");

        }
        // Only the first icon still active plays "HP".
        if (hp_ani[0].gameObject.activeSelf == true)
        {
            hp_ani[0].Play("HP");

        }
        if (hp_ani[0].gameObject.activeSelf == false && hp_ani[1].gameObject.activeSelf == true)
        {
            hp_ani[1].Play("HP");
        }
        if (hp_ani[1].gameObject.activeSelf == false && hp_ani[2].gameObject.activeSelf == true)
        {
            hp_ani[2].Play("HP");
        }

        // Icons hide below 15, 10 and 5 HP; for example HP 9 hides the first two and keeps the
        // third.
        if (sci.HP < 15 && hp_ani[0].gameObject.activeSelf == true)
        {

            hp_ani[0].gameObject.SetActive(false);
        }
        if (sci.HP < 10 && hp_ani[1].gameObject.activeSelf == true)
        {

            hp_ani[1].gameObject.SetActive(false);
        }
        if (sci.HP < 5 && hp_ani[2].gameObject.activeSelf == true)
        {

            hp_ani[2].gameObject.SetActive(false);
        }

        // With the wolf gone, the key becomes "4": a ready dialogue opens and the HP canvas hides,
        // and once that dialogue is closed the grade is set and the scene ends.
        if (Wolf == null)
        {
            player.question = "4";
            if (player.duihuaB)
            {
                sci.C = false;
                player.duihua = true;
                player.duihuaB = false;
                ui.start = false;
                   HP.GetComponent<Canvas>().enabled = false;
            }
            if (!player.duihua && !player.duihuaB)
            {
                pingfen();
                mubu.Calljiesu("pingfen");
            }
        }

        // Gameplay UI starts only after mubu has started, with no fail flag, no dialogue and no
        // shuoming showing; the HP canvas stays hidden during stage "1".
        if (mubu.StartState == true && ui.start == false &&
            (Cam.fail == false) && player.duihua == false && !shuoming.shuoming)
        {
            ui.start = true;
            if (player.question != "1")
            {
                HP.GetComponent<Canvas>().enabled = true;
            }
        }
        if (Cam.fail == true)
        {
            ui.start = false;
            HP.GetComponent<Canvas>().enabled = false;
        }
        if (mubu.OverState)
        {
            ui.start = false;
            HP.GetComponent<Canvas>().enabled = false;
        }

        if (mubu.StartState == true)
        {
            // b grows by deltaTime/8 and is used as the Lerp t, so t reaches 1 after about 8 s;
            // the panel turns off once alpha is at most 1/255.
            A.color = Color.Lerp(A.color, new Color(1f, 1f, 1f, 0), b += Time.deltaTime / 8);
            if (A.color.a <= 1f / 255f)
            {
                A.transform.parent.gameObject.SetActive(false);
            }
        }


        if (A.transform.parent.gameObject.activeSelf == false)
        {
            if (jishi > 0)
            {
                jishi -= Time.deltaTime;
            }
            if (jishi <= 0)
            {
                if (player.duihuaB == true && player.question == "A")
                {
                    player.question = "1";
                    player.duihuaB = false;
                    player.duihua = true;
                }
            }
        }
        // When dialogue "1" closes, the player gets control.
        if (player.duihuaB == false && player.duihua == false && !shuoming.shuoming && player.question == "1")
        {
            player.duihuaB = true;
            Cam.fail = false;
            player.kekong = true;
        }

        // Reaching x 12 in stage "1" freezes the player for jishi2 seconds, and the howl plays
        // once 1 s or less is left.
        if (player.transform.position.x >= 12 && player.question == "1")
        {
            if (jishi2 > 0)
            {
                player.kekong = false;
                jishi2 -= Time.deltaTime;
                if (jishi2 <= 1)
                {
                    Wolf.GetComponent<Animator>().Play("Wolf_haojiao");
                }
            }
        }
        if (jishi2 <= 0 && player.question == "1" && (!Cam.fail))
        {
            player.question = "2";
            Cam.fail = true;
        }
        // Dialogue opens only once Cam.texieRead is set.
        if (player.duihuaB == true && player.question == "2" && Cam.texieRead == true)
        {
            player.duihuaB = false;
            player.duihua = true;
            player.mpageCount = true;
        }
        // After dialogue "2": music starts, the item spawns at (-4, -1, 0) and the wolf attacks;
        // Item now holds the spawned copy, so the null check below follows that copy.
        if (player.duihuaB == false && player.duihua == false && player.question == "2")
        {
            music();
            player.duihuaB = true;
            Cam.fail = false;
            player.kekong = true;
            Item = Instantiate(Item, new Vector3(-4, -1, 0), transform.rotation) as GameObject;
            Wolf.Killstart = true;
        }
        // Item picked up: stage "3", player frozen, wolf stopped, and shuoming2 shown if liandong
        // is set.
        if (Item == null && player.question == "2")
        {
            player.kekong = false;
            Cam.fail = true;
            player.question = "3";
            Wolf.Killstart = false;
            if (liandong == true)
            {
                sci.C = false;
                shuoming2.shuoming = true;
            }
        }
        if (player.question == "3" && Cam.texieRead == true && player.duihuaB)
        {
            player.duihuaB = false;
            player.duihua = true;
            player.mpageCount = true;
        }
        // After dialogue "3" and shuoming2 close, control returns and the wolf attacks again.
        if (player.duihuaB == false && player.duihua == false && player.question == "3" && !shuoming2.shuoming)
        {
            player.duihuaB = true;
            Cam.fail = false;
            player.kekong = true;
            Wolf.Killstart = true;
        }
		
        // An open menu freezes the player, and closing it gives control back only if this script
        // froze it.
        if (ui.menuzhankai==true&&player.kekong==true)
        {
            player.kekong = false;
            kongzhibianliang = true;
        }
        if (ui.menuzhankai == false && kongzhibianliang == true)
        {
            player.kekong = true;
            kongzhibianliang = false;
        }
    }
    /// <summary>
    /// Grade B if the player is dead, A if the wolf is gone (A wins when both hold); A also saves
    /// Sence7State 2 and Sence8State 1 unless "End" is "tong"; the current level name is recorded
    /// with it.
    /// </summary>
    public void pingfen()
    {
        if (sci.HP <= 0)
        {
            MUBU.pingjia = "B";
        }
        if (Wolf == null)
        {
            MUBU.pingjia = "A";

            PlayerPrefs.SetInt("Sence7State", 2);
            if (PlayerPrefs.GetString("End") != "tong")
            {
                PlayerPrefs.SetInt("Sence8State", 1);
            }
        }
        MUBU.pingjiaguankamingcheng = Application.loadedLevelName;
        Debug.Log(MUBU.pingjia);
    }
    void music()
    {
        mAudio.clip = yinyue;
        mAudio.Play();
    }
}
