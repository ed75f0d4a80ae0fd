/*
 * Shows a status message on a label and can animate trailing dots after it. Init copies a
 * reference transform's local pose and hides the object. Display sets the text, shows the object
 * and may start the dot cycle. Update then advances the dots through UpdateLable every half
 * second, timed with Time.time.
 */
using UnityEngine;

public class SceneMessage : MonoBehaviour {
    public UILabel UIMessage;
    private string mContent;
    private string[] mPointArr = { "", ".", "..", "..." };
    private bool bShowThreePoint = false;
    private float mBeginTime = 0;
    private float mInterMisionTime = 0.5f;
    private int mCurrIndex = 0;
	
    public void Init(Transform initTrans)
    {
        gameObject.transform.localRotation = initTrans.localRotation;
        gameObject.transform.localScale = initTrans.localScale;
        gameObject.transform.localPosition = initTrans.localPosition;

        Visible = false;
    }

    public void Display(string message, bool bShow = false)
    {
        if (UIMessage != null)
        {
            mContent = message;
            UIMessage.text = mContent;
            Visible = true;
        }

        // Only a true bShow restarts the cycle from no dots; a false value leaves bShowThreePoint
        // as it was.
        if (bShow)
        {
            bShowThreePoint = bShow;
            mCurrIndex = 0;

            mBeginTime = Time.time;
        }
    }

    void Update()
    {
        if (bShowThreePoint)
        {
            float currTime = Time.time;
            if (currTime - mBeginTime >= mInterMisionTime)
            {
                UpdateLable();
            }
        }
    }

    void UpdateLable()
    {
        // The index wraps 0→1→2→3→0, so after Display("Loading", true) the label reads "Loading.",
        // "Loading..", "Loading..." and then "Loading" again, at 0.5 s steps.
        mCurrIndex++;
        if (mCurrIndex >= mPointArr.Length)
        {
            mCurrIndex = 0;
        }

        UIMessage.text = mContent + mPointArr[mCurrIndex];

        mBeginTime = Time.time;
    }

    public bool Visible
    {
        get { return gameObject.active; }

        set
        {
            if (value != gameObject.activeSelf)
            {
                gameObject.SetActive(value);
            }
        }
    }
}
