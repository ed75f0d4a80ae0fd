/*
 * Shows a role summary panel. The Power, RoleLevel and RoleName setters store the value and
 * immediately rewrite the matching NGUI label. Helpers load the role's head material and build a
 * player model from the player table.
 */
using UnityEngine;

public class RoleInfo : MonoBehaviour
{
    private int mPower;
    public int Power
    {
        get { return mPower; }
        set
        {
            mPower = value;
            // The label fields must be assigned before any setter runs, or the setter throws.
            power_lbl.text = mPower.ToString();
        }
    }
    private int mRoleLevel;
    public int RoleLevel
    {
        get { return mRoleLevel; }
        set
        {
            mRoleLevel = value;
            // Wrapped in an NGUI colour tag, so level 5 shows "Lv5 " in that colour.
            role_level_lbl.text = string.Format("[fff8e7]Lv{0} [-]", mRoleLevel);
        }
    }
    private string mRoleName;
    public string RoleName
    {
        get { return mRoleName; }
        set
        {
            mRoleName = value;
            role_name_lbl.text = string.Format("[fff8e7]{0} [-]", mRoleName);
        }
    }

    public UILabel power_lbl;
    public UILabel role_level_lbl;
    public UILabel role_name_lbl;
    public UITexture role_head;



    public void SetRoleIcon(int id)
    {
        // The table row is chosen from the local role's occupation through the client's profession
        // mapping.
        WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(Client.ClientRole.occupation));
        if (line != null)
        {
            role_head.material = Singleton<TextureMgr>.Instance.GetMaterialPath(line.GetData<string>(PlayerTableFiled.HeadImg), role_head);
        }
    }


    public ModelPlayer CreatePlayerModel(int id)
    {
        if (id > 0 && CDataMgr.Players != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(id);
            if (line != null)
            {
                ModelPlayer player = new ModelPlayer();
                player.LoadConfig(CDataMgr.Players, line);
                return player;
            }
        }
        // Returns null for a non-positive id, a missing player table or a missing row.
        return null;
    }


    private void OpenPerson()
    {
        Client.DoOpenUI(null, "RoleUI");
    }
}
