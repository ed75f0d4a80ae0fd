/*
 * Wraps a PBEquipView to supply the model names that show the local player wearing that view's
 * body and weapon items. When an item id is 0 or less, it falls back to the player's default body
 * or weapon asset. Actor comes from the Players table for the local player's profession, and
 * CheckValid accepts a view only if it is non-null and has at least one item.
 */
using net_protocol;

class RedEquipChangeData
{
    private PBEquipView mView;

	public RedEquipChangeData(PBEquipView view)
    {
        mView = view;
    }

    public int Actor
    {
        get
        {
            int professionId = Client.GetPlayerByProfession(Client.ClientRole.occupation);
            int actor = (int)CDataMgr.Players.GetData(professionId, PlayerTableFiled.Actor);
            return actor;
        }
    }

    public string BodyModel
    {
        get
        {
            if (mView.body_item_id > 0)
            {
                return new CEquipItem(mView.body_item_id).Const.GetEquipModel();
            }
            else
            {
                return RoleAvatar.GetPlayerAssetName(Client.ClientRole.occupation, PlayerTableFiled.Body);
            }
        }
    }

    public string WeaponModel
    {
        get
        {
			if (mView.weapon_item_id > 0)
			{
                return new CEquipItem(mView.weapon_item_id).Const.GetEquipModel();
                
			}
			else
			{
				return RoleAvatar.GetPlayerAssetName(Client.ClientRole.occupation, PlayerTableFiled.Weapon);
			}
        }
    }

    public static bool CheckValid(PBEquipView view)
    {
        if (view == null)
        {
            return false;
        }
        return view.body_item_id > 0 || view.weapon_item_id > 0;
    }
}
