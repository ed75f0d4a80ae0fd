/*
 * Builds the god weapon row from the GodWeapon table and exposes the live instance through a
 * static field. Start creates one child from the m_weapon prefab per record, and RefreshAnimation
 * replays the current weapon's animation on matching children. Visiable switches this object and
 * its camera, and while it is on, LateUpdate follows the page controller's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponController : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance returns null before Awake and after
    /// destruction.
    /// </summary>
    public static WeaponController m_self;
    public GameObject m_weapon;
    public Transform m_pageControllerTrans;

    public int offsetX = 240;

    public static WeaponController Instance()
    {
        return m_self;
    }

    public Camera m_camera;
    private bool working = true;
    void Awake()
    {
        m_self = this;
    }

    void OnDestroy()
    {
        m_self = null;
    }

	// Use this for initialization
	void Start () {
        int recordCount = CDataMgr.GodWeapon.GetRecordCount();
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < recordCount; i++)
        {
            // Spacing is offsetX, with one extra gap after every three records. With 240, indexes
            // 0 to 3 land at -240, 0, 240 and 720.
            pos.x = i * offsetX - offsetX;
            pos.x += (i / 3) * offsetX;

            int weaponId = CDataMgr.GodWeapon.GetDataByNumber<int>(i, WDB_GodWeapon.ID);
            string strName = CDataMgr.GodWeapon.GetDataByNumber<string>(i, WDB_GodWeapon.GWAnimation);
            List<net_protocol.PBGodSoul> souls = Client.GodWeaponMgr.GetGodSoulFromWeapon(weaponId);
            // A weapon with any god soul uses its effect clip instead of the plain animation; the
            // souls list must not be null.
            if (souls.Count > 0)
            {
                strName = CDataMgr.GodWeapon.GetDataByNumber<string>(i, WDB_GodWeapon.GWEffect);
            }
            GameObject go = NGUITools.AddChild(this.gameObject, m_weapon);
            go.transform.localPosition = pos;
            WeaponNewAvatar mAvatar = go.GetComponent<WeaponNewAvatar>();
            mAvatar.m_weaponID = weaponId;
            mAvatar.PlayAnimation(strName, Client.GodWeaponMgr.isExistWeapon(weaponId));
            go.GetComponent<WeaponUI>().SetData(weaponId, Client.GodWeaponMgr.isExistWeapon(weaponId));

        }
	}

    //神兵使用之后刷新动画接口
    public void RefreshAnimation()
    {
        int weaponId = Client.GodWeaponMgr.CurWeaponID;
        string strName = CDataMgr.GodWeapon.GetData<string>(weaponId, WDB_GodWeapon.GWAnimation);
        List<net_protocol.PBGodSoul> souls = Client.GodWeaponMgr.GetGodSoulFromWeapon(weaponId);
        if (souls.Count > 0)
        {
            strName = CDataMgr.GodWeapon.GetData<string>(weaponId, WDB_GodWeapon.GWEffect);
        }
        // Inactive children are not returned by this call, so hidden avatars are not refreshed.
        WeaponNewAvatar[] avatars = transform.GetComponentsInChildren<WeaponNewAvatar>();
        for(int i=0;i<avatars.Length;i++)
        {
            if (avatars[i].m_weaponID == weaponId)
            {
                avatars[i].PlayAnimation(strName, Client.GodWeaponMgr.isExistWeapon(weaponId));
            }
        }
    }

    public bool Visiable
    {
        set
        {
            working = value;
            // Turning off also deactivates this object, which stops LateUpdate until it is shown
            // again.
            gameObject.SetActive(working);
            m_camera.gameObject.SetActive(working);
        }
    }

    public void PosReset()
    {
        this.transform.localPosition = Vector3.zero;
    }

    void LateUpdate()
    {
        if (working)
        {
            // The position is copied only while the controller's x is nonzero; at exactly 0 the
            // last copied position stays, and PosReset returns it to zero.
            if (m_pageControllerTrans.localPosition.x != 0)
            {
                this.transform.localPosition = m_pageControllerTrans.localPosition;
            }
        }
    }
}
