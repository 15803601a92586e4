/*
 * Plays the JIAOBUSHENG clip once each time the sprite changes to frame "heizuimove2gai_2",
 * re-arming the shengkong flag whenever any other frame shows, so a held frame sounds only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class C1_2_3 : Character{

    public bool shengkong=false;
    public AudioClip JIAOBUSHENG;


	void Start () {
        LoadComponents();
    }

    // Update is called once per frame
    void Update()
    {
        sound();
    }
    void sound()
    {
        if (Character_Sprite.sprite.name == "heizuimove2gai_2" && shengkong)
        {
            mAudio.PlayOneShot(JIAOBUSHENG);
            shengkong = false;
        }
        if (Character_Sprite.sprite.name != "heizuimove2gai_2")
        {
            shengkong = true;
        }
    }
}
