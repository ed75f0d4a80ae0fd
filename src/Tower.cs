/*
 * Shows one tower floor. Once its background texture is available, Update sizes the background
 * sprite to the texture's pixel size and raises it by half its height. A click asks for
 * confirmation before entering that floor's room scene.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 塔防层级类
/// </summary>
public class Tower : MonoBehaviour
{
    public UISprite NameSpr;

    public UILabel lbl_name;
    public UISprite BackSpr;

    #region Property

    private St_Tower mTower;
    private bool m_bInit = false;

    #endregion


    #region Function

    public St_Tower STower
    {
        get { return mTower; }
        set { mTower = value; }
    }

    #endregion
    #region event

    private void Update()
    {
        //只需要计算一次
        Texture2D tex = BackSpr != null ? BackSpr.mainTexture as Texture2D : null;
        // m_bInit makes the resize run only once; until mainTexture is a Texture2D, it is retried
        // each frame.
        if (tex != null && BackSpr != null && !m_bInit)
        {
            // The outer UV fraction times the texture size gives pixels, e.g. a width of 0.5 on a
            // 256-pixel texture scales to 128.
            float w = Mathf.Abs(BackSpr.outerUV.width * tex.width);
            float h = Mathf.Abs(BackSpr.outerUV.height * tex.height);
            float z = BackSpr.gameObject.transform.localScale.z;
            BackSpr.gameObject.transform.localScale = new Vector3(w, h, z);
            w = BackSpr.gameObject.transform.localPosition.x;
            h = h / 2;
            z = BackSpr.gameObject.transform.localPosition.z;
            BackSpr.gameObject.transform.localPosition = new Vector3(w, h, z);
            m_bInit = true;
        }
    }

    private void OnClick()
    {
        if (mTower != null)
            new MessageBox().Show(CDataMgr.GetText(EClientText.E_CT_10010), gameObject,
                                  () =>
                                  {
                                      // Runs only on confirmation: stores this floor's Id in
                                      // TowerEnterID before loading RoomScene.
                                      Client.TowerMgr.TowerEnterID = mTower.Id;
                                      Singleton<Client>.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
                                  }, null);
    }

    #endregion
}
