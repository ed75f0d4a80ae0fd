/*
 * Item slot button: Init caches the child sprite animation and label and hides the label, SetItem
 * shows the item's name in its quality colour, and a click sends a sell or collect request for
 * this slot's Index. Init has to run first, since the other methods use the cached components.
 */
using UnityEngine;

public class AngelMainShenLiBtn : MonoBehaviour
{
    public int Quality;

    CItemData m_Item;

    UISpriteAnimation_Ex m_anim;

    UILabel m_LableName;

    [SerializeField]
    int mIndex;

    public UISpriteAnimation_Ex GetSpriteAnimation()
    {
        return m_anim;
    }

    public int Index
    {
        get { return mIndex; }
        set { mIndex = value; }
    }

    public CItemData GetItem()
    {
        return m_Item;
    }

    public void SetItem(CItemData item)
    {
        m_Item = item;
        // A null item only clears the animation; the label text and Quality keep their old values.
        if (item == null)
        {
            m_anim.Clear();
        }
        else
        {
            m_LableName.text = item.GetName();
            m_LableName.color = item.GetQuatityColor();
            Quality = item.GetQuality();
        }
    }

    public void Init()
    {
        if(m_anim == null)
        {
            m_anim = this.GetComponentInChildren<UISpriteAnimation_Ex>();
            m_LableName = this.GetComponentInChildren<UILabel>();
        }
        m_LableName.gameObject.SetActive(false);
    }

    public void ShowSellEffect()
    {
        m_LableName.gameObject.SetActive(true);
        m_LableName.gameObject.transform.localPosition = this.gameObject.transform.localPosition;
    }

    private void OnClick()
    {
        // Quality 1 sells; any other quality collects, but a bag with no free slot blocks
        // collection with a message unless Quality is 2.
        if (this.Quality == 1)
        {
            CClientSendMessage.SendRequestPowerSell(mIndex);

        }
        else
        {
            CContainer con = Client.Inventory.GetAngleBag();
            if (con != null)
            {
                if (con.GetFreeCount() == 0 && Quality != 2)
                {
                    Client.ShowSystemText(EClientText.E_CT_5207);
                    return;
                }
            }
            CClientSendMessage.SendRequestPowerCollect(mIndex);
        }
    }


}
