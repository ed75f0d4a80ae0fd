/*
 * Shows a guide texture until it is clicked, then runs the stored callback and destroys itself;
 * with no texture assigned, Display runs the callback at once.
 */
using UnityEngine;


/// <summary>
/// 给新手操作指导加的判断是否显示及遮罩的类
/// </summary>
public class UIOperate : MonoBehaviour
{
    public UITexture UIImg;

    private DHandler m_Hander;

    private void Awake()
    {
        this.Visible = false;
    }

    private void OnClick()
    {
        Visible = false;
        if (m_Hander != null)
            m_Hander();
        // Runs after the handler, so the handler fires once per object.
        DestroyAll();
    }

    public void Display(DHandler handler)
    {
        if (UIImg != null)
        {
            Visible = true;
            UIImg.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex("HeroOperate/operate.jpg", false);
            m_Hander = handler;
            return;
        }
        // The object stays hidden, since Awake hid it, and no texture is loaded.
        handler();
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set
        {
            // Skips SetActive when the state already matches.
            if (value != gameObject.active)
                gameObject.SetActive(value);
        }
    }

    public void DestroyAll()
    {
        if (UIImg != null)
        {
            Destroy(UIImg.gameObject);
            UIImg = null;
        }
        Destroy(gameObject);
    }

    public delegate void DHandler();
}
