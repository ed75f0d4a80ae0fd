/*
 * Shows the off-season hall: one statue avatar and name tag per row of the PvsModel table, and a
 * countdown to the next opening. Each row sets a default look from the table. It is replaced by
 * the server statue whose war_area and ranking match the row's part and rank. Name tags and the
 * background texture are created in OnEnable and destroyed or released in OnDisable, so repeated
 * toggling does not pile them up. The countdown ticks
 * Client.PvStrideMgr.Pvs_NoBattle_Data.open_countdown down once per second while bShowTime is set.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class PvsNobattleUIController : MonoBehaviour
{
    /// <summary>
    /// Indexed by PvsModel row number together with RoleTex, so both arrays need at least as many
    /// entries as the table has rows.
    /// </summary>
    public PlayerEquipShowController[] Avatar;
    public GameObject[] RoleTex;
    public GameObject RoleNamePrefab;

    public GameObject RankAwardBtn;
    public GameObject SupportAwardBtn;
    public GameObject HonorBtn;
    public GameObject RuleBtn;

    public UILabel Lbl_TimeTitle;
    public UILabel Lbl_Time;
    public UITexture BackgroundTex;

    private bool bShowTime;

    private float mDelta;
    /// <summary>
    /// Name tags spawned by InitNoBattleUI; OnDisable destroys them and empties the list.
    /// </summary>
    private List<GameObject> mRolenames = new List<GameObject>();

    private static string[] ZB_Body = { "Equip/Player/Dajiannv/Djv_Body_T01", "Equip/Player/Quanshi/Qs_Body_T01", "Equip/Player/Luoli/Ll_Body_T01", "Equip/Player/Guner/Gn_Body_T01" };

    private static string[] ZB_Weapon = { "Equip/Player/Dajiannv/Djv_Weapon_T01", "Equip/Player/Quanshi/Qs_Weapon_T01", "Equip/Player/Luoli/Ll_Weapon_T01", "Equip/Player/Guner/Gn_Weapon_T01" };
    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the countdown label can be reset while
        // the page is hidden.
        Singleton<Client>.Instance.RefreshNoBattleUI += OnRefreshNoBattleUI;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshNoBattleUI -= OnRefreshNoBattleUI;
        mRolenames.Clear();
        mRolenames = null;
    }

    void OnEnable()
    {
        bShowTime = false;
        InitNoBattleUI();
        // Loaded on every enable and released in OnDisable; the two must stay paired.
        BackgroundTex.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex("Pvstride/PvstrideBackground.jpg", false);
    }

    void OnDisable()
    {
        bShowTime = false;
        for (int i = 0; i < mRolenames.Count; i++)
        {
            GameObject.Destroy(mRolenames[i]);
        }

        mRolenames.Clear();
        BackgroundTex.ReleaseSyncLoadMaterial();

    }
    void OnRefreshNoBattleUI(int count)
    {
        // The event count sets the label and can start ticking, but the ticks decrement
        // open_countdown, not this argument.
        InitTimeLbl(count);
    }
    
    void InitNoBattleUI()
    {
        for (int i = 0; i < CDataMgr.PvsModel.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.PvsModel.GetDataByNumber(i);
            if (line != null)
            {
                // Defaults come from the table row and are kept when no statue matches.
                int profession = Client.GetProfessionByPlayerID(line.GetData<int>(WDB_PvsModel.occupition));
                int bodyId = line.GetData<int>(WDB_PvsModel.body);
                int weaponId = line.GetData<int>(WDB_PvsModel.weapon);
                int titleId = line.GetData<int>(WDB_PvsModel.TitleId);
                string sever = string.Empty;
                string name = string.Empty;
                PlayerAttr attrs = null;
                foreach (WorldS2CStatues stat in Client.PvStrideMgr.Pvs_NoBattle_Data.statues)
                {
                    if (stat.war_area == line.GetData<int>(WDB_PvsModel.part) && stat.ranking == line.GetData<int>(WDB_PvsModel.rank))
                    {
                        profession = stat.playerAttr.occupation;
                        // Server body and weapon replace the defaults only when greater than 0;
                        // profession, server and name are always taken from a matched statue.
                        if (stat.playerAttr.body>0)
                        {
                            
                            string bodyAss = GetEquipName(stat.playerAttr.body);
                            bodyId = stat.playerAttr.body;
                        }
                        if (stat.playerAttr.weapon>0)
                        {
                            weaponId = stat.playerAttr.weapon;
                        }
                        sever = stat.playerAttr.server_name;
                        name = stat.playerAttr.name;
                        attrs = stat.playerAttr;
                        break;
                    }
                }
                
                int fashian = -1;
                if (attrs != null)
                {
                    fashian = attrs.fashion_id;
                }

                // With a matched statue, the avatar is built from its player attributes with
                // FashionId set to -1. Otherwise it uses the table profession, weapon and body. In
                // both cases, rows 0 to 2 pass 1 and later rows pass -1.
                if (attrs != null)
                {
                    OtherPlayerInfo info = new OtherPlayerInfo(attrs, i <= 2 ? 1 : -1, true);
                    info.FashionId = -1;
                    Avatar[i].PLayPlayerAnimation(info);
                }
                else
                {
                    Avatar[i].PLayPlayerAnimation(profession, weaponId, bodyId, -1, -1, i <= 2 ? 1 : -1);
                }

                float scalex = line.GetData<float>(WDB_PvsModel.scalex);
                float scaley = line.GetData<float>(WDB_PvsModel.scaley);
                string positionStr = line.GetData<string>(WDB_PvsModel.point);
                // The point field holds "x,y" as whole numbers; for example, "120,-40" places the
                // statue at local (120, -40).
                string[] points = positionStr.Split(new char[] { ',' });//local position x,y        

                float x = int.Parse(points[0]);
                float y = int.Parse(points[1]);
                RoleTex[i].transform.localScale = new Vector3(scalex, scaley, 1);
                RoleTex[i].transform.localPosition = new Vector3(x, y, -1);

                PvsNoBattlModel model = RoleTex[i].GetComponent<PvsNoBattlModel>();
                // A click handler for player details is attached only to statues with server data.
                if (model != null && attrs != null)
                {
                    model.SetData(attrs, delegate(PlayerAttr _attr)
                    {
                        OtherPlayerInfo info = new OtherPlayerInfo(_attr, 1, true);
                        Client.DoGetPlayerDetail(info);
                    });
                }
                attrs = null;
                GameObject go = NGUITools.AddChild(gameObject, RoleNamePrefab);
                // The tag sits half the statue's y scale above its centre, less 90; for example, y
                // = 100 and scaley = 300 give 100 + 150 - 90 = 160.
                go.transform.localPosition = new Vector3(x, y + scaley / 2 - 90, 0);
                PvsRoleName roleName = go.GetComponent<PvsRoleName>();
                if (roleName != null)
                {
                    roleName.SetData(titleId, sever, name);
                }
                mRolenames.Add(go);
            }
        }

        RefreshAwardBtn();
        // The countdown starts from the stored open_countdown each time the page is enabled.
        InitTimeLbl(Client.PvStrideMgr.Pvs_NoBattle_Data.open_countdown);
    }

    void RefreshAwardBtn()
    {
        RankAwardBtn.SetActive(false);
        SupportAwardBtn.SetActive(false);
        // Each award button is shown only when its server flag equals 1; any other value keeps it
        // hidden.
        if (Client.PvStrideMgr.Pvs_NoBattle_Data.can_rank_award == 1)
        {
            RankAwardBtn.SetActive(true);

        }

        if (Client.PvStrideMgr.Pvs_NoBattle_Data.can_support_award == 1)
        {
            SupportAwardBtn.SetActive(true);
        }
    }

    void InitTimeLbl(int count)
    {
        // Title text and position are reset to the no-countdown layout first, and a count above 0
        // switches both to the countdown layout.
        Lbl_TimeTitle.transform.localPosition = new Vector3(4, -4, 0);
        Lbl_TimeTitle.text = CDataMgr.GetText(EClientText.E_CT_7188);

        if (count > 0)
        {
            Lbl_TimeTitle.transform.localPosition = new Vector3(-2, 12, 0);
            Lbl_TimeTitle.text = CDataMgr.GetText(EClientText.E_CT_7209);

            Lbl_Time.gameObject.SetActive(true);

            // The count is in seconds; 7322 gives 2 hours, 7322/60%60 = 2 minutes and 2 seconds,
            // "02:02:02".
            int hour = count / 3600;
            int mini = count / 60 % 60;
            int sed = count % 60;

            string timestr = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, mini, sed);
            Lbl_Time.text = timestr;
            bShowTime = true;
        }
        else
        {
            // With a count of 0 or less the time label is hidden, but bShowTime is left as it was.
            Lbl_Time.gameObject.SetActive(false);
        }
    }

    string GetEquipName(int equipId)
    {
        string res = string.Empty;
        if (CDataMgr.Equip != null)
        {
            int fieldId = 0;
            // Reads the equip row's "Model" field for equipId; returns an empty string when the
            // equip table or that field is absent.
            if (CDataMgr.Equip.GetFieldByName("Model", out fieldId))
            {
                res = CDataMgr.Equip.GetData(equipId).GetData(fieldId).ToString();
            }
        }
        return res;
    }

    void Update()
    {
        if (bShowTime)
        {
            mDelta += Time.smoothDeltaTime;
            UpdateTimeLbl();
        }
    }

    void UpdateTimeLbl()
    {
        // Shows open_countdown and then decrements it. Once it drops below 0, the next tick stops
        // the timer, leaving "00:00:00" on the label.
        if (mDelta >= 1) //经过了1秒以上才触发更新
        {
            if (Client.PvStrideMgr.Pvs_NoBattle_Data.open_countdown < 0)
            {
                bShowTime = false;
                return;
            }

            int time = Client.PvStrideMgr.Pvs_NoBattle_Data.open_countdown;
            int hour = time / 3600;
            int mini = time / 60 % 60;
            int sed = time % 60;

            string timestr = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, mini, sed);
            Lbl_Time.text = timestr;
            --Client.PvStrideMgr.Pvs_NoBattle_Data.open_countdown;
            // Leftover time beyond one second is dropped, so slow frames delay ticks rather than
            // skipping seconds.
            mDelta = 0; //置零保证下一次判定成立
        }
    }

    void OnOpenPVSShop()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop((int)ShopTypes.ST_PVPStride);
    }
    void OnOpenRule()
    {
        string str = CDataMgr.PVIntroduce.GetData<string>(1, 1);
        Client.DoOpenQuestionTextTips(7204, str);
    }

   
}
