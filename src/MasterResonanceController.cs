/*
 * Displays the equipment-master resonance panel: twelve level markers lit up to the current tier,
 * the current resonance level text, and up to three bonus lines from that tier's table row. Start
 * maps the stored resonance level to a tier id by scanning the extra table and draws once. While
 * enabled, the client's resonance-level event stores the new level, maps it the same way, lights
 * that tier's marker with a short effect and redraws.
 */
using UnityEngine;
using System.Collections;

public class MasterResonanceController : MonoBehaviour
{
    public GameObject[] attr;    // 所有属性 共计3个最大
    /// <summary>
    /// Level markers indexed from zero; marker i is lit when i is below the tier id, so tier 3
    /// lights markers 0 to 2.
    /// </summary>
    public UIChoiceButton[] items;
    public UILabel curResonanceLbl;
    public UILabel extraTishi;

    void OnEnable()
    {
        Singleton<Client>.Instance.EquipMasterResonanceLevel += EquipMasterResonanceLevel;
    }
	void Start () {
        // init
        int targetLv = -1;
        for (int i = 0; i < CDataMgr.EquipMasterExtra.GetRecordCount(); i++)
        {
            int resLev = CDataMgr.EquipMasterExtra.GetDataByNumber<int>(i, WDB_MasterExtraField.ResonanceLevel);
            if (resLev == EquipMaster.mSelf.MasterMgr.ResonanceLevel)
            {
                targetLv = CDataMgr.EquipMasterExtra.GetDataByNumber<int>(i, WDB_MasterExtraField.LvID);
                break;
            }
        }

        for (int i = 0; i < 12; i++)
        {
            if (i < targetLv)
            {
                items[i].IsActive = true;
            }
            else
            {
                items[i].IsActive = false;
            }
        }

        RefreshUI(targetLv);
	}

    /// <summary>
    /// curLev is a tier id (LvID) used as the extra-table key, not the raw resonance level; a
    /// resonance level of zero or below shows the hint label instead and hides all bonus rows.
    /// </summary>
    void RefreshUI(int curLev)
    {
        if (EquipMaster.mSelf.MasterMgr.ResonanceLevel > 0)
        {
            extraTishi.gameObject.SetActive(false);
            curResonanceLbl.gameObject.SetActive(true);
            curResonanceLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_30006), EquipMaster.mSelf.MasterMgr.ResonanceLevel);
            int attrIndex = 0;
            WDBSheetLine extraLine = CDataMgr.EquipMasterExtra.GetData(curLev);
            if (extraLine != null)
            {
                // Each effect id is looked up in the buffer table; an empty description skips that
                // slot and visible rows are packed from index 0. Example: effect 0 empty, effects
                // 1 and 2 set fills attr[0] and attr[1] and hides attr[2].
                string statement0 = CDataMgr.MBuffers.GetData<string>(extraLine.GetData<int>(WDB_MasterExtraField.Effect0), 1);
                if (!string.IsNullOrEmpty(statement0))
                {
                    int number0 = extraLine.GetData<int>(WDB_MasterExtraField.Num0);
                    attr[attrIndex].SetActive(true);
                    // Description and bonus each sit in their own NGUI inline color tag closed by
                    // [-]; a bonus of 50 is shown as " +50" after the description.
                    attr[attrIndex].GetComponentInChildren<UILabel>().text = string.Format("[fff8e7]{0}[-]", statement0) + string.Format(" [03cf0b]+{0}[-]",number0);
                    attrIndex++;
                }

                string statement1 = CDataMgr.MBuffers.GetData<string>(extraLine.GetData<int>(WDB_MasterExtraField.Effect1), 1);
                if (!string.IsNullOrEmpty(statement1))
                {
                    int number1 = extraLine.GetData<int>(WDB_MasterExtraField.Num1);
                    attr[attrIndex].SetActive(true);
                    attr[attrIndex].GetComponentInChildren<UILabel>().text = string.Format("[fff8e7]{0}[-]", statement1) + string.Format(" [03cf0b]+{0}[-]", number1);
                    attrIndex++;
                }

                string statement2 = CDataMgr.MBuffers.GetData<string>(extraLine.GetData<int>(WDB_MasterExtraField.Effect2), 1);
                if (!string.IsNullOrEmpty(statement2))
                {
                    int number2 = extraLine.GetData<int>(WDB_MasterExtraField.Num2);
                    attr[attrIndex].SetActive(true);
                    attr[attrIndex].GetComponentInChildren<UILabel>().text = string.Format("[fff8e7]{0}[-]", statement2) + string.Format(" [03cf0b]+{0}[-]", number2);
                    attrIndex++;
                }
            }

            if (attrIndex < attr.Length)
            {
                for (int i = attrIndex; i < attr.Length; i++)
                {
                    if (i >= 0)
                    {
                        attr[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            curResonanceLbl.gameObject.SetActive(false);
            extraTishi.gameObject.SetActive(true);
            for (int i = 0; i < attr.Length; i++)
            {
                attr[i].SetActive(false);
            }
        }        
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.EquipMasterResonanceLevel -= EquipMasterResonanceLevel;
    }

    void EquipMasterResonanceLevel(int resonanceLevel)
    {
        EquipMaster.mSelf.MasterMgr.ResonanceLevel = resonanceLevel;
        // current level
        int curLev = 0;
        for (int i = 0; i < CDataMgr.EquipMasterExtra.GetRecordCount(); i++)
        {
            int resLev = CDataMgr.EquipMasterExtra.GetDataByNumber<int>(i, WDB_MasterExtraField.ResonanceLevel);
            if (resLev == resonanceLevel)
            {
                curLev = CDataMgr.EquipMasterExtra.GetDataByNumber<int>(i, WDB_MasterExtraField.LvID);
                break;
            }
        }

        items[curLev - 1].IsActive = true;
        StartCoroutine(PlayEffect(items[curLev - 1].transform));
        RefreshUI(curLev);
    }

    /// <summary>
    /// Spawns the merge animation prefab as a sibling of the slot, at the slot's local position
    /// with unit scale, then destroys it after two seconds.
    /// </summary>
    IEnumerator PlayEffect(Transform slot)
    {
        GameObject gPrefab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
        Transform initTrans = gPrefab.transform;
        GameObject gObject = (GameObject)GameObject.Instantiate(gPrefab, initTrans.position, initTrans.rotation);
        gObject.transform.parent = slot.parent;
        gObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);        
        gObject.transform.localPosition = slot.localPosition;

        yield return new WaitForSeconds(2.0f);
        Destroy(gObject);
    }
}
