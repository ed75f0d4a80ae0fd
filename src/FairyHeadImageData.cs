/*
 * Shows a fairy's head portrait on a UITexture. OnEnable takes the first child UITexture,
 * replacing any value set on headTexture, or adds one at depth 2 and 88x88 scale. SetFairyId reads
 * the icon path from the Fairy table and needs OnEnable to have run first.
 */
using UnityEngine;

public class FairyHeadImageData : MonoBehaviour
{
    private readonly Vector2 defaultScale = new Vector2(88, 88);
    private readonly int defaultDepth = 2;
    public UITexture headTexture;

    void OnEnable()
    {
        headTexture = GetComponentInChildren<UITexture>();
        if (headTexture == null)
        {
            headTexture = NGUITools.AddWidget<UITexture>(gameObject);
            headTexture.depth = defaultDepth;
            headTexture.transform.localScale = defaultScale;
        }
    }
    public void SetFairyId(int fairyId)
    {
        string path = CDataMgr.Fairy.GetData<string>(fairyId, WDB_Fairy.Icon);
        headTexture.material = Singleton<TextureMgr>.Instance.GetMaterialFairyHead(path, headTexture, TextureMgr.TextureResizeType.ResizeBasedOnHeight);
    }
}
