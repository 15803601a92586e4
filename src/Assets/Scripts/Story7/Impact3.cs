/*
 * Damaging trigger: every OnTriggerStay2D call adds one to a single counter shared by all
 * overlapping colliders, and on an Enemy-tagged contact the stored Wolf takes 20 whenever the
 * counter is a multiple of five.
 */
using UnityEngine;

public class Impact3 : MonoBehaviour {
    public int i;
    public Wolf Enemy_S;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerStay2D(Collider2D other)
    {
        i++;
        if (other.tag == "Enemy")
        {
            if (other.GetComponent<Wolf>() != null)
            {
               Enemy_S = other.GetComponent<Wolf>();
            }
            if (Enemy_S != null)
            {
                if (i%5==0)
                {
                    Enemy_S.damger(20);
                }
            }
        }
    }
}
