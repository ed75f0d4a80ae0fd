using UnityEngine;

/// <summary>
/// The VIP level shown over a player in the city. It hangs under a UI parent and follows the
/// player from the 2D camera's view into the UI camera's.
/// </summary>
public class DisplayRankAndVip : MonoBehaviour
{
    public UILabel UIVip;

    private Camera m_UICamera;
    private Camera m_Camera2D;
    private ModelGameObject m_gTarget;

    public void SetCamera(Camera uiCamera, Camera camera2D)
    {
        m_UICamera = uiCamera;
        m_Camera2D = camera2D;
    }

    public void SetPlayerData(ModelGameObject target, Color color, Transform parent)
    {
        Vector3 localscale = transform.localScale;
        transform.parent = parent;
        transform.localScale = localscale;
        m_gTarget = target;
        if (UIVip != null && target != null && target.ModelPlayer != null)
        {
            UIVip.color = color;
            UIVip.text = target.ModelPlayer.Vip > 0 ? "VIP" + target.ModelPlayer.Vip : string.Empty;
        }
        Visible = true;
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    private void LateUpdate()
    {
        if (m_gTarget == null || m_gTarget.GObject == null || m_UICamera == null || m_Camera2D == null)
        {
            return;
        }
        Vector3 screenPos = m_Camera2D.WorldToScreenPoint(m_gTarget.GObject.transform.position);
        Vector3 uiPos = m_UICamera.ScreenToWorldPoint(screenPos);
        uiPos.z = transform.position.z;
        transform.position = uiPos;
    }
}
