/*
 * Fills one achievement row from an AchiDataClient record. Name, description and award points are
 * read straight from the record, and the finished flag picks the status text, the point background
 * sprite, the enabled or disabled icon and the label colors.
 */
using UnityEngine;

public class AchiOneController : MonoBehaviour
{
    public UISprite achi_icon;
    public UILabel achi_name;
    public UILabel achi_desc;
    public UILabel achi_finished;
    public UILabel achi_point;
    public UISprite achi_point_bg;

    public string achi_point_bg_open;
    public string achi_point_bg_closed;

    public Color lable_finished;
    public Color lable_doing;

    public void SetData(AchiDataClient data)
    {
        achi_name.text = (string)data.GetData(WDB_Achi.Name);
        achi_desc.text = (string)data.GetData(WDB_Achi.Desc);
        // The award point value is cast to int, so the record must hold an int under this key.
        achi_point.text = ((int)data.GetData(WDB_Achi.AwardAchiPoint)).ToString();
        // Both branches set the same six properties, so a reused row switches between the finished
        // and in-progress looks with nothing left over from the earlier state.
        if (data.finished)
        {
            achi_finished.text = CDataMgr.GetText(EClientText.E_CT_5200);
            achi_point_bg.spriteName = achi_point_bg_open;
            achi_icon.spriteName = (string)data.GetData(WDB_Achi.IconEnable);
            achi_name.color = lable_finished;
            achi_desc.color = lable_finished;
            achi_finished.color = lable_finished;
        }
        else
        {
            achi_finished.text = CDataMgr.GetText(EClientText.E_CT_5201);
            achi_point_bg.spriteName = achi_point_bg_closed;
            achi_icon.spriteName = (string)data.GetData(WDB_Achi.IconDisable);
            achi_name.color = lable_doing;
            achi_desc.color = lable_doing;
            achi_finished.color = lable_doing;
        }
    }
}
