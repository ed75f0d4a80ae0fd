/*
 * Fills one arena opponent entry with rank, name, level and portrait, and highlights the entry
 * while it is pressed. On OnEnter it clears Client.PlayerList and sends an arena start request for
 * the player stored by Init. OnEnter does nothing until Init has run, and the portrait material is
 * released when the entry is destroyed.
 */
using net_protocol;
using UnityEngine;

public class PVPAsyncRoleInfo : MonoBehaviour
{
    public UILabel m_Rank;
    public UILabel m_NameLabel;
    public UILabel m_Level;
    public UITexture m_Role;

    public GameObject m_SelectObj;

    /// <summary>
    /// Null until Init runs; OnEnter checks it before sending.
    /// </summary>
    PlayerAttr m_Player;

    public void Init(PBArenaPlayer player)
    {
        m_Player = player.player;

        m_Rank.text = player.order.ToString();
        m_NameLabel.text = player.player.name;
        m_Level.text = "Lv" + player.player.level.ToString();
        string HeadImg =
            CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(player.player.occupation),
                PlayerTableFiled.HeadImg);
        // With no HeadImg entry in the table, the texture keeps whatever material it already had.
        if (!string.IsNullOrEmpty(HeadImg))
        {
            m_Role.material = Singleton<TextureMgr>.Instance.GetMaterialPath(HeadImg, m_Role,
                TextureMgr.TextureResizeType.ResizeBasedOnWidth, false, ".png", null);
        }
        // Turning the portrait object off and back on makes Unity run its disable and enable
        // handlers again after the material change.
        m_Role.gameObject.SetActive(false);
        m_Role.gameObject.SetActive(true);

        m_SelectObj.SetActive(false);
    }

    void OnPress()
    {
        m_SelectObj.SetActive(true);
    }

    void OnRelease()
    {
        m_SelectObj.SetActive(false);
    }

    void OnEnter()
    {
        if (m_Player == null)
        {
            return;
        }
        Client.PlayerList.Clear();
        CClientSendMessage.SendArenaStart(m_Player.role_id);
    }

    void OnDestroy()
    {
        if (m_Role != null)
        {
            m_Role.ReleaseSyncLoadMaterial();
        }
    }
}
