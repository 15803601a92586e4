/*
 * Base for characters that speak in a speech bubble. While duihua is true, Dialogue asks talk for
 * page mPage of topic question and shows it near the head, and qingchuduihua moves mPage on. When
 * talk is asked for a page past the last, it clears duihua, and qingchuduihua then destroys the
 * bubble.
 */
using UnityEngine;
using UnityEngine.UI;

//所有会说话的角色的基类（Witch, WitchS, C1, C11, CrowGirl ...）
public class Character : MonoBehaviour
{
    public bool duihua;//正在对话
    public bool duihuaB = true;//开场对话还没有开始，场景准备好后由关卡脚本转成duihua
    public string question = "A";//对话的话题，A为开场白
    public int mPage;//当前页数

    public GameObject duihuakuang;//对话框预设（Image下有Text）
    public GameObject mDuihuakuang;//场景中的对话框

    public AudioSource mAudio;
    public SpriteRenderer Character_Sprite;
    public Animator Character_Ani;

    public bool kekong;//玩家可以控制
    public bool mpageCount;//新话题开始，页数从0开始
    public float duihuaxianshishijian;//每页自动翻页的时间，0为只能点击翻页
    public float mduihuajishu;//本页的计时

    public void LoadComponents()
    {
        mAudio = GetComponent<AudioSource>();
        Character_Sprite = GetComponent<SpriteRenderer>();
        Character_Ani = GetComponent<Animator>();
    }

    //每页的内容，子类重写；默认为魔女的开场白
    public virtual string talk(string zhuangtai = "1", int page = 0)
    {
        string str = string.Empty;
        // Pages 0 to 2 give text, while page 3 gives an empty string and ends the conversation.
        if (page <= 2)
        {
            str = yuyan.witch[page];
        }
        else
        {
            duihua = false;
        }
        return str;
    }

    //开始某个话题的对话
    public void CallDuihua(string zhuangtai)
    {
        question = zhuangtai;
        mPage = 0;
        duihua = true;
    }

    //在OnGUI中调用，x为真对话框在角色右边，否则在左边
    public void Dialogue(bool x = true)
    {
        if (mpageCount)
        {
            mPage = 0;
            mpageCount = false;
        }
        // This call comes before the duihua check because asking for the page after the last is
        // what clears duihua. The bubble then keeps its old text until it is destroyed.
        string neirong = talk(question, mPage);
        if (!duihua)
        {
            return;
        }
        // The bubble is cloned once per conversation. A destroyed bubble compares equal to null,
        // so a later conversation clones a new one.
        if (mDuihuakuang == null)
        {
            mDuihuakuang = Instantiate(duihuakuang, transform.position, transform.rotation) as GameObject;
        }
        Image qipao = mDuihuakuang.transform.FindChild("Image").GetComponent<Image>();
        qipao.transform.FindChild("Text").GetComponent<Text>().text = neirong;
        //角色头部在屏幕上的位置
        Vector3 tou = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, Character_Sprite.bounds.size.y / 2, 0));
        float pianyi = qipao.rectTransform.sizeDelta.x / 2;
        // A head at screen (400, 300) and a bubble 200 by 80 give (500, 340), or (300, 340) when x
        // is false.
        qipao.rectTransform.position = new Vector3(x ? tou.x + pianyi : tou.x - pianyi, tou.y + qipao.rectTransform.sizeDelta.y / 2, 0);
    }

    //在Update中调用：点击或计时翻页，对话结束后删除对话框
    public void qingchuduihua()
    {
        if (duihua)
        {
            if (duihuaxianshishijian > 0)
            {
                mduihuajishu -= Time.deltaTime;
            }
            if (Input.GetMouseButtonDown(0) || (duihuaxianshishijian > 0 && mduihuajishu <= 0))
            {
                // Each turn, by click or by timeout, restarts the timer. At 3 s per page and 1/60
                // s frames, a page turns every 180 frames.
                mPage++;
                mduihuajishu = duihuaxianshishijian;
            }
        }
        if (!duihua && mDuihuakuang != null)
        {
            Destroy(mDuihuakuang);
        }
    }
}
