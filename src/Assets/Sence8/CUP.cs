/*
 * Moves a spawned cup toward a target after CallMove, using Lerp each frame. When TimeCount runs
 * out it plays "Cup_jingzhi", and it destroys the object near the end of either shatter animation.
 * Movement stops once the animator is no longer in "Cup_Move".
 */
using UnityEngine;
using UnityEngine.UI;

public class CUP : MonoBehaviour
{
    public bool moveB = false;
    public Vector3 Target;
    public Animator Cup_Ani;
    public float TimeCount = 1.5f;

    void Start()
    {
        Cup_Ani = GetComponent<Animator>();
       
    }

    void Update()
    {
        if (moveB)
        {
            move(Target);
        }
        xiaowang();

    }

    void move(Vector3 target)
    {
        TimeCount -= Time.deltaTime;
       // Using Time.deltaTime as the Lerp factor covers a fixed fraction of the remaining distance
       // each frame, so the cup slows as it nears the target.
       transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime);
        if (TimeCount <= 0)
        {
            Cup_Ani.Play("Cup_jingzhi");
        }
        // After Cup_jingzhi is played the animator leaves Cup_Move, and this check then ends the
        // movement. With the default 1.5, that happens about 1.5 seconds after CallMove.
        if (!Cup_Ani.GetCurrentAnimatorStateInfo(0).IsName("Cup_Move"))
        {
            moveB = false;
        }
    }
    public void CallMove(Vector3 mtarget)
    {
        moveB = true;
        Target = mtarget;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
    }
    void posui()
    {
        if (Cup_Ani.GetCurrentAnimatorStateInfo(0).IsName("Cup_Move"))
        {
            Cup_Ani.Play("Cup_zuoposui");
        }
        if (Cup_Ani.GetCurrentAnimatorStateInfo(0).IsName("Cup_jingzhi"))
        {
            Cup_Ani.Play("Cup_youposui");
        }
    }
    void xiaowang()
    {
      
        if (Cup_Ani.GetCurrentAnimatorStateInfo(0).IsName("Cup_zuoposui")|| Cup_Ani.GetCurrentAnimatorStateInfo(0).IsName("Cup_youposui"))
        {
            
            // A normalizedTime of 0.9 is 90% through the shatter clip's first loop, so the cup
            // disappears just before that clip ends.
            if ( Cup_Ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
            {
                Destroy(gameObject);
            }
        }
    }
}
