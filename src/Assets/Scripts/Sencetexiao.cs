using UnityEngine;

public class Sencetexiao : MonoBehaviour
{
    /// <summary>
    /// Lifetime in seconds. The object destroys itself about 0.1 s after it starts updating.
    /// </summary>
    private float jishi = 0.1f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        jishi -= Time.deltaTime;
        if (jishi <= 0)
        {
            Destroy(gameObject);
        }
    }
}
