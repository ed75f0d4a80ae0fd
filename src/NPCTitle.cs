/*
 * Places a text label above an NPC and keeps it there each frame. SetTitle reparents the label
 * while keeping its local scale and rotation, chooses the text and optional art-font styling by
 * NPC type, stores the object to follow and reads a per-NPC height offset. Update then moves the
 * label above that object and hides it whenever the given sprite renderer reports itself culled.
 * Until SetTitle has stored a target, Update does nothing.
 */
using EasyMotion2D;
using UnityEngine;
using System;

public class NpcTitle : MonoBehaviour
{
    //获得Label
    public UILabel TitleLabel;

    GameObject m_Target;

    bool m_bUseArtFont;

    EasyMotion2D.SpriteRenderer modleObj;

    private int offsetY = 19;

    public void SetTitle(int type,GameObject go,EasyMotion2D.SpriteRenderer spriteRenderer, Transform parent,int npcID)
    {
        modleObj = spriteRenderer;
        // Setting the parent keeps the world transform, so the old local scale and rotation are
        // saved here and restored afterwards.
        Vector3 scale = transform.localScale;
        Quaternion rote = transform.localRotation;
        transform.parent = parent;
        transform.localScale = scale;
        transform.localRotation = rote;

        string title = string.Empty;
        m_bUseArtFont = false;

        // Default drawing depth; only the show-NPC case lowers it to 4.
        TitleLabel.depth = 9001;

        switch ((NPCTypes)type)
        {
            case NPCTypes.NT_Equip_Man: //装备商人
                title = CDataMgr.GetText(EClientText.E_CT_3028);
                break;
            case NPCTypes.NT_Diamond_Man://钻石商人
                title = CDataMgr.GetText(EClientText.E_CT_3027);
                m_bUseArtFont = true;
                break;
            case NPCTypes.NT_Map_Man:
                title = CDataMgr.GetText(EClientText.E_CT_3075);
                break;
            case NPCTypes.NT_Skill_Man://技能商人
                title = CDataMgr.GetText(EClientText.E_CT_3122);
                m_bUseArtFont = true;
                break;
            case NPCTypes.NT_Statuary:
                // Returning here leaves the text, the target and the offset untouched, so Update
                // does not start following this NPC.
                if (Client.CityStatus == null)
                {
                    return;
                }
                string npcIdStr = npcID.ToString();
                // The city index is the last decimal digit of the NPC id, e.g. npcID 1203 gives
                // index 3.
                int cityIndex = Convert.ToInt32(npcIdStr.Substring(npcIdStr.Length - 1));
                title = string.Format("{0}\n{1}",
                    Client.CityStatus[cityIndex].gateway_name, 
                    Client.CityStatus[cityIndex].role_name);
                break;
            case NPCTypes.NT_MercenaryClub:
                title = CDataMgr.GetText(30153);
                m_bUseArtFont = true;
                break;
            case NPCTypes.NT_ShowNpc:
                title = CDataMgr.NPC.GetData<string>(npcID, WDB_NpcField.Name);
                TitleLabel.depth = 4;
                break;
        }

        m_Target = go;

        TitleLabel.text = title;

        if (m_bUseArtFont)
        {
            TitleLabel.TopColor = ColorOperation.TopColor;
            TitleLabel.BottomColor = ColorOperation.BottomColor;
            TitleLabel.TrueTypeFont = UIFont.ArtFont;
            TitleLabel.FontSpacingX = 5;
        }

        // The offset is read after the switch and replaces the initial 19 in every case except the
        // early return above.
        offsetY = CDataMgr.NPC.GetData<int>(npcID, WDB_NpcField.Title_Height);
    }

    void Update()
    {
        if (m_Target != null)
        {
            Vector3 pos = m_Target.transform.position;

            // The label sits 200 units above the target plus the per-NPC offset, at a fixed z of
            // 1.
            pos.y += 200f;
            pos.y += offsetY;
            pos.z = 1f;
            transform.position = pos;

            if(modleObj!=null && TitleLabel!=null)
            {
                // The active flag is written only when it differs from the culling state, not on
                // every frame.
                if(TitleLabel.active != !modleObj.IsCulled)
                {
                    TitleLabel.active = !modleObj.IsCulled;
                }
            }
        }
    }
}
