/*
 * SoulInfo holds one soul's id, card id, name and maximum star count. SoulLine shows that name in
 * the colour returned by SoulManager and activates the first MaxStar star children. When no colour
 * info is found, nothing changes and Info keeps its earlier value.
 */
using UnityEngine;

public class SoulInfo
{
    public int SoulId;
    public int CardID;
    public string Name;
    public int MaxStar;
}



public class SoulLine : MonoBehaviour
{
    public SoulInfo Info;
    public UILabel lbl_name;
    public UILineFlowLayout m_Stars;

    public void SetData(SoulInfo info)
    {
        CColorInfo colorInfo = Client.SoulManager.GetSoulGolorInfo(info.SoulId);
        if (colorInfo != null)
        {
            Info = info;
            lbl_name.text = info.Name;
            lbl_name.color = colorInfo.color;
            for (int i = 0; i < info.MaxStar; ++i)
            {
                GameObjectOperator.SetGameObjectActive(m_Stars.childrens[i].tran);
            }
        }
    }
}
