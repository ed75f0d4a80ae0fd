using UnityEngine;

/// <summary>
/// The star resonance of the equipment: once every slot holds equipment (FullEquip) of the quality
/// the resonance asks (no OrangeEquip below it), the highest resonance row whose step level the
/// lowest step of the slots (stepleves) reaches is shown; a click tells what it gives.
/// </summary>
public class EquipStarResonateBtn : MonoBehaviour
{
    public bool FullEquip = false;
    public bool OrangeEquip = false;
    public int stepleves = 0;
    public UISprite Icon;
    public UILabel LevelLabel;

    private int mResonateId = -1;

    public void GetMinLevel()
    {
        mResonateId = -1;
        int level = 0;
        if (FullEquip && !OrangeEquip)
        {
            WDBData data = CDataMgr.EStarResonate;
            for (int i = 0; i < data.GetRecordCount(); ++i)
            {
                int step = data.GetDataByNumber<int>(i, WDB_EquipStarResonate.StepLevel);
                if (step <= stepleves && step >= level)
                {
                    level = step;
                    mResonateId = data.GetDataByNumber<int>(i, WDB_EquipStarResonate.ID);
                }
            }
        }
        LevelLabel.text = level.ToString();
        if (mResonateId > 0)
        {
            Icon.spriteName = CDataMgr.EStarResonate.GetData<string>(mResonateId, WDB_EquipStarResonate.Icon);
        }
    }

    void OnClick()
    {
        if (mResonateId > 0)
        {
            Client.DoTishiCentre(0, CDataMgr.EStarResonate.GetData<string>(mResonateId, WDB_EquipStarResonate.Dec), 1);
        }
    }
}
