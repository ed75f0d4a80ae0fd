/*
 * Drives the award guide entries, whose pending counts live in the client's AwardGuideDic, keyed
 * by the award ID as a string. AwardGuideCell reads the award table row for an ID and hides itself
 * when the player's level is too low. Otherwise it shows the title, icon, count and an optional
 * particle, and on click opens the award node and selects that award in AwardUI. AwardCountFlag
 * toggles a corner marker from the same dictionary and refreshes when the client reports a release
 * for its min type.
 */
using System;
using System.Collections;
using UnityEngine;

public class AwardCountFlag : MonoBehaviour
{
    public GameObject mCorner;

    [HideInInspector]
    public int m_MiniType;

    [HideInInspector]
    public int m_ID;

    private void OnEnable()
    {
        Singleton<Client>.Instance.ReleaseAwardGainItem += new Client.OnReleaseAwardGainItem(this.ReleaseGain);
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.ReleaseAwardGainItem -= new Client.OnReleaseAwardGainItem(this.ReleaseGain);
    }

    public void RefreshCountFlag()
    {
        AwardCell awardCell;
        // A missing entry and a count of zero both hide the corner; only a positive count shows
        // it.
        Singleton<Client>.Instance.AwardGuideDic.TryGetValue(this.m_ID.ToString(), out awardCell);
        if (awardCell != null)
        {
            if (awardCell.count > 0)
            {
                this.mCorner.SetActive(true);
            }
            else
            {
                this.mCorner.SetActive(false);
            }
        }
        else
        {
            this.mCorner.SetActive(false);
        }
    }

    private void ReleaseGain(int minType)
    {
        // Flags of other min types ignore the event.
        if (minType == this.m_MiniType)
        {
            this.RefreshCountFlag();
        }
    }
}

public class AwardCell
{
    public int ID;

    public int minType;

    public int count;
}

public class AwardGuideCell : MonoBehaviour
{
    [HideInInspector]
    public int ID = -1;

    public GameObject countObj;

    public UILabel title;

    public UISprite icon;

    public AwardMinType m_MinType;

    private GameObject mParticleEffect;

    public IEnumerator WaitToAddParticle(string name)
    {
        // Yielding 1 waits one frame before the particle is created.
        yield return 1;
        // The particle is parented to this cell's parent rather than the cell, so OnDestroy has to
        // remove it explicitly.
        GameObject effect = NGUITools.AddParticleByName(name, base.transform.parent.gameObject);
        this.mParticleEffect = effect;
        this.mParticleEffect.transform.position = base.transform.position;
        Vector3 pos = this.mParticleEffect.transform.localPosition;
        // Moves the particle 7 local units below the cell's world position.
        pos.y -= 7f;
        this.mParticleEffect.transform.localPosition = pos;
        yield break;
    }

    private void OnDestroy()
    {
        if (this.mParticleEffect != null)
        {
            UnityEngine.Object.Destroy(this.mParticleEffect);
        }
    }

    /// <summary>
    /// Returns false for ID -1, for an ID absent from AwardGuideDic, and when the role level is
    /// below ShowLv, for example ShowLv 20 at level 15. In that last case the cell is also hidden.
    /// </summary>
    public bool SetDataWithID(GameObject awardNode, int m_id)
    {
        if (m_id != -1)
        {
            if (Singleton<Client>.Instance.AwardGuideDic.ContainsKey(m_id.ToString()))
            {
                WDBSheetLine data = CDataMgr.DB_Award.GetData(m_id);
                if (data != null)
                {
                    this.ID = m_id;
                    int dataBase2 = data.GetData<int>(WDB_AwardTableField.ShowLv);
                    if (Client.ClientRole.level < dataBase2)
                    {
                        base.gameObject.SetActive(false);
                        return false;
                    }
                    this.m_MinType = (AwardMinType)data.GetData<int>(WDB_AwardTableField.MinRewardType);
                    this.title.text = data.GetData<string>(WDB_AwardTableField.Name);
                    this.countObj.SetActive(false);
                    this.icon.spriteName = data.GetData<string>(WDB_AwardTableField.RewardIcon);
                    string dataBase2str = data.GetData<string>(WDB_AwardTableField.EffectId);
                    // Any earlier particle is removed before a new one starts, so reusing the cell
                    // does not stack effects.
                    if (this.mParticleEffect != null)
                    {
                        UnityEngine.Object.Destroy(this.mParticleEffect);
                    }
                    if (!string.IsNullOrEmpty(dataBase2str))
                    {
                        base.StartCoroutine(this.WaitToAddParticle(dataBase2str));
                    }
                    AwardCell awardCell;
                    Singleton<Client>.Instance.AwardGuideDic.TryGetValue(m_id.ToString(), out awardCell);
                    this.countObj.SetActive(true);
                    if (awardCell.count <= 0)
                    {
                        this.countObj.SetActive(false);
                    }
                    else
                    {
                        this.countObj.GetComponentInChildren<UILabel>().text = awardCell.count.ToString();
                    }
                    // The click handler captures this row and the awardNode passed in this call.
                    Button.SetDelegateToButton(base.gameObject, delegate()
                    {
                        awardNode.SetActive(true);
                        AwardUI.mSelf.ChooseAward((AwardMaxType)data.GetData<int>(WDB_AwardTableField.Type), this.m_MinType);
                    });
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }
}
