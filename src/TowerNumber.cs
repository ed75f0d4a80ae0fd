/*
 * Shows a floor counter that starts at 1 and goes up by one each time SceneControl raises
 * OnTransferToNextScene. The handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class TowerNumber : MonoBehaviour
{
    private UILabel mCurNumberLable;
    private int mCurTowerNumber = 1;

    void Awake()
    {
        SceneControl.mSelf.OnTransferToNextScene += OnNextScene;
        mCurNumberLable = this.gameObject.GetComponentInChildren<UILabel>();
        
        // Anchors against the camera found at "UIRoot/Camera", and the scale is reset to one.
        this.gameObject.GetComponentInChildren<UIAnchor>().uiCamera = GameObject.Find("UIRoot/Camera").camera;
        this.gameObject.transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        // Unsubscribes only when SceneControl and its event still exist.
        if(SceneControl.mSelf != null && SceneControl.mSelf.OnTransferToNextScene != null)
        {
            SceneControl.mSelf.OnTransferToNextScene -= OnNextScene;
        }
    }

    void OnNextScene()
    {
        mCurTowerNumber++;
        if (mCurNumberLable != null)
        {            
            mCurNumberLable.text = mCurTowerNumber.ToString();
        }
    }
}
