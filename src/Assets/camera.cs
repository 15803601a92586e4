/*
 * Makes the camera follow the player. While fail is false, followway computes a target l offset
 * from the player by its facing, clamps it between limits derived from the zuobianjie and
 * youbianjie objects, and eases toward it. When fail is set outside Sence1 and Sence1-2, texie
 * instead moves the camera toward the player at z -1 and raises texieRead when it gets within 1.1
 * in depth.
 */
using UnityEngine;
using UnityEngine.UI;

public class camera : MonoBehaviour {

    public GameObject player;
    /// <summary>
    /// D is the camera's z, and it also scales the follow offsets: D/-5 is 2 at the default of -10.
    /// </summary>
    public float D = -10;

    private float TimeCount = 0.1f;
    private float J = 1;
    private Vector3 l;
    public float speed = 1f;
    bool left = false;
    bool right = false;
    public GameObject zuobianjie;
    public GameObject youbianjie;

    public float xiuezheng;//摄像机X偏移

    public bool fail = false;
    public bool texieRead = false;//倾泻步骤已完成
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeCount > 0)
        {
            TimeCount -= Time.deltaTime;
        }
        if (!fail)
        {
            if (texieRead)
            {
                // texieRead is cleared whenever following resumes.
                texieRead = false;
            }
            followway();
        }
        // In Sence1 and Sence1-2 a failure runs neither branch, so the camera stays where it is.
        if (fail&& Application.loadedLevelName!= "Sence1-2" && Application.loadedLevelName != "Sence1")
        {
            texie();
        }
           
        
    }
    void texie()//失败后的镜头摄禄机制
    {
        if (Mathf.Abs(transform.position.z - player.transform.position.z) > 1.1f)
        {
            // Eases toward the player's x, at a fixed y of -0.93 and z of -1, by 1.5 times
            // deltaTime per frame while more than 1.1 away in z.
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, -0.93f , -1f), Time.deltaTime*1.5f);
        }
        if (Mathf.Abs(transform.position.z - player.transform.position.z) < 1.1f)
        {
            texieRead = true;
        }
    }
    void followway()
    {
        // Looks up the Player-tagged object again if the held object no longer carries that tag.
        if (player.transform.tag != "Player")
        {
            player = GameObject.FindWithTag("Player");
        }
        // Take D -10 and xiuezheng 0 with a player at (3, 1) and localScale.x 1. Then l = (3 - 4,
        // 1 + 4, -10) = (-1, 5, -10). A localScale.x of -1 moves l.x to 7.
        l = new Vector3(player.transform.position.x + ((-player.transform.localScale.x * (2 * (D / -5) + xiuezheng))), player.transform.position.y + 2 * (D / -5), D);
        if (zuobianjie != null)
        {

            // Clamps l.x to a minimum built from zuobianjie's x and the camera's x minus the world
            // x of the screen's right edge at the camera's z. y is recomputed as in the unclamped
            // target.
            if (l.x < (zuobianjie.transform.position.x + transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, transform.position.z)).x))
            {
                l = new Vector3(zuobianjie.transform.position.x + transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, transform.position.z)).x, player.transform.position.y + 2 * (D / -5), D);
            }
        }
        if (youbianjie != null)
        {
            // Mirrors the left clamp, using the screen's left edge to cap l.x by a maximum built
            // from youbianjie.
            if (l.x > youbianjie.transform.position.x - (Camera.main.ScreenToWorldPoint(new Vector3(0, 0, transform.position.z)).x - transform.position.x))
            {
                l = new Vector3(youbianjie.transform.position.x - (Camera.main.ScreenToWorldPoint(new Vector3(0, 0, transform.position.z)).x - transform.position.x), player.transform.position.y + 2 * (D / -5), D);
            }
        }
        // Acts as a dead zone. The camera moves only when x is off by more than 0.5 - xiuezheng or
        // y by more than 0.1, and then it covers speed * deltaTime of the gap each frame.
        if (Mathf.Abs(transform.position.x - l.x) > 0.5f -xiuezheng || Mathf.Abs(transform.position.y - l.y) > 0.1f)
        {
            transform.position = Vector3.Lerp(transform.position, l, Time.deltaTime * speed);
        }
    }
}
