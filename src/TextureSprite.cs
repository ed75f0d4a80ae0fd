/*
 * On enable, including in the editor, gives the sibling UITexture the material that TextureMgr
 * returns for m_SpriteName.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture)), ExecuteInEditMode]
class TextureSprite : MonoBehaviour
{
    public string m_SpriteName;
    void OnEnable()
    {
        UITexture tex = GetComponent<UITexture>();
        tex.material = Singleton<TextureMgr>.Instance.GetMaterial(m_SpriteName, tex, null);
    }
}
