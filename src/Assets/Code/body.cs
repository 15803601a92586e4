/*
 * Counts hits from objects tagged Apple on this child collider, playing the parent's damage
 * animation and spawning its effect at the contact point.
 */
using UnityEngine;

public class body : MonoBehaviour
{
    public Animator C5_ANI;
    public C5_S8 SPRI;
    
    // Start is called before the first frame update
    void Start()
    {
        // Both components come from the parent, so this object must be a child of one that has
        // them.
        C5_ANI = transform.parent.GetComponent<Animator>();
        SPRI = transform.parent.GetComponent<C5_S8>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Apple")
        {
            C5_ANI.Play("C5_damger");
            SPRI.hurt++;
            Instantiate(SPRI.EX, collision.contacts[0].point, transform.rotation);
            
            
        }
        if (collision.gameObject.tag == "Apple")
        {
            // Retagging after the damage step means later contacts with the same object no longer
            // count.
            collision.gameObject.tag = "Untagged";
            
        }
    }
    
}
