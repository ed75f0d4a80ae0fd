/*
 * Fills one effect row from the DragonDot table and Client.DragonMgr with its name, base value, a
 * green "+promote" text and ball colours. mEffectId keeps the last id, so RefreshCell can rebuild
 * the row.
 */
using UnityEngine;

public class DragonLeftDotCell : MonoBehaviour {

    public DragonBallCell DragonBall;
    public UILabel EffectNameLbl;
    public UILabel BaseEffectLbl;
    public UILabel PromoteLbl;
    public UILineFlowLayout LblLineFlow;
    public int mEffectId = 0;
    public void SetBaseCellInfo(int effectId)
    {
        mEffectId = effectId;
        EffectNameLbl.text = (string)CDataMgr.DragonDot.GetData(effectId, WDB_DragonDot.Name);
        BaseEffectLbl.text = Client.DragonMgr.GetBaseEffectNum(effectId).ToString();
        PromoteLbl.text = ColorOperation.MakeGreenColor("+" + Client.DragonMgr.GetPromoteEffectNum(effectId).ToString());
        // One colour per WDB_DragonDot.Colour column, each parsed at full alpha (1.0f).
        Color[] ballColor = new Color[WDB_DragonDot.Colour.Length];
        for (int i = 0; i < WDB_DragonDot.Colour.Length; i++)
        {
            ballColor[i] = ColorOperation.GetColorFromStr(
                (string)CDataMgr.DragonDot.GetData(effectId, WDB_DragonDot.Colour[i]), 1.0f);
        }
        DragonBall.BallColor = ballColor;
    }

    public void RefreshCell()
    {
        SetBaseCellInfo(mEffectId);
        // Layout runs after the label texts change.
        LblLineFlow.RefreshNow();
    }
}
