using UnityEngine;

public class yizi : MonoBehaviour
{

    /// <summary>
    /// hejiuNPC skips chairs with this set and sets it when a customer sits down.
    /// </summary>
    public bool isUsed = false;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
