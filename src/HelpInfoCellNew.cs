/*
 * Fills a UI cell for one HelpInfo with its name, level, wrapped description, icon and award rows
 * with stars, plus a join button. Init stores the entry and fills everything. OnEnable refreshes
 * the button and award rows once an entry with award data exists. OnBtnClick checks the player's
 * level and the required quest. It then acts by ActionType or passes the entry to HelpInfoUI.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class HelpInfoCellNew : MonoBehaviour
{
    private ItemCellImageData m_Image;

    public UILabel DescLabel;

    public UILabel NameLabel;

    public UILabel LvLabel;

    private HelpInfo mHelpInfo;

    /// <summary>
    /// Holds the rows that AddAwardLabelStar created; they are destroyed and rebuilt on each call.
    /// </summary>
    private readonly List<GameObject> mAwardRows = new List<GameObject>();

    public GameObject HelpInfoUI;

    public GameObject JoinBtn;

    private readonly string MethodToSend = "OnClickBtn";

    /// <summary>
    /// Vertical gap between award rows, so row i sits at local y = -30 * i.
    /// </summary>
    private readonly int StarBetweenY = 30;

    /// <summary>
    /// Base text id for award names: award type value n reads text id 10420 + n - 1.
    /// </summary>
    private readonly int AwardTextBegin = 10420;

    /// <summary>
    /// Number of characters per description line used by InitDescLabel.
    /// </summary>
    private readonly int WordsPerLine = 8;

    /// <summary>
    /// Scene path found with GameObject.Find for BuyForce; if nothing is found, a warning is logged
    /// and the click does nothing.
    /// </summary>
    private readonly string RoleInoHallPath = "UI Root (2D)/Camera/MainUIPanel/GameHallUI/RoleInfo_TopLeft";

    void OnEnable()
    {
        // Returns early before Init has supplied an entry with both award arrays, leaving the
        // button and rows as they were.
        if (mHelpInfo == null || mHelpInfo.AwardTypes == null || mHelpInfo.StarNums == null)
        {
            return;
        }

        // The button is shown only when ShowBtn is -1; any other value hides it.
        if (mHelpInfo.ShowBtn != -1)
        {
            JoinBtn.SetActive(false);
        }
        else
        {
            JoinBtn.SetActive(true);
        }
        AddAwardLabelStar();
    }

    void OnBtnClick()
    {
        // The level check runs first, so a player below Lv sees the level message even when the
        // required quest is also missing.
        if (Client.ClientRole.level < mHelpInfo.Lv)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_1100), 1);
            return;
        }

        if (!CheckIfReqMissionIsDoneOrAccepted())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10355), 1);
            return;
        }

        // Each handled ActionType returns, so only unmatched types reach the SendMessage fallback
        // at the end.
        if (mHelpInfo.ActionType == HelpActionType.GangBattle)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER);
            return;
        }

        if (mHelpInfo.ActionType == HelpActionType.DailyMission)
        {
            Client.DoUINodeShow("Quest", true);
            Client.DoShowDailyQuest();
            return;
        }

        if (mHelpInfo.ActionType == HelpActionType.GoBattle)
        {
            CityControl.GetCitySceneControl().GoToBattle();
            HelpInfoUI.SetActive(false);
            return;
        }

        if (mHelpInfo.ActionType == HelpActionType.BuyForce)
        {
            GameObject obj = GameObject.Find(RoleInoHallPath);
            if (obj == null)
            {
                Debug.LogWarning("LD: Not Find Info Hall");
                return;
            }

            obj.SendMessage("OnBuyStaminaClick", SendMessageOptions.DontRequireReceiver);
            return;
        }

        if (mHelpInfo.ActionType == HelpActionType.GoNPC)
        {
            // MethodName is read as an integer NPC id here; non-numeric text makes Convert.ToInt32
            // throw a FormatException.
            CityControl.GetCitySceneControl().GoToNpc(Convert.ToInt32(mHelpInfo.MethodName));
            HelpInfoUI.SetActive(false);
            return;
        }
        // Passes the whole HelpInfo to HelpInfoUI's OnClickBtn; DontRequireReceiver avoids an
        // error when nothing handles it.
        HelpInfoUI.SendMessage(MethodToSend, mHelpInfo, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns true when ReqMission is -1 or the quest is in the finished, accepted or finishable
    /// list.
    /// </summary>
    private bool CheckIfReqMissionIsDoneOrAccepted()
    {
        if (mHelpInfo.ReqMission == -1)
        {
            return true;
        }

        if (Client.QuestMgr.FinishedQuests.Contains(mHelpInfo.ReqMission))
        {
            return true;
        }

        if (Client.QuestMgr.AcceptedQuests.Contains(mHelpInfo.ReqMission))
        {
            return true;
        }

        if (Client.QuestMgr.FinishableQuests.Contains(mHelpInfo.ReqMission))
        {
            return true;
        }

        return false;
    }

    public void SetItemIcon(string icon)
    {
        if (string.IsNullOrEmpty(icon))
        {
            GetImage().SetImageData(null);
        }
        else
        {
            GetImage().SetImageData(icon);
        }
    }

    /// <summary>
    /// Looks up the first ItemCellImageData in the children on first use and caches it.
    /// </summary>
    protected ItemCellImageData GetImage()
    {
        if (m_Image == null)
        {
            m_Image = GetComponentInChildren<ItemCellImageData>();
        }
        return m_Image;
    } 

    public void Init(HelpInfo hi)
    {
        mHelpInfo = hi;
        NameLabel.text = hi.Name;

        // A Lv of 0 or less hides the level label instead of showing it.
        if (hi.Lv > 0)
        {
            LvLabel.text = "Lv." + hi.Lv.ToString();
        }
        else
        {
            LvLabel.gameObject.SetActive(false);
        }


        InitDescLabel(hi.Desc);

        SetItemIcon(hi.Icon);

        if (mHelpInfo.ShowBtn != -1)
        {
            JoinBtn.SetActive(false);
        }
        else
        {
            JoinBtn.SetActive(true);
        }
        AddAwardLabelStar();
    }

    private void InitDescLabel(string strDesc)
    {
        if (string.IsNullOrEmpty(strDesc))
        {
            DescLabel.text = string.Empty;
            return;
        }

        // For length 19: lastLineWords is 3 and lineCount is 3, giving two 8-character lines
        // ending in newlines and a 3-character last line. For length 16 the last line takes a full
        // 8.
        int lastLineWords = strDesc.Length % WordsPerLine;
        int lineCount = strDesc.Length / WordsPerLine + (lastLineWords == 0 ? 0 : 1);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < lineCount; ++i)
        {
            if (i != lineCount - 1)
            {
                sb.AppendFormat("{0}{1}", strDesc.Substring(i * WordsPerLine, WordsPerLine), "\n");
            }
            else
            {
                if (i == 0)
                {
                    // When there is a single line, it holds the whole string if the length is
                    // exactly 8; otherwise it holds all the remaining characters.
                    sb.AppendFormat("{0}", strDesc.Substring(i * WordsPerLine, lastLineWords == 0 ? strDesc.Length : lastLineWords));
                }
                else
                {
                    sb.AppendFormat("{0}", strDesc.Substring(i * WordsPerLine, lastLineWords == 0 ? WordsPerLine : lastLineWords));
                }
            }
        }
        DescLabel.text = sb.ToString();
    }

    private void AddAwardLabelStar()
    {
        if (mHelpInfo == null || mHelpInfo.AwardTypes == null || mHelpInfo.StarNums == null)
        {
            return;
        }
        // The row prefab is loaded from Resources on every call, and each award row is one
        // instance of it.
        GameObject sourceObj = Resources.Load("Prefab/UI/NewHelp/LabelAndStar", typeof(GameObject)) as GameObject;

        GameObjectOperator.DestroyAll(mAwardRows);

        for (int i = 0; i < mHelpInfo.AwardTypes.Length; ++i)
        {
            // AwardTypes and StarNums are indexed together, so StarNums needs at least as many
            // entries as AwardTypes. Award type 1 reads text 10420.
            string strDesc = CDataMgr.GetText(AwardTextBegin + (int)mHelpInfo.AwardTypes[i] - 1);
            int starNum = mHelpInfo.StarNums[i];
            // Every call replaces the rows added by earlier calls, and both Init and OnEnable
            // call this.
            GameObject obj = NGUITools.AddChild(gameObject, sourceObj);
            mAwardRows.Add(obj);

            obj.transform.localPosition = new Vector3(0, -StarBetweenY * i, 0f);
            HelpLabelAndStars sc = obj.GetComponent<HelpLabelAndStars>();
            sc.TextLabel.text = strDesc;

            GameObject[] stars = sc.Stars;
            // Activates the first starNum stars and hides the rest: starNum 3 with 5 stars shows
            // stars 0 to 2. A starNum above the star count shows them all.
            for (int j = 0; j < stars.Length; j++)
            {
                if (j < starNum)
                {
                    stars[j].SetActive(true);
                }
                else
                {
                    stars[j].SetActive(false);
                }
            }
        }
    }
}
