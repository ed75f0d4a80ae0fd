/*
 * Requests equip-master data from the server when enabled and builds the panel when the reply
 * event arrives. OnEnable subscribes ShowEquipMaster and resets data before sending the request.
 * On disable it clears data, unsubscribes, destroys the panel and resets mSelf.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipMaster : MonoBehaviour 
{
	public string prefabName;
    private GameObject masterPanel;
	/// <summary>
	/// Set in OnEnable only if no instance holds it yet; OnDisable always resets it to null.
	/// </summary>
	public static EquipMaster mSelf = null;

	private MasterDataMgr m_MasterMgr;
	public MasterDataMgr MasterMgr {
		get {
			if (m_MasterMgr == null) {
				m_MasterMgr = new MasterDataMgr ();
			}
			return m_MasterMgr;
		}
		set {
			m_MasterMgr = value;
		}
	}

	void OnEnable()
	{
		if (mSelf == null) {
            mSelf = this;
        }
        Singleton<Client>.Instance.EquipMasterShow += new Client.OnEquipMasterShow(ShowEquipMaster);
        MasterMgr.InitData ();
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_EQUIP_MASTER_SHOW);
	}

	void OnDisable()
	{
        MasterMgr.Clear ();
        // A new delegate instance still unsubscribes, since delegates compare equal by target and
        // method.
        Singleton<Client>.Instance.EquipMasterShow -= new Client.OnEquipMasterShow(ShowEquipMaster);
        Destroy(masterPanel);
        mSelf = null;
	}

	void ShowEquipMaster(int resonanceLevel , List<MasterData> data)
	{
		MasterMgr.ResonanceLevel = resonanceLevel;
		int len = data.Count;
		MasterData newMaster;
		for (int i = 0; i < len; ++i)
		{
			newMaster = data[i];
			MasterMgr.AddMasterItem(newMaster);
		}
		InitMasterUI();
	}
    //adding master panel prefab
    void InitMasterUI()
    {
        // Loads the prefab at the path built from prefabName and parents it under this GameObject.
        masterPanel = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(prefabName)) as GameObject);
    }
}
