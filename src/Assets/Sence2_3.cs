/*
 * Runs a scripted scene. It copies the mubu start and over states into the UI's start flag. It
 * slides C1 right while its walk frames show, and moves this object right until it reaches
 * gongyu's x. It then eases this object toward y 0.33, z -3.2, and after jishi seconds it sets the
 * next scene to Sence3 and calls mubu.Calljiesu("Load").
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Sence2_3 : MonoBehaviour {

    public GameObject C1;//第一个角色是米佬
    public MUBU mubu;
    public UI ui;
    private Animator C1_Ani;
    private SpriteRenderer C1_Spr;
    public GameObject gongyu;
    public float jishi=4;
	// Use this for initialization
	void Start () {
        C1_Ani = C1.GetComponent<Animator>();
        C1_Spr = C1.GetComponent<SpriteRenderer>();
        C1_Ani.Play("C1_hezuiMove");
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
    }
	
	// Update is called once per frame
	void Update () {
        // ui.start is set only while still false. The OverState check below runs second, so it
        // wins when both mubu flags are set in the same frame.
        if (mubu.StartState && !ui.start)
        {
            ui.start = true;
        }
        if (mubu.OverState)
        {
            ui.start = false;
        }
        if (C1_Spr.sprite.name == "heizuimove2gai_1"|| C1_Spr.sprite.name == "heizuimove2gai_2"|| C1_Spr.sprite.name == "heizuimove2gai_3")
        {
            // C1 moves at 0.2 world units per second, and only while one of the three
            // heizuimove2gai frames is showing, so the motion keeps step with the animation.
            C1.transform.position = new Vector3(C1.transform.position.x + (Time.deltaTime) /5, C1.transform.position.y, C1.transform.position.z);
        }         
        if (transform.position.x < gongyu.transform.position.x)
        {
            // Moves this object at about 0.333 units per second until its x reaches gongyu's x.
            transform.position = new Vector3(transform.position.x + (Time.deltaTime) / 3, transform.position.y, transform.position.z);
        }
        if (transform.position.x >= gongyu.transform.position.x)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 0.33f, -3.2f),Time.deltaTime);
        }
        if (transform.position.x >= gongyu.transform.position.x)
        {
            // jishi counts down only after arrival, so with the default 4 the transition starts
            // about 4 seconds later. jishi is not reset, so the two calls below run again on every
            // later frame.
            jishi -= Time.deltaTime;
            if (jishi <= 0)
            {
                Loading.SenceName = "Sence3";
                mubu.Calljiesu("Load");
            }
        }
        
	}
}
