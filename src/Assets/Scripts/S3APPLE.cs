/*
 * Splits this object into three clones when it collides with anything. Each of Apple_l, Apple_M
 * and Apple_R is instantiated at this pose and given this body's velocity plus a random nudge, and
 * then this object is destroyed.
 */
using UnityEngine;

public class S3APPLE : MonoBehaviour
{
    public GameObject Apple_R;
    public GameObject Apple_l;
    public GameObject Apple_M;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        posui();
    }
    public void posui()
    {
        Apple_l = Instantiate(Apple_l, transform.position, transform.rotation) as GameObject;
        Apple_l.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
        // Integer Random.Range leaves out its upper bound, so Random.Range(1, 2) is always 1 and
        // Random.Range(-1, 2) gives -1, 0 or 1. The x velocity therefore shifts by a whole unit or
        // not at all, while y gains Random.value, which lies in [0, 1].
        Apple_l.GetComponent<Rigidbody2D>().velocity = new Vector2(Apple_l.GetComponent<Rigidbody2D>().velocity.x - Random.Range(1, 2) * Random.Range(-1, 2), Apple_l.GetComponent<Rigidbody2D>().velocity.y + Random.value);
        Apple_M = Instantiate(Apple_M, transform.position, transform.rotation) as GameObject;
        Apple_M.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
        Apple_M.GetComponent<Rigidbody2D>().velocity = new Vector2(Apple_M.GetComponent<Rigidbody2D>().velocity.x + Random.Range(-1, 2) * Random.value, Apple_M.GetComponent<Rigidbody2D>().velocity.y + Random.value);
        Apple_R = Instantiate(Apple_R, transform.position, transform.rotation) as GameObject;
        Apple_R.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
        Apple_R.GetComponent<Rigidbody2D>().velocity = new Vector2(Apple_R.GetComponent<Rigidbody2D>().velocity.x + Random.Range(1, 2) * Random.Range(-1, 2), Apple_R.GetComponent<Rigidbody2D>().velocity.y + Random.value);
        Destroy(gameObject);
    }
}
