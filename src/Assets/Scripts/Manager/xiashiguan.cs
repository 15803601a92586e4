/*
 * Shows the sprite shiguanSprite[zhuangtai], so that array needs at least ten entries. Each "yao"
 * trigger raises zhuangtai by one, capped at 9, and destroys the drop; Sence4 ends the level at 9.
 */
using UnityEngine;

public class xiashiguan : MonoBehaviour
{
    // 图片
    public Sprite[] shiguanSprite;
    public SpriteRenderer shiguan;
    // 状态
    public int zhuangtai = 0;

    void Start()
    {
        shiguan = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        shiguan.sprite = shiguanSprite[zhuangtai];
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "yao")
        {
            if (zhuangtai < 9)
            {
                zhuangtai++;
            }
            // Drops are destroyed even at the cap, so extra drops only add to Sence4's count.
            Destroy(other.gameObject);
        }
    }
}
