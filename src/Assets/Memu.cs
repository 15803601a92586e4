/*
 * Drives the level-select menu from saved PlayerPrefs. Start marks each button whose scene state
 * is 2 with the Disabled triggers and shows it. Once MUBU's StartState is set, each Update shows
 * the buttons of scenes in state 1 after a per-button delay. The loadsecne methods store a scene
 * name in Loading.SenceName, then load the Load scene. When Sence8State is 2 but End is not
 * "tong", finished buttons are locked, nniu is hidden and jishi counts down to Calljiesu("End").
 */
using UnityEngine;
using UnityEngine.UI;

public class Memu : MonoBehaviour
{
    /// <summary>
    /// Needs at least eight entries: index n-1 belongs to Sence{n}State, and both xianshiState and
    /// xianshiButton index it directly.
    /// </summary>
    public Button[] mButton;//关卡数量应有的按钮数量
    public MUBU mubu;

    /// <summary>
    /// Each entry is compared with a fixed threshold of 1, so an inspector value of 0 gives about
    /// one second of delay and 0.5 about half a second; it needs at least eight entries.
    /// </summary>
    public float[] A;//控制按钮延迟出现时间
    public int I;//约等于关卡数量
	public SpriteRenderer guole;
	
	public Button nniu;
	public float jishi=5.0f ;
    /// <summary>
    /// xianshiState runs before mubu is looked up; it does not use mubu, but Update does, so an
    /// object named mubu with a MUBU component must exist.
    /// </summary>
    void Start()
    {
		
        xianshiState();
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();

    }
	// Update is called once per frame

	
    void Update()
    {
		
        // Holding L wipes every saved key, so every SenceNState then reads 0 and scene 1's button
        // qualifies again in xianshiButton.
        if (Input.GetKey(KeyCode.L)) {
            PlayerPrefs.DeleteAll();
        }//清零
        xianshiButton();
		// jishi falls by the frame time only while this holds; for example, 5.0 runs out after
		// about 300 frames at 60 fps.
		if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
			if(nniu.gameObject.activeSelf){
				nniu.gameObject.SetActive(false);
			}
		 jishi-=Time.deltaTime ;}
		// This check sits outside the countdown block, so once jishi is zero or less,
		// Calljiesu("End") is called on every following Update.
		if(jishi<=0){
				mubu.Calljiesu("End");}
    }

    void xianshiButton()
    {
        if (mubu.StartState)//判断是否开始 显示按钮 false 直接出现 true后就不会消失了 
        {
			// Scene 1 also accepts 0, which GetInt returns for a missing key, so its button
			// appears on a fresh save; the other scenes need exactly 1, and state 2 is left to
			// xianshiState.
			if(PlayerPrefs.GetInt("Sence1State")==1 || PlayerPrefs.GetInt("Sence1State")==0){
				// Growth stops at 1, so the activation test below stays true on later frames, and
				// the activeSelf guard keeps SetActive from repeating.
				if (A[0] < 1) {
					A[0] += Time.deltaTime;
				}
				if (!this.mButton[0].gameObject.activeSelf && A[0] >= 1) {
					this.mButton[0].gameObject.SetActive(true);
				}
        	}
			
			// Scenes 2 to 8 repeat this pattern with A[n-1] and mButton[n-1], keyed on
			// Sence{n}State == 1.
			if (PlayerPrefs.GetInt("Sence2State")==1) {
				if(A[1]<1){
					A[1]+=Time.deltaTime;
				}
				if (!this.mButton[1].gameObject.activeSelf&&  A[1]>=1) {
		            this.mButton[1].gameObject.SetActive(true);
        	}
				}

			
			if (PlayerPrefs.GetInt("Sence3State")==1) {
				if(A[2]<1){
					A[2]+=Time.deltaTime;
				}
				if (!this.mButton[2].gameObject.activeSelf && A[2]>=1) {
		            this.mButton[2].gameObject.SetActive(true);
        	}
				}

			
			if (PlayerPrefs.GetInt("Sence4State")==1) {
				if(A[3]<1){
					A[3]+=Time.deltaTime;
				}
				if (!this.mButton[3].gameObject.activeSelf && A[3]>=1) {
		            this.mButton[3].gameObject.SetActive(true);
        	}
				}

			if (PlayerPrefs.GetInt("Sence5State")==1) {
				if(A[4]<1){
					A[4]+=Time.deltaTime;
				}
				if (!this.mButton[4].gameObject.activeSelf && A[4]>=1) {
		            this.mButton[4].gameObject.SetActive(true);
        	}
				}

			
			if (PlayerPrefs.GetInt("Sence6State")==1) {
				if(A[5]<1){
					A[5]+=Time.deltaTime;
				}
				if (!this.mButton[5].gameObject.activeSelf && A[5]>=1) {
		            this.mButton[5].gameObject.SetActive(true);
        	}
				}

			
			if (PlayerPrefs.GetInt("Sence7State")==1) {
				if(A[6]<1){
					A[6]+=Time.deltaTime;
				}
				if (!this.mButton[6].gameObject.activeSelf && A[6]>=1) {
		            this.mButton[6].gameObject.SetActive(true);
        	}
				}

			
			if (PlayerPrefs.GetInt("Sence8State")==1) {
				if(A[7]<1){
					A[7]+=Time.deltaTime;
				}
				if (!this.mButton[7].gameObject.activeSelf && A[7]>=1) {
		            this.mButton[7].gameObject.SetActive(true);
        	}
			}
        }
    }



    /// <summary>
    /// Start calls it once. For each scene in state 2 it points the button's normal, highlighted
    /// and pressed triggers at Disabled and activates the button. The normalTrigger != Disabled
    /// test makes a repeat call skip buttons that are already switched.
    /// </summary>
    public void xianshiState()//按钮图片判断函数
    {
        if (PlayerPrefs.GetInt("Sence1State") == 2&& mButton[0].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")//已经完成该场景的给订不同的图片
        {
            mButton[0].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[0].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[0].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[0].gameObject.activeSelf){
				mButton[0].gameObject.SetActive(true);	}
			// Finished buttons become non-interactable under the same condition that starts the
			// countdown in Update.
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[0].interactable=false;
				

		}

        }
        if (PlayerPrefs.GetInt("Sence2State") == 2&& mButton[1].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[1].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[1].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[1].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[1].gameObject.activeSelf){
				mButton[1].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[1].interactable=false;
			}
		}
        if (PlayerPrefs.GetInt("Sence3State") == 2&& mButton[2].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[2].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[2].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[2].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[2].gameObject.activeSelf){
				mButton[2].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[2].interactable=false;
			}
		}
        if (PlayerPrefs.GetInt("Sence4State") == 2&& mButton[3].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[3].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[3].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[3].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[3].gameObject.activeSelf){
				mButton[3].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[3].interactable=false;
			}
		}
        if (PlayerPrefs.GetInt("Sence5State") == 2&& mButton[4].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[4].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[4].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[4].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[4].gameObject.activeSelf){
				mButton[4].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[4].interactable=false;
			}
		}
        if (PlayerPrefs.GetInt("Sence6State") == 2&& mButton[5].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[5].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[5].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[5].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[5].gameObject.activeSelf){
				mButton[5].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[5].interactable=false;
			}
		}
        if (PlayerPrefs.GetInt("Sence7State") == 2&& mButton[6].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[6].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[6].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[6].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[6].gameObject.activeSelf){
				mButton[6].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[6].interactable=false;
			}
		}
        // Here the inner Sence8State test is already true, so only the End value decides the lock.
        if (PlayerPrefs.GetInt("Sence8State") == 2&& mButton[7].GetComponent<Button>().animationTriggers.normalTrigger!="Disabled")
        {
            mButton[7].GetComponent<Button>().animationTriggers.normalTrigger = "Disabled";
            mButton[7].GetComponent<Button>().animationTriggers.highlightedTrigger = "Disabled";
            mButton[7].GetComponent<Button>().animationTriggers.pressedTrigger = "Disabled";
			if(!mButton[7].gameObject.activeSelf){
				mButton[7].gameObject.SetActive(true);	}
			if(PlayerPrefs.GetString("End")!="tong"   && PlayerPrefs.GetInt("Sence8State")==2){//判断最后一关是否完成  设置time控制时间
				mButton[7].interactable=false;
			}
		}
        

    }       //加载各个场景

    /// <summary>
    /// Each loadsecne method only picks the name for Loading.SenceName, then loads the scene called
    /// Load.
    /// </summary>
    public void loadsecne1()
    {
	    Loading.SenceName="Sence1";
	    Application.LoadLevel("Load");
    }
    public void loadsecne2()
    {
        //判断是不是第一次玩第二场景  如果是就加载转移场景  否者直接加载第二场景
        if (PlayerPrefs.GetInt("Sence-2_shouci") == 0)
        {
			// A missing Sence-2_shouci key reads as 0, so a fresh save gets Sence1-2; the two
			// tests are complementary, so exactly one name is set.
			Loading.SenceName="Sence1-2";
        }
        if (PlayerPrefs.GetInt("Sence-2_shouci") != 0)
        {
			Loading.SenceName="Sence2";

        }
		Application.LoadLevel("Load");
    }
    public void loadsecne3()
    {
        //判断是不是第一次玩第3场景  如果是就加载转移场景  否者直接加载第3场景
        if (PlayerPrefs.GetInt("Sence-3_shouci") == 0)
        {
			// Same first-visit rule as scene 2; only the bridge scene names differ per level.
			Loading.SenceName="Sence2-3";
        }
        if (PlayerPrefs.GetInt("Sence-3_shouci") != 0)
        {
			Loading.SenceName="Sence3";

        }
		Application.LoadLevel("Load");
    }
    public void loadsecne4()
    {
        //判断是不是第一次玩第4场景  如果是就加载转移场景  否者直接加载第4场景
        if (PlayerPrefs.GetInt("Sence-4_shouci") == 0)
        {
			Loading.SenceName="Sence3to4";
        }
        if (PlayerPrefs.GetInt("Sence-4_shouci") != 0)
        {
			Loading.SenceName="Sence4";

        }
		Application.LoadLevel("Load");
    }
    /// <summary>
    /// Scene 5, like scenes 1 and 8, has no first-visit check.
    /// </summary>
    public void loadsecne5()
    {
	    Loading.SenceName="Sence5";
	    Application.LoadLevel("Load");
    }
    public void loadsecne6()
    {
        //判断是不是第一次玩第6场景  如果是就加载转移场景  否者直接加载第6场景
        if (PlayerPrefs.GetInt("Sence-6_shouci") == 0)
        {
			Loading.SenceName="Sence6_1";
        }
        if (PlayerPrefs.GetInt("Sence-6_shouci") != 0)
        {
			Loading.SenceName="Sence6";

        }
		Application.LoadLevel("Load");
    }
    public void loadsecne7()
    {
        //判断是不是第一次玩第7场景  如果是就加载转移场景  否者直接加载第7场景
        if (PlayerPrefs.GetInt("Sence-7_shouci") == 0)
        {
			Loading.SenceName="Sence7_1";
        }
        if (PlayerPrefs.GetInt("Sence-7_shouci") != 0)
        {
			Loading.SenceName="Sence7";
        }
		Application.LoadLevel("Load");
    }
    public void loadsecne8()
    { 
	    Loading.SenceName="Sence8";
	    Application.LoadLevel("Load");

    }//最后一个场景没有判断  直接加载
}
