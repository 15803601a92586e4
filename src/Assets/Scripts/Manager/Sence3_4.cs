/*
 * After the curtain starts, waits one second and then turns the player's pending dialogue into an
 * open one. Once no dialogue is pending or open, it requests Calljiesu("Sence4") on every frame.
 */
using UnityEngine;

public class Sence3_4 : MonoBehaviour
{
    public MUBU mubu;
    public UI ui;
    public Character C10;
    public float jishi = 1f;
    void Start()
    {
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        C10 = GameObject.FindWithTag("Player").GetComponent<Character>();
    }

    // Update is called once per frame
    void Update()
    {
        if (mubu.StartState)
        {
            jishi -= Time.deltaTime;
        }
        if (jishi <= 0 && C10.duihuaB)
        {
            C10.duihua = true;
            C10.duihuaB = false;
        }
        if (mubu.OverState)
        {
            ui.start = false;
        }
        if (!C10.duihua && !C10.duihuaB)
        {
            mubu.Calljiesu("Sence4");
        }
    }
}
