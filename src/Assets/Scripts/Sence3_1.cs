/*
 * Mirrors Sence3 facing the other way. It follows the instance rightwards, spawns the indicator
 * and apples one unit to the left, and pushes apples with +power. It skips the dialogue gate and
 * starts the music in Start. It never resets the static AppleCount, so throws here add to the
 * earlier tally.
 */
using UnityEngine;

public class Sence3_1 : Sence3
{
    private GameObject mApple;
    // Use this for initialization
    void Start()
    {
        mubu = GameObject.Find("mubu").GetComponent<MUBU>();
        ui = GameObject.Find("UI").GetComponent<UI>();
        mAudio = GetComponent<AudioSource>();
        music();
    }
    // Update is called once per frame
    void Update()
    {
        panduanshengyin();
        if (mubu.StartState == true && ui.start == false)
        {
            ui.start = true;
        }
        if (mubu.OverState == true)
        {
            ui.start = false;
        }
        // Every block below needs mC1 != null, as does the sound check, so until mC1 refers to an
        // object Update only syncs ui.start.
        if (mC1 != null)
        {
            if (mC1.transform.position.x >= this.transform.position.x)
            {
                // Tracks the instance only while this object is at or left of 1.47, the mirror
                // image of Sence3's 1.81 limit.
                if (this.transform.position.x <= 1.47f)
                {
                    transform.position = new Vector3(mC1.transform.position.x, transform.position.y, transform.position.z);
                }

            }

        }

        if (mC1 != null)
        {
            // Throwing opens once the instance has reached x -1.8 or anywhere to the right of it.
            if (mC1.transform.position.x >= -1.8f)
            {
                if (Input.mousePosition.x < ui.wuxiaoquyu1.x)
                {
                    if (Input.mousePosition.y < ui.wuxiaoquyu1.y)
                    {
                        if (Input.GetMouseButtonUp(0) && mubu.OverState == false)
                        {
                            if (mThrow != null)
                            {
                                if (mThrow.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Throw2"))
                                {
                                    mApple = Instantiate(apple, new Vector3(transform.position.x - 1, transform.position.y, 0), transform.rotation) as GameObject;
                                    // Uses a positive x force. A 2 s hold builds power to about
                                    // 20, which pushes the apple right with force 20.
                                    mApple.GetComponent<Rigidbody2D>().AddForce(new Vector2(power, 0));
                                    AppleCount++;
                                }
                            }

                            power = 0;
                            Destroy(mThrow);

                        }
                        if (Input.GetMouseButton(0))
                        {
                            power += Time.deltaTime * 10;
                            if (mThrow == null)
                            {
                                mThrow = Instantiate(Throw, new Vector3(transform.position.x - 1, transform.position.y, 0), transform.rotation) as GameObject;
                            }
                            mThrow.transform.position = new Vector3(transform.position.x - 1, transform.position.y, 0);
                            mThrow.transform.localScale = new Vector3(C1.transform.localScale.x / Mathf.Abs(C1.transform.localScale.x), 1, 1);
                        }
                    }

                }


            }
        }

        if (mThrow != null && mubu.OverState)
        {
            Destroy(mThrow);
        }



        if (mC1 != null)
        {
            if (mC1.GetComponent<C1>().xiangshangB == true)
            {
                // Hands "Sence3_2" to Calljiesu on each frame that the xiangshangB flag stays
                // true.
                mubu.Calljiesu("Sence3_2");
            }

        }

    }
}
