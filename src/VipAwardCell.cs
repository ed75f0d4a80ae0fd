/*
 * Drives one row of the VIP reward table, where the cell data is a VIP level. SetCellData reads
 * that level's claimed bit from VipMgr.VipAwardStates and passes it to SetVipLevel. SetVipLevel
 * sets the title and one of three button states (locked, claimed, claimable), binds the click, and
 * fills the item slots from the VipAward row. A click sends a claim request for the level. Every
 * live cell listens to Client.AwardVipGain, but only the cell whose level matches the raised level
 * switches to claimed and plays a particle copy, which Finish destroys after the particle's
 * duration.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;

public class VipAwardCell : BaseTableViewCell
{
    /// <summary>
    /// 等级显示
    /// </summary>
    public UILabel m_VipLabel;

    /// <summary>
    /// 描述
    /// </summary>
    public UILabel m_DescLabel;

    /// <summary>
    /// 领取按钮
    /// </summary>
    public UIImageButton m_ObtainGiftBtn;

    //vip等级
    private int vipLevel;
    //奖励列表
    public GameObject btnList;

    /// <summary>
    /// 物品数组
    /// </summary>
    public GameObject[] items;

    /// <summary>
    /// 领取成功的粒子
    /// </summary>
    public GameObject lingqu;
    //领取成功后生成的副本
    private GameObject lingquParticle;

    public string rightPrefab = "HeroAward/item";

    // Use this for initialization
    void Awake()
    {
        // Each cell subscribes here and unsubscribes in OnDestroy, so destroyed cells stop
        // receiving the claim event.
        Singleton<Client>.Instance.AwardVipGain += RefreshObtainBtn;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AwardVipGain -= RefreshObtainBtn;
    }
    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // cellData must be a boxed int, or this cast throws InvalidCastException.
        vipLevel = (int)cellData;
        SetVipLevel(vipLevel, CheckFlag(vipLevel, Client.VipMgr.VipAwardStates));

    }

    /// <summary>
    /// 判断vip标记
    /// </summary>
    /// <param name="i">哪个vip等级的标记</param>
    /// <param name="status">奖励掩码</param>
    /// <returns></returns>
    bool CheckFlag(int i, int status)
    {
        // Bit i-1 holds level i. Level 1 tests mask 1 and level 3 tests mask 4, so a status of 5
        // (binary 101) means levels 1 and 3 are claimed.
        int mask = 1 << (i - 1);
        int flag = mask & status;
        return flag > 0;
    }
    void OnDisable()
    {
        // Every item slot is hidden when the cell is disabled.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(false);
        }
    }

    void DisplayVip()
    {
        // Levels of 0 or below leave whatever text the label already had.
        if (vipLevel > 0)
        {
            m_VipLabel.text = string.Format("[ffd200]VIP{0:d}[-]", vipLevel);
        }
    }

    /// <summary>
    /// 设置vip等级
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="obtainFlag"></param>
    public void SetVipLevel(int lv, bool obtainFlag)
    {
        vipLevel = lv;
        DisplayVip();

        // Locking is checked before the claimed flag. A level above the player's VIP level shows
        // the E_CT_3030 text disabled, whatever its bit says.
        if (lv > Client.VipMgr.Vip.Level)
        {
            m_ObtainGiftBtn.enable = false;
            m_ObtainGiftBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(EClientText.E_CT_3030);
        }
        else if (obtainFlag)
        {
            m_ObtainGiftBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(EClientText.E_CT_3029);
            m_ObtainGiftBtn.enable = false;
        }
        else
        {
            m_ObtainGiftBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(EClientText.E_CT_30062);
            m_ObtainGiftBtn.enable = true;
        }
        // The click goes through OnObtainVipGift, which sends nothing for levels of 0 or below.
        Button.SetDelegateToButton(m_ObtainGiftBtn.gameObject, () => { OnObtainVipGift(); });
        AddItemList();
    }

    //添加奖励物品
    private void AddItemList()
    {
        var data = CDataMgr.VipAward.GetData(vipLevel);
        if (data != null)
        {
            AwardItem mAwardItem = new AwardItem();
            mAwardItem.AddItem(data, items, 1, 3);
            m_DescLabel.text = string.Empty;
            // The button is reshown because the else branch may have hidden it for a level without
            // a VipAward row.
            m_ObtainGiftBtn.gameObject.SetActive(true);
        }
        else
        {
            // A level with no VipAward row hides the button; the branch above shows it again when
            // the cell is reused for a level that has a row.
            m_ObtainGiftBtn.GetComponent<UIImageButton>().gameObject.SetActive(false);
        }
    }

    //领取
    void OnObtainVipGift()
    {
        if (vipLevel > 0)
        {
            CClientSendMessage.SendAwardVipGain(vipLevel);
        }
    }

    void RefreshObtainBtn(int level)
    {
        // Every subscribed cell receives each claim event, and this check limits the update and
        // effect to the claimed level's cell.
        if (vipLevel == level)
        {
            m_ObtainGiftBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(EClientText.E_CT_3029);
            m_ObtainGiftBtn.enable = false;
            TextTip.WorldAdd(CDataMgr.GetText(7087), m_ObtainGiftBtn.transform.position, transform.parent.parent.gameObject);
            //创建粒子特效
            this.lingquParticle = NGUITools.AddChild(transform.parent.parent.gameObject, lingqu);
            this.lingquParticle.name = "gain_award_particel";
            this.lingquParticle.transform.localScale = new Vector3(120, 120, 1);
            this.lingquParticle.transform.position = m_ObtainGiftBtn.transform.position;
            Vector3 lpl = this.lingquParticle.transform.localPosition;
            // After the world position is copied, z is lowered by 1 in the parent's local space.
            lpl.z -= 1f;
            this.lingquParticle.transform.localPosition = lpl;
            ParticleSystem particle = this.lingquParticle.GetComponent<ParticleSystem>();
            // Finish runs on this cell after particle.duration seconds, and destroys whichever
            // copy lingquParticle then references.
            TweenWait.Begin(this.gameObject, Finish, particle.duration);
        }
    }
    //销毁
    void Finish()
    {
        Destroy(this.lingquParticle);
    }
}
