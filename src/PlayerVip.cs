/*
 * Shows a VIP level as one or two digit sprites named "vipnb_" plus the digit, with m_vip1 for the
 * tens and m_vip2 for the units. SetVipLevel picks the sprites and shifts the units digit right
 * when a tens digit is shown.
 */
using UnityEngine;

public class PlayerVip : MonoBehaviour
{

    public UISprite m_vip1;
    public UISprite m_vip2;
    private int level = 0;

    void OnEnable()
    {
        // The tens sprite is hidden on enable while the stored level is below 10, including the
        // starting 0.
        if (level < 10)
        {
            if (m_vip1 != null)
            {
                m_vip1.enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetVipLevel(int lv)
    {
        if (m_vip1 == null && m_vip2 == null)
        {
            return;
        }
        level = lv;
        this.m_vip1.enabled = false;
        if (level > 0)
        {
            Vector3 pos = m_vip2.gameObject.transform.localPosition;
            // Level 23 shows "vipnb_2" and "vipnb_3" with the units digit at x 45; level 7 shows
            // only "vipnb_7" at x 30; a level of 0 or less only hides the tens sprite.
            if (level > 9)
            {
                this.m_vip1.enabled = true;
                this.m_vip1.spriteName = string.Format("vipnb_{0:d}", level / 10);
                this.m_vip1.MakePixelPerfect();
                this.m_vip2.spriteName = string.Format("vipnb_{0:d}", level % 10);
                this.m_vip2.MakePixelPerfect();
                pos.x = 45;
                this.m_vip2.gameObject.transform.localPosition = pos;
            }
            else
            {
                this.m_vip2.spriteName = string.Format("vipnb_{0:d}", level);
                this.m_vip2.MakePixelPerfect();
                pos.x = 30;
                this.m_vip2.transform.localPosition = pos;
            }
        }
    }
}
