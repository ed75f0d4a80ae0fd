/*
 * Shows a highlight circle at this row's height and hides it when the row is disabled. On Android,
 * the Escape key destroys the held web view.
 */
using UnityEngine;

public class chargeAward : MonoBehaviour {

       //光圈
    public GameObject Circle;

    private WebViewObject mWebView;

	public void ShowCircle()
    {
        Helper.SetGameObjVisible(Circle, true);
        //光圈y和父物体y保持一致
        Vector3 pos = Circle.transform.transform.localPosition;
        // Only y is copied from this object, so the circle keeps its own x and z.
        pos.y = this.gameObject.transform.localPosition.y;
        Circle.transform.transform.localPosition = pos;
    }
    void OnDisable()
    {
        Helper.SetGameObjVisible(Circle,false);
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && mWebView != null && Input.GetKeyDown (KeyCode.Escape)) {
            Destroy(mWebView);
            mWebView = null;
        }
    }
}
