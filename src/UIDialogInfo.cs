/*
 * Fills a dialog panel with a head image, a speaker name and body text, and can show, hide or
 * replay its scale tween; each setter skips a widget left unassigned.
 */
using UnityEngine;

public class UIDialogInfo : MonoBehaviour {
    public UITexture HeadImg = null;
    public UILabel NameText = null;
    public UILabel ContentText = null;
    public TweenScale Tweener = null;


    public void SetHeadImg(string name)
    {
        // A null or empty name leaves the current image as it is; otherwise the material comes
        // from TextureMgr and the pivot is set to bottom-left.
        if (!string.IsNullOrEmpty(name) &&
            HeadImg != null)
        {
            HeadImg.material = Singleton<TextureMgr>.Instance.GetMaterialPath(name, HeadImg, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
            HeadImg.pivot = UIWidget.Pivot.BottomLeft;
        }
    }

    public void SetName(string name)
    {
        if (NameText != null)
        {
            NameText.text = name;
        }
    }

    public void SetContent(string content)
    {
        if (ContentText != null)
        {
            ContentText.text = content;
        }
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }

        set
        {
            if (value != gameObject.activeSelf)
            {
                gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Needs Tweener assigned; it is reset and then played forward.
    /// </summary>
    public void ResetTweener()
    {
        Tweener.Reset();
        Tweener.Play(true);
    }
}
