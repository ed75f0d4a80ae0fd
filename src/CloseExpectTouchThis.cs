using UnityEngine;

[AddComponentMenu("UI Custom/CloseExpectTouchThis")]
public class CloseExpectTouchThis:MonoBehaviour
{
    // Widget used to determine screen area
    public GameObject backgroud;
    // Widget to move 
    public Transform moveobj;
    // The  ui object to hide;
    public GameObject hide_object;
    //use to call back to the EventReceiver object with the  key"FunctioName", we didn't do anything if the fucntion is empty;
    public GameObject EventReceiver;
    public string FunctioName = "OnNotTouchThis";

    public Vector3 Offset = Vector3.zero;

    // true - destroy self  , false hide self;
    public bool IsDestorySelf = true;

    // Widget's rectangle calculation.
    private Vector3 WH { get { return backgroud.transform.localScale; } }

    int m_nOldTouchCount;
    // Converts the local scale of the widget to screen coordinates. This has to be ortho orthographic camera.
    private Vector3 scaleLocalScale(Vector3 scale)
    {
        // Converts a size to pixels centred on the screen by taking away half the screen size.
        scale = UIRoot.mSelf.mCamera.WorldToScreenPoint(scale * UIRoot.mSelf.transform.localScale.x);
        scale.x = scale.x - Screen.width / 2f;
        scale.y = scale.y - Screen.height / 2f;
        return scale;
    }

    // The rectangle of the widget in local coordinates has to be ortho orthographic camera
    private bool In(float x, float y)
    {
        Vector3 tWH = scaleLocalScale(WH);
        tWH += Offset;
        Vector3 tPosition = UIRoot.mSelf.mCamera.WorldToScreenPoint(moveobj.position);

        // Half-open bounds: a touch on the left or bottom edge counts as inside, one on the right
        // or top edge does not.
        return  (
                x >= tPosition.x - tWH.x / 2f && x < tPosition.x + tWH.x / 2f &&
                y >= tPosition.y - tWH.y / 2f && y < tPosition.y + tWH.y / 2f
            );
    }

    public void Hide()
    {
        
        // The callback is sent before anything is hidden.
        if (EventReceiver != null && !string.IsNullOrEmpty(FunctioName))
        {
            EventReceiver.SendMessage(FunctioName, SendMessageOptions.DontRequireReceiver);
        }
        hide_object.SetActive(false);
        if (IsDestorySelf )
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(gameObject);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing while a guide click is being shown.
        if (Client.GuideMgr.isShowGuideClick)
            return;
        // Reacts only on the frame a touch first begins, when the count rises from zero, not while
        // a finger is held down.
        if (Input.touchCount > 0 && m_nOldTouchCount == 0)
        {
           
            Vector2 point = Input.GetTouch(0).position;
            if(!In(point.x,point.y))
            {
                Hide();
            }
        }
        m_nOldTouchCount = Input.touchCount;
    }
}
