/*
 * Opens either the throne battle view or the weapon list when this screen starts, and advances the
 * Client singleton every frame while it is active.
 */
using UnityEngine;

public class GodWeaponMainUI : MonoBehaviour {

    public GameObject m_WeaponList;
	// Use this for initialization
	void Start () {
        if (Singleton<Client>.Instance.IsOpenGwBattleMap)
        {
            WeaponController.Instance().Visiable = false;
            Client.DoUINodeShow("ThroneBattleUI", true);
            // The flag is cleared so that the next time this screen opens it shows the weapon
            // list.
            Singleton<Client>.Instance.IsOpenGwBattleMap = false;
        }
        else
        {
            if (m_WeaponList != null)
            {
                m_WeaponList.SetActive(true);
                WeaponController.Instance().Visiable = true;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        Singleton<Client>.Instance.Update();
	}
}
