/*
 * Scales its object once so that its local scale spans the screen's full width, its full height,
 * or whichever needs the larger factor, measured in the parent's space, then removes itself. The
 * camera comes from the field, then UIRoot, then a parent; with none found, the component just
 * removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIUnformScaleForScreen : MonoBehaviour
{
    public enum UnformScaleDirection
    {
        Width = 0,
        Height,
        Auto,
    }

    public UnformScaleDirection scaleDirection = UnformScaleDirection.Width;

    public Camera uiCamera;

    void LateUpdate()
    {
        if (uiCamera == null)
        {
            uiCamera = UIRoot.mSelf.mCamera;
            if (uiCamera == null)
            {
                uiCamera = NGUITools.FindInParents<Camera>(gameObject);
                if (uiCamera == null)
                {
                    Destroy(this);
                    return;
                }
            }
        }

        Vector2 screenPoint1 = Vector2.zero;
        Vector2 screenPoint2 = new Vector2(Screen.width, Screen.height);

        Vector3 cameraPoint1 = uiCamera.ScreenToWorldPoint(screenPoint1);
        Vector3 cameraPoint2 = uiCamera.ScreenToWorldPoint(screenPoint2);

        Vector3 localPoint1 = cameraPoint1;
        Vector3 localPoint2 = cameraPoint2;

        if (transform.parent != null)
        {
            localPoint1 = transform.parent.InverseTransformPoint(cameraPoint1);
            localPoint2 = transform.parent.InverseTransformPoint(cameraPoint2);
        }

        float localWidth = Mathf.Abs(localPoint2.x - localPoint1.x);
        float localheight = Mathf.Abs(localPoint2.y - localPoint1.y);

        Vector3 scale = transform.localScale;

        if (scaleDirection == UnformScaleDirection.Width)
        {
            // A uniform factor keeps the scale's aspect ratio: scale (2, 1) with a local screen
            // width of 8 gives factor 4 and scale (8, 4).
            scale *= (localWidth / scale.x);
        }
        else if (scaleDirection == UnformScaleDirection.Height)
        {
            scale *= (localheight / scale.y);
        }
        else
        {
            float width_scale = localWidth / scale.x;
            float height_scale = localheight / scale.y;
            // Auto takes the larger factor: with width 8 and height 6 on scale (2, 1), factors 4
            // and 6 give scale (12, 6).
            scale *= Mathf.Max(width_scale, height_scale);
        }
        scale.z = 1.0f;

        transform.localScale = scale;

        Destroy(this);
    }
}
