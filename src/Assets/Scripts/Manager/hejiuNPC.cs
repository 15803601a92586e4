/*
 * Runs one tavern customer. It walks left to the first unused yizi chair, sits, then waits and
 * signals for a drink. It drinks any Cup touching it that rests in Cup_jingzhi, and its jiuliang
 * drops by one per cup. After the last cup it plays Char_hedao, adds 1 to Sence2.Overjishu on the
 * main camera, and then plays a sound and Char_dage every 5 to 9 seconds. Sitted tells Sence2 when
 * to start counting toward the next spawn.
 */
using UnityEngine;

public class hejiuNPC : MonoBehaviour
{
    // 刚体组件
    private Rigidbody2D Char_Rigi;
    // 椅子有关
    public GameObject[] yizi;
    public GameObject Targetyizi;
    public bool MoveB;
    // 动画控制器
    private Animator Char_Ani;
    private SpriteRenderer Char_Spr;
    // 啜酒是否亮了
    public bool dengjiuState;
    // 坐下后触发
    public float jishi = 2f;
    public bool Sitted;
    public bool OnlyOnce = true;
    // 打戈倒计时
    public float dagejishi;
    // 酒量,喝完后醉倒
    public int jiuliang = 10;
    // 音效
    public AudioClip hejiusheng;
    public AudioClip dagesheng;
    public AudioClip zoulu;
    public AudioSource mAudio;
    public bool shengkong = true;
    // 坐下后该单位的层数，用于两个单位交叉重叠
    public int suozaicengshu;

    void Start()
    {
        Char_Rigi = GetComponent<Rigidbody2D>();
        yizi = GameObject.FindGameObjectsWithTag("yizi");
        // Takes the first yizi whose isUsed is false. A chair is only marked used once a customer
        // reaches it in move.
        xunzhaokongweizhi();
        Char_Ani = GetComponent<Animator>();
        Char_Spr = GetComponent<SpriteRenderer>();
        dagejishi = Random.Range(5, 10);
        mAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        move();
        if (!Char_Ani.GetCurrentAnimatorStateInfo(0).IsName("Char_hedao"))
        {
            zuoxiajiaojiu();
        }
        // With no drinks left, the switch to Char_hedao happens once the drinking animation is 90%
        // done. That switch also stops the check from counting the same customer again.
        if (jiuliang <= 0)
        {
            if (Char_Ani.GetCurrentAnimatorStateInfo(0).IsName("Char_hejiu"))
            {
                if (Char_Ani.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                {
                    Char_Ani.Play("Char_hedao");
                    Camera.main.GetComponent<Sence2>().Overjishu += 1;
                }
            }
        }
        dage();

        sound();
    }

    void move()
    {
        // 走路有关
        if (MoveB)
        {
            // Walks left at 0.5 until its x reaches the chosen chair. It then marks the chair
            // used, sits and sets Sitted. Without a chosen chair it keeps walking.
            Char_Rigi.velocity = new Vector3(-0.5f, Char_Rigi.velocity.y); ;
            if (Targetyizi != null)
            {
                if (transform.position.x <= Targetyizi.transform.position.x)
                {
                    MoveB = false;
                    Targetyizi.GetComponent<yizi>().isUsed = true;
                    Char_Ani.Play("Char_sit");
                    Sitted = true;
                }
            }
        }
    }

    void sound()
    {
        // Plays one footstep on each entry into walk_0 or walk_4. Any other frame re-arms
        // shengkong.
        if (Char_Spr.sprite.name == "walk_0" || Char_Spr.sprite.name == "walk_4")
        {
            if (shengkong)
            {
                mAudio.PlayOneShot(zoulu);
                shengkong = false;
            }
        }
        if (Char_Spr.sprite.name != "walk_0" && Char_Spr.sprite.name != "walk_4")
        {
            shengkong = true;
        }
    }

    void zuoxiajiaojiu()
    {
        // The wait and the signal run only while the animator is in Char_sit. dengjiuState keeps
        // the signal from replaying.
        if (Char_Ani.GetCurrentAnimatorStateInfo(0).IsName("Char_sit"))
        {
            // 该精灵在图层中的层级（用于两角色交叉重叠时的遮挡顺序）
            Char_Spr.sortingOrder = suozaicengshu;
            if (jishi >= 0)
            {
                jishi -= Time.deltaTime;
            }
            if (jishi <= 0 && !dengjiuState)
            {
                Char_Ani.Play("Char_jiaojiu");
                dengjiuState = true;
            }
        }
    }

    public void CallMove()
    {
        MoveB = true;
    }

    void xunzhaokongweizhi()
    {
        foreach (var item in yizi)
        {
            if (!item.GetComponent<yizi>().isUsed)
            {
                Targetyizi = item;
                break;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // 杯子静止时喝酒
        if (other.tag == "Cup")
        {
            // A cup is drunk only once its animator rests in Cup_jingzhi.
            if (other.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Cup_jingzhi"))
            {
                hejiu(other.gameObject);
            }
        }
    }

    void hejiu(GameObject Cup)
    {
        // Drinks only while signalling. It destroys the cup, clears the signal and sets a new
        // wait.
        if (dengjiuState)
        {
            mAudio.PlayOneShot(hejiusheng);
            Char_Ani.Play("Char_hejiu");
            Destroy(Cup);
            dengjiuState = false;
            jishi = 2f + Random.Range(3, 8);
            jiuliang -= 1;
        }
    }

    void dage()
    {
        // The countdown runs only in Char_hedao, and each time it fires it restarts at 5 to 9
        // seconds.
        if (Char_Ani.GetCurrentAnimatorStateInfo(0).IsName("Char_hedao"))
        {
            dagejishi -= Time.deltaTime;
            if (dagejishi <= 0)
            {
                mAudio.PlayOneShot(dagesheng);
                Char_Ani.Play("Char_dage");
                dagejishi = Random.Range(5, 10);
            }
        }
    }
}
