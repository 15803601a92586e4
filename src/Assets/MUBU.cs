/*
 * Times each scene's curtain. Update counts kaimushijian down until StartState is set. Once
 * Calljiesu has run, it counts i down and then loads the chosen scene. The static pingjia fields
 * keep a finished level's result across scene loads.
 */
using UnityEngine;

//幕布：每个场景的开幕和闭幕
public class MUBU : MonoBehaviour
{
    public static string pingjia;//刚完成关卡的评价 A通过 B/C失败
    public static string pingjiaguankamingcheng;//该关卡的场景名

    public bool StartState;//幕布已打开，场景开始
    public bool OverState;//场景结束
    public bool IsOver;
    public float kaimushijian = 1f;//开幕时间
    public float i = 1f;//闭幕时间，Calljiesu后开始倒数
    private string xiayigechangjing;//闭幕后加载的场景

    void Update()
    {
        if (!StartState)
        {
            kaimushijian -= Time.deltaTime;
            if (kaimushijian <= 0)
            {
                StartState = true;
            }
        }
        if (OverState)
        {
            //i归零之后的下一帧才加载
            if (i <= 0)
            {
                // Loading is asked for on each frame from then on until the scene changes.
                Application.LoadLevel(xiayigechangjing);
            }
            else
            {
                i -= Time.deltaTime;
            }
        }
    }

    //结束场景，闭幕后加载sence；只有第一次调用有效
    public void Calljiesu(string sence)
    {
        if (OverState)
        {
            return;
        }
        OverState = true;
        IsOver = true;
        xiayigechangjing = sence;
    }
}
