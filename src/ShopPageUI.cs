/*
 * Closes the open shop tooltip when the first touch lands outside its background, and also
 * whenever this page is enabled, disabled or destroyed. In turns the background's local scale into
 * a screen-space size, then tests the touch against a box centred on the tooltip's projected
 * position.
 */
using UnityEngine;

public class ShopPageUI : MonoBehaviour {
    public ShopItemToolTips tips;
    Camera ui_camera;
    public Transform ui_root;

    void Start()
    {
        ui_camera   = CityControl.mSelf.mUICamera;
        ui_root = GameObject.Find("UI Root (2D)").transform;
    }

	// Update is called once per frame
	void Update () 
    {
        if (tips != null && Input.touchCount > 0)
        {
            Vector2 pos = Input.GetTouch(0).position;
            if (!In(pos.x, pos.y))
            {
                clearTips();
            }
        }
	}

    Vector3 WH { get { return tips.m_Background.transform.localScale; } }
    Vector3 scaleLocalScale(Vector3 scale)
    {
        // The scale is projected as if it were a world point, then half the screen is subtracted
        // to leave an extent. On a 1024x768 screen, a projection at (700, 500) gives a width of
        // 188 and a height of 116.
        scale = ui_camera.WorldToScreenPoint(scale * ui_root.localScale.x);
        scale.x -= Screen.width/2f;
        scale.y -= Screen.height/2f;
        return scale;
    }
    
    bool In(float x, float y)
    {
        Vector3 whscale = scaleLocalScale(WH);
        Vector3 pos = ui_camera.WorldToScreenPoint(tips.gameObject.transform.position);
        // The left and bottom edges count as inside; the right and top edges do not.
        return x >= pos.x - whscale.x / 2f && x < pos.x + whscale.x / 2f &&
             y >= pos.y - whscale.y / 2f && y < pos.y + whscale.y / 2f;
    }

    void OnEnable()
    {
        clearTips();
    }

    void OnDisable()
    {
        clearTips();
    }

    void OnDestroy()
    {
        clearTips();
    }

    private void clearTips()
    {
        if (tips != null)
        {
            // The tips field is not cleared, but Unity's overloaded null test reports a destroyed
            // object as null, so Update stops checking it.
            Destroy(tips.gameObject);
        }
    }
}
