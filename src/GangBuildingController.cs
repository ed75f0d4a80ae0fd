/*
 * Drives one gang building's visible parts and fills the shared upgrade panel for it. SetCategory
 * must set a category before LoadNdb succeeds, and until LoadNdb succeeds RefreshInfo, ShowResult
 * and OnClick do nothing. RefreshInfo takes the server's building data, shows as many parts as the
 * building level and animates parts gained in an upgrade. ShowResult writes level, description,
 * gang level cap and cost into the panel and wires the ok button to send an upgrade request for
 * the current category only when every requirement holds.
 */
using net_protocol;
using UnityEngine;

public class GangBuildingController : MonoBehaviour
{
    public GangBuildingNodeDisable[] building_parts;
    public GangSkillResultController result;
    public SelectBuildingDelegate OnSelectBuilding;
    /// <summary>
    /// Set only by LoadNdb; gates refresh, panel display and clicks.
    /// </summary>
    private bool bNdbLoaded;
    /// <summary>
    /// -1 means no category yet, which makes LoadNdb fail.
    /// </summary>
    private int category = -1;
    private int level;

    /// <summary>
    /// Returns false and leaves the loaded flag unset while the category is still -1, so
    /// SetCategory has to come first.
    /// </summary>
    public bool LoadNdb()
    {
        if (category == -1)
        {
            return false;
        }
        this.bNdbLoaded = true;
        return true;
    }

    public void SetCategory(int category)
    {
        this.category = category;
    }

    public void RefreshInfo(S2CGangBuilding buildInfo, bool upgrade)
    {
        if (!this.bNdbLoaded)
        {
            return;
        }
        this.category = buildInfo.building_category;
        // The previous level is kept to tell which parts are new in this upgrade.
        int oldLevel = this.level;
        this.level = buildInfo.building_level;
        for (int i = 0; i < this.building_parts.Length; i++)
        {
            GangBuildingNodeDisable disable = this.building_parts[i];
            // Parts with index below the level are shown. For example, old level 1 and new level 3
            // with upgrade set enables parts 0 to 2 and pulses parts 1 and 2.
            if (i < this.level)
            {
                // The flag is set before activation because GangBuildingNodeDisable.OnEnable
                // deactivates the object again while its flag is false.
                disable.DoEnable();
                disable.gameObject.SetActive(true);
                if (upgrade && (i >= oldLevel))
                {
                    // Scales the part toward 1.5 times its current local scale over 0.5 seconds;
                    // ping-pong style makes it swing back and forth.
                    TweenScale scale = TweenScale.Begin(disable.gameObject, 0.5f, disable.gameObject.transform.localScale * 1.5f);
                    scale.style = UITweener.Style.PingPong;
                }
            }
            else
            {
                disable.DoDisable();
                disable.gameObject.SetActive(false);
            }
        }
        if (upgrade)
        {
            this.ShowUpgradeEffect();
        }
    }

    /// <summary>
    /// Shows the building sections of the panel and hides the skill section without filling any
    /// text; unlike ShowResult it ignores the loaded flag.
    /// </summary>
    public void EnableResult()
    {
        this.result.note.gameObject.SetActive(true);
        this.result.descTitle.DoEnable();
        this.result.descTitle.gameObject.SetActive(true);
        this.result.buildingRequestNode.DoEnable();
        this.result.buildingRequestNode.gameObject.SetActive(true);
        this.result.skillRequestNode.DoDisable();
        this.result.skillRequestNode.gameObject.SetActive(false);
    }

    public void ShowResult()
    {
        if (!this.bNdbLoaded)
        {
            return;
        }
        this.result.buildingRequestNode.DoEnable();
        this.result.buildingRequestNode.gameObject.SetActive(true);
        this.result.skillRequestNode.DoDisable();
        this.result.skillRequestNode.gameObject.SetActive(false);
        this.result.SetBuildingIcon();
        // The format text receives the current building level.
        this.result.level.text = string.Format(CDataMgr.GetText(0x20b5), this.level);
        this.result.note.gameObject.SetActive(true);
        // Level below 1 is treated as not yet built, which picks a different note.
        if (this.level < 1)
        {
            this.result.note.text = CDataMgr.GetText(0x20b3);
        }
        else
        {
            this.result.note.text = CDataMgr.GetText(0x20b4);
        }
        this.result.descTitle.DoEnable();
        this.result.descTitle.gameObject.SetActive(true);
        this.result.desc.transform.localPosition = this.result.descBuildingPos.localPosition;
        int fieldIdx = -1;
        // If a column lookup fails the method returns here, leaving the rest of the panel and the
        // ok button as they were.
        if (!CDataMgr.GangBuildDesc.GetFieldByName("Desc", out fieldIdx))
        {
            return;
        }
        // Description and name rows are indexed by the building category.
        this.result.desc.text = CDataMgr.GangBuildDesc.GetData<string>(this.category, fieldIdx);
        if (!CDataMgr.GangBuildDesc.GetFieldByName("Name", out fieldIdx))
        {
            return;
        }
        this.result.name.text = CDataMgr.GangBuildDesc.GetData<string>(this.category, fieldIdx);
        bool enable = true;
        // The gang's own level is the cap, and the building must stay below it to be upgraded.
        this.result.levelMax.text = GangSenceController.mSelf.GangMgr.CurGang.gang_level.ToString();
        if (GangSenceController.mSelf.GangMgr.CurGang.gang_level <= this.level)
        {
            this.result.levelMax.color = Color.red;
            enable = false;
        }
        else
        {
            this.result.levelMax.color = Color.white;
        }
        int cost = 0;
        if (!CDataMgr.GangBuild.GetFieldByName("money", out fieldIdx))
        {
            return;
        }
        // Cost comes from the row for the next level, e.g. level 4 reads row 5. With no such row,
        // cost stays 0 and the panel shows "--" with the button disabled.
        if (CDataMgr.GangBuild.GetData(this.level + 1) != null)
        {
            cost = CDataMgr.GangBuild.GetData<int>(this.level + 1, fieldIdx);
        }
        this.result.requestMoney.text = cost.ToString();
        if (cost == 0)
        {
            this.result.requestMoney.text = "--";
            this.result.requestMoney.color = Color.white;
            enable = false;
        }
        else if (GangSenceController.mSelf.GangMgr.CurGang.gang_exp < cost)
        {
            this.result.requestMoney.color = Color.red;
            enable = false;
        }
        else
        {
            this.result.requestMoney.color = Color.white;
        }
        this.result.tuanMoney.text = GangSenceController.mSelf.GangMgr.CurGang.gang_exp.ToString();
        // Upgrading also needs a gang level from 3 to 9 inclusive and a building level below the
        // gang level, so a gang at level 10 can never upgrade here.
        if (((GangSenceController.mSelf.GangMgr.CurGang.gang_level < 3) || (GangSenceController.mSelf.GangMgr.CurGang.gang_level >= 10)) || (this.level >= GangSenceController.mSelf.GangMgr.CurGang.gang_level))
        {
            enable = false;
        }
        // When enable is false the button is disabled and its click does nothing; otherwise it
        // is enabled and wired to send the upgrade.
        if (!enable)
        {
            UIImageButton okButton = this.result.ok_btn.gameObject.GetComponent<UIImageButton>();
            okButton.enable = false;
            Button.SetDelegateToButton(this.result.ok_btn.gameObject, delegate {
            });
        }
        else
        {
            UIImageButton okButton = this.result.ok_btn.gameObject.GetComponent<UIImageButton>();
            okButton.enable = true;
            Button.SetDelegateToButton(this.result.ok_btn.gameObject, delegate {
                this.SendUpgradeBuinding();
            });
        }
        // An unbuilt building (level below 1) gets a different button caption from a built one.
        if (this.level < 1)
        {
            this.result.ok_btn.SetText(CDataMgr.GetText(0x20bf));
        }
        else
        {
            this.result.ok_btn.SetText(CDataMgr.GetText(0x20c0));
        }
    }

    /// <summary>
    /// Sends the current category together with the gang manager.
    /// </summary>
    private void SendUpgradeBuinding()
    {
        CClientSendMessage.SendGangBuildingUpgrade(this.category, GangSenceController.mSelf.GangMgr);
    }

    /// <summary>
    /// Click handler; runs the selection callback only once data is loaded and a callback is
    /// assigned.
    /// </summary>
    private void OnClick()
    {
        if (!this.bNdbLoaded)
        {
            return;
        }
        if (this.OnSelectBuilding != null)
        {
            this.OnSelectBuilding();
        }
    }

    /// <summary>
    /// Floats a green text tip anchored on the panel's ok button.
    /// </summary>
    private void ShowUpgradeEffect()
    {
        GameObject parent = this.result.ok_btn.gameObject;
        TextTip.Add("Prefab/UI/TextTip", parent, CDataMgr.GetText(0x20c3), Color.green, Vector3.zero);
    }

    public delegate void SelectBuildingDelegate();
}
