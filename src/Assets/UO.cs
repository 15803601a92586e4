/*
 * Shows the three-page instruction canvas A when a scene's saved key is still 0. Start fills Text1
 * to Text3 from yuyan.shuoming by scene name, and it raises shuoming if the PlayerPrefs key
 * SaveSenceName reads 0. Update opens the canvas only while the Player-tagged Character is outside
 * dialogue. Each left click outside dialogue advances shuomingPage, and Update reveals that page's
 * image and text. After the third page it hides the canvas and writes 2 to the key.
 */
using UnityEngine;
using UnityEngine.UI;

//非通用
public class UO : MonoBehaviour {

    public Canvas A;
    private Character player;
    public bool shuoming=false;
    public int shuomingPage= 0;//(不是对话页数)打开时从第一页开始
    //shuomingPage 0.1.2   对应 页码1.2.3   共3页
    private string guanka;
    public string SaveSenceName;//当前场景存档名，名称在PlayerPrefs里面

    private Image[] tupian;
    private Text[] wenzi;
    // Use this for initialization
    void Start()
    {
        tupian = new Image[10];
        wenzi = new Text[3];
        huoquwenzi();
        // The scene needs an object tagged Player that carries a Character component, because
        // Update reads its duihua and duihuaB flags every frame.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
        // PlayerPrefs.GetInt returns 0 for a key that was never written, so a scene played for the
        // first time shows its instructions.
        if (SaveSenceName != string.Empty && PlayerPrefs.GetInt(SaveSenceName) == 0)
        {
            shuoming = true;
        }
    }
    void Update()
    {
        Debug.Log(Screen.width + "   "+ Screen.height);
     
        // The canvas opens only when neither dialogue flag is set, so the instructions wait until
        // a conversation ends.
        if (!player.duihua && shuoming && !player.duihuaB && A.enabled==false)
        {
            Debug.Log("32321321312");
            A.enabled = true;
        }
        if (A.enabled==true)
        {
                 // The click is read in the same frame as the page switch below, so the new page
                 // is drawn at once.
                 if (!player.duihua&& Input.GetMouseButtonDown(0) )//且点击了左键
                 {
                    shuomingPage++;
                 }
        }
    
        if (A.enabled==true)
        {
            // There is only a default branch, so every guanka value takes the same three-page
            // path.
            switch (guanka)
            {
                  default://关卡1.2.3.4.5.6.7.  .8
                    switch (shuomingPage.ToString())//说明页数 0.1.2
                    {
                        // Pages build on each other. Earlier images stay enabled and only the
                        // previous text is hidden, so page index 2 shows Image1, Image2 and Image3
                        // with Text3.
                        case "0":
                            A.transform.FindChild("Image1").GetComponent<Image>().enabled = true;
                            A.transform.FindChild("Text1").GetComponent<Text>().enabled = true;
                            break;
                        case "1":
                            A.transform.FindChild("Image2").GetComponent<Image>().enabled = true;
                            A.transform.FindChild("Text1").GetComponent<Text>().enabled = false;
                            A.transform.FindChild("Text2").GetComponent<Text>().enabled = true;
                            break;
                        case "2":
                            A.transform.FindChild("Image3").GetComponent<Image>().enabled = true;
                            A.transform.FindChild("Text2").GetComponent<Text>().enabled = false;
                            A.transform.FindChild("Text3").GetComponent<Text>().enabled = true;
                            break;
                        default:
                            // Reaching shuomingPage 3 closes the canvas. Storing 2 makes the key
                            // nonzero, so Start leaves shuoming false on later loads of this
                            // scene.
                            shuoming = false;
                            shuomingPage = -1;
                            A.enabled= false;
                            PlayerPrefs.SetInt(SaveSenceName, 2);
                            break;
                    }
                    break;
            }
        }
    }
    private void huoquwenzi()
    {
        // Sence1 to Sence6 read entries 3(n-1) to 3(n-1)+2; Sence4, for example, reads 9 to 11.
        // Sence7 reads 18-20 or 21-23, and Sence8 reads 24-26. Any other scene keeps the texts
        // already on the canvas.
        switch (Application.loadedLevelName)
        {
            case "Sence1":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[0];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[1];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[2];
                break;
            case "Sence2":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[3];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[4];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[5];
                break;
            case "Sence3":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[6];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[7];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[8];
                break;
            case "Sence4":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[9];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[10];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[11];
                break;
            case "Sence5":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[12];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[13];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[14];
                break;
            case "Sence6":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[15];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[16];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[17];
                break;
            case "Sence7":
                // In Sence7 this object's name picks the text set. A name other than these two
                // leaves the texts unchanged.
                if (this.transform.name == "shuoming")
                {
                    A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[18];
                    A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[19];
                    A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[20];
                }
                else if (this.transform.name == "shuoming2")
                {
                    A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[21];
                    A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[22];
                    A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[23];
                }
                break;
            case "Sence8":
                A.transform.FindChild("Text1").GetComponent<Text>().text = yuyan.shuoming[24];
                A.transform.FindChild("Text2").GetComponent<Text>().text = yuyan.shuoming[25];
                A.transform.FindChild("Text3").GetComponent<Text>().text = yuyan.shuoming[26];
                break;
        }
    }
}
