/*
 * Holds a soul monster's data and handles its click. SoulMonserInfo carries the session, soul,
 * monster and placement values, which Init stores together with the model and scale. A click on a
 * monster whose name plate shows the delete flag asks for confirmation with a cost taken from the
 * ghost config, based on how many optional souls the contract holds, and sends an eject request on
 * confirm. Otherwise, the click fills and shows the soul info panel.
 */
using System;
using EasyMotion2D;
using UnityEngine;

public class SoulMonserInfo
{
    public int SessionID;
    public int SoulID;
    public int MonsterID;
    public string Name;
    public float Height;
    public float Pos_X;
    public float Pos_Y;
    public int star;
    public int Level;
}

public class SoulMonster : CityObject
{
    public ModelGameObject      Mo;
    public SoulMonserInfo       MonsterInfo;

    public string StrClip1 = null;
    public string StrClip2 = null;
    public string StrClip3 = null;

    public float Scale;
    public bool Select = false;
    public int state = 0;

    /// <summary>
    /// Only stores the references. No rendering or positioning happens here.
    /// </summary>
    public void Init(ModelGameObject mo, SoulMonserInfo info, float scale)
    {
        Mo = mo;
        MonsterInfo = info;
        Scale = scale;
    }

	private void OnClick()
    {
        // Without a MainUIPanel to host the message box, the click is ignored.
        GameObject objParent = GameObject.Find("MainUIPanel");
        if (objParent == null)
        {
            return;
        }
        MessageBox mbox = new MessageBox();
        if (Mo.CNpcName != null && Mo.CNpcName.ShowDelFlag == true)
        {
            // With fewer than three optional souls, clicks on the delete path do nothing.
            if (Client.SoulManager.SoulContract.optional_souls.Count < 3)
            {
                return;
            }

            string strMsg = CDataMgr.GetText(EClientText.E_CT_10300);
            int nGold = 0;
            int index = 0;
            WDBSheetLine line = CDataMgr.GhostConfig.GetData(1);
            if (line != null)
            {
                // Four souls use the KickFirst cost and its own message, and three souls use
                // KickSecond. Any larger count keeps the default message with a gold cost of 0.
                if (Client.SoulManager.SoulContract.optional_souls.Count == 4)
                {
                    if (CDataMgr.GhostConfig.GetFieldByName("KickFirst", out index))
                    {
                        nGold = line.GetData<int>(index);
                        strMsg = CDataMgr.GetText(EClientText.E_CT_10326);
                    }
                }
                else if (Client.SoulManager.SoulContract.optional_souls.Count == 3)
                {
                    if (CDataMgr.GhostConfig.GetFieldByName("KickSecond", out index))
                    {
                        nGold = line.GetData<int>(index);
                        strMsg = CDataMgr.GetText(EClientText.E_CT_10300);
                    }
                }
            }

            // The chosen text receives the gold cost as its first argument and the soul's coloured
            // name as its second.
            strMsg = string.Format(strMsg, nGold, new CItem(MonsterInfo.SoulID, 0).ConstGhost.GetColorName());
            mbox.Show(strMsg, objParent, 
            delegate 
            {
                // The eject request is sent only from the confirm callback and is keyed by the
                // monster's SessionID.
                CClientSendMessage.SendSoulEject(MonsterInfo.SessionID);
            }, null);
        }
        else if (SoulControl.mSoulSelf != null && SoulControl.mSoulSelf.SInfo != null)
        {
            // 点击灵蝶出现面板
            SoulControl.mSoulSelf.SInfo.SetMonsterInfo(MonsterInfo.SoulID, MonsterInfo.Level, true);
            SoulControl.mSoulSelf.SInfo.gameObject.SetActive(true);
        }
	}

    void OnDestroy()
    {
        // Drops the model reference when the component is destroyed.
        Mo = null;
    }
}
