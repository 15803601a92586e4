/*
 * Plays two one-shot sounds as its sprite animation reaches set frames. At the second frame it
 * also calls zhongtushengcheng(0.0f) on the camera's dimianshengcheng when guankashuliang is zero
 * or above, or exactly -3, and it destroys its object once the Eath_EX_2 state passes 90% of its
 * length.
 */
using UnityEngine;

public class EX : MonoBehaviour
{
    public dimianshengcheng X;
    public WitchS Y;
    SpriteRenderer Z;
	/// <summary>
	/// Drops to 0 after the first mofatexiao_9 pass, so that frame's sound and call run once
	/// however many Updates the frame stays shown.
	/// </summary>
	private int k=1;
	public AudioSource mAudio;
	public AudioClip shibeng1;
	public AudioClip shibeng2;
	public bool shengkong=true;
    void Start()
    {
        X = Camera.main.GetComponent<dimianshengcheng>();
        Y = GameObject.Find("WitchS").GetComponent<WitchS>();
        Z = GetComponent<SpriteRenderer>();
		mAudio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
		if(shengkong==true&&Z.sprite.name=="mofatexiao_3"){
			mAudio.PlayOneShot(shibeng1);
			shengkong=false;
		}
        if (Z.sprite.name == "mofatexiao_9"&& k==1)
        {
			mAudio.PlayOneShot(shibeng2);
            if (X.guankashuliang >= 0||X.guankashuliang==-3)
            {
                X.zhongtushengcheng(0.0f);
            }
			k=0;
        }
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Eath_EX_2"))
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
            {
                Destroy(this.gameObject);
                if (X.guankashuliang == -1)
                    Debug.Log("32231321321");
                    
            }
        }
        
       
    }
        
}
