/*
 * Fills one slot of a role list. A valid role shows its profession name, level, name and login
 * image from the player table. Otherwise the slot hides those parts and shows a create-role prompt
 * instead. The loaded image name is kept in imageName so that a later empty call can release it.
 */
using UnityEngine;

public class RoleListNode : MonoBehaviour 
{
	public UITexture icon;
	public UILabel roleName;
	public UILabel occupation_name;
	public UILabel lv;
	public UILabel m_NewLbl;
	private string imageName;
	public GameObject box;
	public GameObject CreateRoleNode;

    //显示角色列表项
	public void SetData(long roleid, string playerName, int profession, int level, int bindFlag)
	{
		// An existing role needs a profession from 0 to 4 and a positive id; profession 5 or
		// roleid 0 falls to the empty-slot branch.
		if (profession <= 4 && profession >= 0 && roleid > 0)
		{
			CreateRoleNode.SetActive(false);
			if (box != null)
		    {
			    box.SetActive(true);
		    }
		    this.ShowNode();
            
			int row = Client.GetPlayerByProfession(profession);
			// Every player-table read in this class uses index row - 1.
			occupation_name.text = CDataMgr.Players.GetDataByNumber<string>(row-1, PlayerTableFiled.Name);
		    lv.text = string.Format("Lv {0}",level);
		    // Unless bindFlag is 1, the given name is replaced by the profession's table name.
		    if (bindFlag != 1)
		    {
				playerName = CDataMgr.Players.GetDataByNumber<string>(row - 1, PlayerTableFiled.Name);
		    }
		    roleName.text = playerName;
			imageName = CDataMgr.Players.GetDataByNumber<string>(row-1, PlayerTableFiled.LoginImg);
            icon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(imageName, icon);
		}else
		{
			icon.gameObject.SetActive(false);
			lv.gameObject.SetActive(false);
			roleName.gameObject.SetActive(false);
		    if (box != null)
		    {
			    box.SetActive(false);
		    }
			occupation_name.text = string.Empty;
			// The release is keyed by the imageName from the last filled call, and only happens
			// while a material is set.
			if (icon.material != null)
			{
				Singleton<TextureMgr>.Instance.ReleaseMaterial(imageName);
				icon.material = null;
			}
			
			CreateRoleNode.SetActive(true);
			
		}
		
		
	}

    private void ShowNode()
    {
        this.icon.gameObject.SetActive(true);
        this.roleName.gameObject.SetActive(true);
        this.occupation_name.gameObject.SetActive(true);
        this.lv.gameObject.SetActive(true);
    }
	
	public void SetCreateRoleData (int profession, bool show)
	{
		if (show) {
			int row = Client.GetPlayerByProfession(profession);
			imageName = CDataMgr.Players.GetDataByNumber<string>(row-1, PlayerTableFiled.LoginImg);
			icon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(imageName, icon);
		    occupation_name.text = CDataMgr.Players.GetDataByNumber<string>(row-1, PlayerTableFiled.Name);
	      if (m_NewLbl!=null)
        {
          // An IsNew value of 1 shows the badge, and any other value hides it.
          bool isNew = CDataMgr.Players.GetDataByNumber<int>(row-1, PlayerTableFiled.IsNew)==1;
          m_NewLbl.gameObject.SetActive(isNew);
        }
	  }else
	  {
        if (m_NewLbl != null)
        {
          Helper.SetGameObjVisible(m_NewLbl.gameObject,false);
        }
		if (icon.material != null)
		{
			// This branch releases by the current texture's name rather than by imageName.
			Singleton<TextureMgr>.Instance.ReleaseMaterial(icon.material.mainTexture.name);
			icon.material = null;
		}		
	  }
	}
	
	void OnDisable()
	{
		
	}
}
