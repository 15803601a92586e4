using UnityEngine;

public class shuidi : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Touching the object named zuozi plays the table sound on the camera's Sence4.
        if (other.name == "zuozi")
        {
            Camera.main.GetComponent<Sence4>().zilas();
        }
    }
}
