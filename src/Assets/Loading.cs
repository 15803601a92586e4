/*
 * Only the first start, while yuyan.neizhiyuyan is still null, fills it from the system language
 * and runs the two yuyan setups. Every start then loads SenceName.
 */
using UnityEngine;

//Load场景的脚本，所有场景切换都经过这里
public class Loading : MonoBehaviour
{
    public static string SenceName = "menu";//下一个要加载的场景

    void Start()
    {
        //第一次启动：按系统语言获取文字，请求插页广告
        if (yuyan.neizhiyuyan == null)
        {
            yuyan.neizhiyuyan = Application.systemLanguage.ToString();
            yuyan.huoquyuyan();
            yuyan.chayeguanggao();
        }
        Application.LoadLevel(SenceName);
    }
}
