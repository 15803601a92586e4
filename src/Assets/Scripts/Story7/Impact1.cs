/*
 * Stops this effect's audio once its own animator reaches C1_Impact1_2, the state C1_S7 watches to
 * spawn the next effect.
 */
using UnityEngine;

public class Impact1 : MonoBehaviour {
    public Animator ani;
    public AudioSource mAudio;

    void Start()
    {
        ani = GetComponent<Animator>();
        mAudio = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("C1_Impact1_2"))
        {
            mAudio.Stop();
        }
    }
}
