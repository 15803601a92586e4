/*
 * Silences this effect's audio once the Player-tagged object's animator plays C1_S7_Skill_Part3,
 * which C1_S7 starts when the button is let go.
 */
using UnityEngine;

public class Impact2 : MonoBehaviour {
    public Animator ani;
    public AudioSource mAudio;

    void Start()
    {
        ani = GameObject.FindWithTag("Player").GetComponent<Animator>();
        mAudio = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("C1_S7_Skill_Part3"))
        {
            mAudio.Stop();
        }
    }
}
