/*
 * Runs the hammer-forging panel. Each forge plays a hammer animation that otherwise rests paused
 * on its first frame. When LateUpdate sees the animation finished and IsArmmurAnimPause cleared,
 * it rewinds and sends a forge request. In batch mode, tenTime resumes the animation every two
 * seconds until Client.countTime reaches 10, and each finished swing sends one batch request and
 * counts. Replies come through the Hardening event, which updates the five progress sprites and
 * the costs and spawns a floating reward label. CallUp switches between stepwise progress and a
 * direct jump to level 5 through CryStalMgr.enchantCallUp.
 */
using System.Collections.Generic;
using EasyMotion2D;
using net_protocol;
using UnityEngine;
/// <summary>
/// 历练界面的锻造操作，共用了动画
/// 点击锻造按钮动画开始，再点击一次停止动画，发送了锻造的协议
/// 同时只能锻造一次
/// </summary>

public class HardeningUIControl : MonoBehaviour
{
    public GameObject HardeningAvatar ;     //锤子
    public SpriteAnimation anim;                   //锻造动画
    public GameObject[] m_processSprite;           //进度显示
    public UILabel goldCost;                       //花费金钱
    public UILabel starCost;                       //花费心石
    public GameObject PrefabLblHardening;          //锻造信息预制体
    SpriteAnimationClip mClips;
    bool mStartBatch = false;


    private void OnEnable()
    {
        // Mode 1 shows the stored progress; mode 2, set by CallUp's direct jump, always shows
        // level 5.
        if (Client.CryStalMgr.enchantCallUp == 1)
        {
            RefreshProcess(Singleton<Client>.Instance.enchantProcess);
            RefreshCost(Singleton<Client>.Instance.enchantProcess);
        }
        else if (Client.CryStalMgr.enchantCallUp == 2)
        {
            RefreshProcess(5);
            RefreshCost(5);
        }
        // Handlers are added on enable and removed on disable, so a hidden panel gets no events.
        Singleton<Client>.Instance.Hardening += new Client.OnHardening(Hardening);
        Singleton<Client>.Instance.EnchantPower += new Client.OnEnchantPower(CallUp);
        Singleton<Client>.Instance.EnchantRefineBatchEnd += new Client.OnEnchantRefineBatchEnd(OnEnchantRefineBatchEnd);
    }
    private void OnDisable()
    {
        Singleton<Client>.Instance.Hardening -= new Client.OnHardening(Hardening);
        Singleton<Client>.Instance.EnchantPower -= new Client.OnEnchantPower(CallUp);
        Singleton<Client>.Instance.EnchantRefineBatchEnd -= new Client.OnEnchantRefineBatchEnd(OnEnchantRefineBatchEnd);
        OnEnchantRefineBatchEnd();                 //关闭操作立即取消批量操作
    }
    private void OnDestroy()
    {
        if (HardeningAvatar != null)
        {
            Helper.SetGameObjVisibleIfNot(HardeningAvatar, false);
        }
    }

    void Start()
    {
        if (Client.CryStalMgr.enchantCallUp == 1)
        {
            RefreshProcess(Singleton<Client>.Instance.enchantProcess);
            RefreshCost(Singleton<Client>.Instance.enchantProcess);
        }
        else if (Client.CryStalMgr.enchantCallUp == 2)
        {
            RefreshProcess(5);
            RefreshCost(5);
        }
        // The clip must be loaded before PlayFirstFrame, which reads mClips.name.
        InitClips();
        PlayFirstFrame();
    }
    //刷新锻造进度
    void RefreshProcess(int process)
    {
        // Exactly five sprites are set, so m_processSprite needs at least five entries; progress 3
        // lights the first three.
        for (int i = 0; i < 5; i++)
        {
            GameObject go = m_processSprite[i];
            if (i < process)
                go.active = true;
            else
                go.active = false;
        }

    }
    //刷新花费
    void RefreshCost(int process)
    {
        // When the level has no table row, the labels keep their previous costs.
        WDBSheetLine sheetLine = CDataMgr.Enchant_Progress.GetData(process);
        if (sheetLine != null)
        {
            int gold = sheetLine.GetData<int>(WDB_Enchant_Progress.Expend);    //花费金币
            int xin = sheetLine.GetData<int>(WDB_Enchant_Progress.Expend_1);   //花费心石
            goldCost.text = gold.ToString();
            starCost.text = xin.ToString();
        }
    }
   // 初始化动画，动画在Assets/Resources/Effects/UI/ui_chuizi.asset
    void InitClips()
    {
        string str = "Assets/Resources/Effects/UI/ui_chuizi.asset";
        mClips = Singleton<Client>.Instance.BundleManager.LoadBundleResource(str, string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        if (mClips == null)
        {
            return;
        }
        anim.Stop();
        // The clip is added only when the animation has none, so enabling the panel again does not
        // duplicate it.
        if (anim.GetClipCount() == 0)
        {
            anim.AddClip(mClips);
        }
    }
    /// <summary>
    /// 刷新avatar
    /// </summary>
    public void RefreshAvatar()
    {
        anim.Resume(mClips.name);
        // Clearing the flag lets LateUpdate treat the end of this play as a finished swing.
        Client.CryStalMgr.IsArmmurAnimPause = false;
    }
    
    //锻造界面带有时间的动画，需要在update里调用
    void LateUpdate()
    {
        // The pause flag separates a finished swing from the paused first frame, both of which
        // report not playing.
        if (!anim.isPlaying && !Client.CryStalMgr.IsArmmurAnimPause)
        {
            PlayFirstFrame();
            //发送锻造协议,当没有批量锻造时
            if (!mStartBatch)
            {
                CClientSendMessage.SendHardening();
                NGUITools.PlaySound(Resources.Load("Music/scene/chui") as AudioClip, Helper.GetMusicEffectVal());
            }
            else if(Singleton<Client>.Instance.countTime <= 9)
            {
                Singleton<Client>.Instance.countTime++;
                CClientSendMessage.SendHardening10();
                if (Singleton<Client>.Instance.countTime == 10)
                {
                    OnEnchantRefineBatchEnd();
                }
                NGUITools.PlaySound(Resources.Load("Music/scene/chui") as AudioClip, Helper.GetMusicEffectVal());
            }
        }
    }



    void PlayFirstFrame()
    {
        // Playing then pausing at once leaves the hammer on its first frame, and setting the flag
        // stops LateUpdate from sending.
        anim.Play(mClips.name);
        anim.Pause(mClips.name);
        Client.CryStalMgr.IsArmmurAnimPause = true;
    }
    /// <summary>
    /// 锻造回调，修改锻造进度
    /// </summary>
    /// <param name="process"></param>
    /// <param name="issuc"></param>
    void Hardening(int process, int issuc, List<PBAward> awards)
    {
        // A successful forge while in the level-5 jump mode returns the panel to stepwise mode.
        if (issuc == 1 && Client.CryStalMgr.enchantCallUp == 2)
        {
            Client.CryStalMgr.enchantCallUp = 1;
        }
        RefreshProcess(process);
        RefreshCost(process);
        Singleton<Client>.Instance.enchantProcess = process;
        // The server's progress is stored on the client so OnEnable and Start can restore it
        // later.
        CreateLbL(issuc, awards);
    }
    void OnHardening()
    {
        if (!mStartBatch)
        {
            if (Client.CryStalMgr.IsArmmurAnimPause == true)
            {
                Client.CryStalMgr.IsArmmurAnimPause = false;
                RefreshAvatar();
            }
        }
    }

    void OnHardening10()
    {
        if (!mStartBatch)
        {
            Singleton<Client>.Instance.countTime = 0;
            // The first swing starts at once, then one follows every 2 seconds until the batch
            // ends.
            InvokeRepeating("tenTime", 0, 2);
            mStartBatch = true;
        }
    }
    void tenTime()
    {
        //超过10次了则终止批量
        if(Singleton<Client>.Instance.countTime >= 10)
        {
            OnEnchantRefineBatchEnd();
            return;
        }
        RefreshAvatar();
    }

    void OnEnchantRefineBatchEnd()
    {
        if (IsInvoking("tenTime") == true)
        {
            // CancelInvoke with no arguments stops every pending invoke on this component, not
            // just tenTime.
            CancelInvoke();
            mStartBatch = false;
        }
    }

    //升级
    void CallUp(int process, int enchantPower, int type)
    {
        if (type == 2)//直接到5级
        {
            RefreshProcess(5);
            RefreshCost(5);
            Client.CryStalMgr.enchantCallUp = 2;
        }
        else if (type == 1)//逐级
        {
            RefreshProcess(process);
            RefreshCost(process);
            Client.CryStalMgr.enchantCallUp = 1;  
        }
    }

    void CreateLbL(int issuc, List<PBAward> awards)
    {
        // The label starts at local (50, 5), is scaled by 20, and Crystallbl floats it up to y
        // 105.
        Vector3 pos = new Vector3(50f, 5f, 0f);
        GameObject go = (GameObject)Instantiate(PrefabLblHardening, pos, Quaternion.identity);
        Transform trans = go.transform;
        trans.parent = (gameObject.transform);                                //放在当前gameobject对象下面
        trans.localPosition = pos;
        trans.localScale = 20 * Vector3.one;
        Crystallbl text = go.GetComponent<Crystallbl>();
        Vector3 startPos = new Vector3(pos.x, pos.y, pos.z);
        Vector3 endPos = new Vector3(startPos.x, startPos.y + 100, startPos.z);
        text.Init(startPos, endPos);

        UILabel lable = go.GetComponent<UILabel>();

        // Each matching award overwrites the text, so only the last one shown stays visible.
        foreach (PBAward p in awards)
        {
            if (p != null)
            {
                if (p.type == 2)//经验奖励
                {
                    lable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_10611), p.param1.ToString());
                }
                else if (p.type == 3)//装备奖杯奖励
                {
                    WDBSheetLine data = CDataMgr.Item.GetData((int)p.param1);
                    if (data != null)
                    {
                        int quanlity = data.GetData<int>(CItemTableField.Quality);
                        // Quality indexes a color string that is wrapped in brackets as an NGUI
                        // color tag before the item name.
                        string str = CItemProto.QuanlityColorString[quanlity];
                        string str2 = "[" + str + "]" + data.GetData<string>(CItemTableField.ItemName);

                        lable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_10612), str2);
                    }
                }
            }
        }
    }

}
