/*
 * Page view cell for the fairy temple: shows the fairy's name and either the rank holder's name
 * and date or a not-owned panel. The fairy model comes from the shared avatar in
 * FairyTempleCellInfo, is put on a RoleAvatar layer picked from the fairy id, and is rendered by
 * the avatar's camera into a 270x270 RenderTexture shown through avatarTexture. OnDestroy releases
 * the texture and material, hides the avatar and destroys the model.
 */
using UnityEngine;

public class FairyTempleCell : BasePageViewCell
{
    public UILabel FairyNameLbl;
    public UILabel PlayerNameLbl;
    public UILabel DateLbl;
    public UITexture avatarTexture;
    public GameObject HavePanel;
    public GameObject NotHavePanel;

    private FairyTempleCellInfo mInfo;
    private RenderTexture mRt;
    private Material mMaterialForFairy;
    private GameObject m_Fairy;
    /// <summary>
    /// Number of RoleAvatar layers that fairy ids cycle through.
    /// </summary>
    int AvatarsCount = 4;

    public override void SetCellData(object fairyInfo)
    {
        mInfo = (FairyTempleCellInfo)fairyInfo;
        string fairyName = CDataMgr.Fairy.GetData<string>(mInfo.id, WDB_Fairy.Name);
        FairyNameLbl.text = fairyName;
        net_protocol.PBFairyRank rank = Singleton<Client>.Instance.FairyMgr.GetFairyRankInfo(mInfo.id);
        if (rank==null)
        {
            HavePanel.SetActive(false);
            NotHavePanel.SetActive(true);
        }
        else
        {
            HavePanel.SetActive(true);
            NotHavePanel.SetActive(false);
            PlayerNameLbl.text = rank.role_name;
            // Expects the year at characters 0 to 3, the month at 5 to 6 and the day at 8 to 9; a
            // shorter string makes Substring throw.
            DateLbl.text = string.Format(CDataMgr.GetText(47112), rank.date.Substring(0, 4), rank.date.Substring(5, 2), rank.date.Substring(8, 2));
        }
        // The cell can be given new data, so the previous model is removed at once before the next
        // is shown.
        if (m_Fairy != null)
        {
            DestroyImmediate(m_Fairy);
        }
        mInfo.avatar.gameObject.SetActive(true);
        m_Fairy = mInfo.avatar.ShowFairy(mInfo.id, false);       
        // Maps ids 1 to 4 onto RoleAvatar1 to RoleAvatar4 and then repeats, e.g. id 5 gives (4 %
        // 4) + 1 = 1.
        int layer = LayerMask.NameToLayer("RoleAvatar" + ((mInfo.id-1) % AvatarsCount + 1));

        SetLayerToTranAndGhilds(m_Fairy.transform, layer);
        SetRenderTextureToTexture();
    }

    /// <summary>
    /// Sets the layer on the whole hierarchy, depth first, so every renderer of the model ends up
    /// on it.
    /// </summary>
    private void SetLayerToTranAndGhilds(Transform tran,int layer)
    {
        if (tran.childCount > 0)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                Transform child = tran.GetChild(i);
                if (child!=null)
                {
                    SetLayerToTranAndGhilds(child, layer);
                }
            }
        }
        tran.gameObject.layer = layer;
    } 

    /// <summary>
    /// The texture and material are built once per cell and reused. If the avatar's camera lacks a
    /// Camera or Camera2D, nothing is created and avatarTexture keeps its old material.
    /// </summary>
    private void SetRenderTextureToTexture()
    {
        
        if (mRt == null)
        {
            Camera cameraForFairy = mInfo.avatar.m_CameraTrans.GetComponent<Camera>();
            EasyMotion2D.Camera2D cameraRoleScript = mInfo.avatar.m_CameraTrans.GetComponent<EasyMotion2D.Camera2D>();

            if (cameraForFairy == null ||cameraRoleScript==null)
            {
                return;
            }
            mRt = new RenderTexture(270, 270, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Default);

            // 设置信息
            mRt.name = base.gameObject.name;
            // HideAndDontSave keeps the texture out of the hierarchy and scene saving, so it has
            // to be destroyed by hand, as OnDestroy does.
            mRt.hideFlags = HideFlags.HideAndDontSave;

            // Camera设置成自动渲染RenderTexture
            cameraForFairy.targetTexture = mRt;
            cameraForFairy.enabled = true;
        }
        // 将原来的材质指定为RenderTexture的材质
       
        if (mMaterialForFairy == null)
        {
            mMaterialForFairy = new Material(Shader.Find("Unlit/Transparent Colored"));
            mMaterialForFairy.mainTexture = mRt;
            avatarTexture.material = mMaterialForFairy;
        }
    
    }

    void OnDestroy()
    {
        if (mRt != null)
        {
            Destroy(mRt);
            mRt = null;
        } 
        
        if (mMaterialForFairy != null)
        {
            Destroy(mMaterialForFairy);
            mMaterialForFairy = null;
        }
        if (mInfo != null && mInfo.avatar!=null)
        {
            mInfo.avatar.gameObject.SetActive(false);
        }
        if (m_Fairy!=null)
        {
            Destroy(m_Fairy);
        }
    }
}

/// <summary>
/// Data passed to SetCellData: the fairy id, -1 until set, and the avatar that renders it.
/// </summary>
public class FairyTempleCellInfo
{
    public FairyAndRoleAvatar avatar;
    public int id = -1;

    public FairyTempleCellInfo(int fairyId, FairyAndRoleAvatar fairyAvatar)
    {
        id = fairyId;
        avatar = fairyAvatar;
    }
}
