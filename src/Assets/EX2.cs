using UnityEngine;

public class EX2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Removes the object at 90% of whatever clip is playing.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
        {
            Destroy(this.gameObject);
        }
    }
}
