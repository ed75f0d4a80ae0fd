/*
 * Refreshes the player's name, level and head image each time the object is enabled, reading the
 * attributes held by Client.PvStrideMgr.
 */
using UnityEngine;

public class PvsRoleInfoController : MonoBehaviour
{

    public UILabel Lbl_Name;
    public UILabel LblLevel;
    public UITexture RoleHeadTexture;

    void OnEnable()
    {
        InitRoleData();
    }

    void InitRoleData()
    {
        // If the battle data or its player attributes are null, the labels and texture keep their
        // old contents.
        if (Client.PvStrideMgr.Pvs_IntegralBattleData != null && Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr != null)
        {
            Lbl_Name.text = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.name;
            LblLevel.text = "Lv " + Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.level.ToString();
            // The occupation maps to a player table id whose HeadImg entry names the texture.
            int id = Client.GetPlayerByProfession(Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.occupation);
            string headImg = CDataMgr.Players.GetData<string>(id, PlayerTableFiled.HeadImg);
            RoleHeadTexture.material = Singleton<TextureMgr>.Instance.GetMaterialPath(headImg, RoleHeadTexture, TextureMgr.TextureResizeType.ResizeBasedOnWidth); 
        }
    }

}
