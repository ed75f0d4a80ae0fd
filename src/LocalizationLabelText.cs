/*
 * Shows the CDataMgr text for TextKeyID on its UILabel, in edit mode as well as play mode. Changes
 * are applied lazily: setters raise mChanged, and Update reloads the text on the next frame.
 */
using UnityEngine;

// 这个脚本是在编辑器里显示的
[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class LocalizationLabelText : MonoBehaviour
{
    [SerializeField]
    int mTextKeyID = 0;
    public int TextKeyID
    {
        get { return mTextKeyID; }
        set
        {
            // Assigning the current ID does not trigger a reload.
            if (value != mTextKeyID)
            {
                mTextKeyID = value;
                mChanged = true;
            }
        }
    }

    bool mIsLoadTextOK = true;

    bool mChanged = false;
    public bool IsChange
    {
        // Lets other code force a reload, e.g. after the language changes.
        set { mChanged = value; }
    }
    public UILabel textLabel;

	string mOldString = string.Empty;
    // Use this for initialization
    void Start()
    {
        mChanged = true;
        if (textLabel == null)
        {
            textLabel = gameObject.GetComponent<UILabel>();
            if (textLabel == null)
            {
                Debug.Log("Need UILabel" );
            }
        }

        if (mChanged && mIsLoadTextOK)
        {
            // 本地化文件的加载有时候还比较靠后
            if (mTextKeyID == 0) return;
            mChanged = false;
            ChangedCurrentText();
        }
    }

    void Update()
    {
        if (mChanged && mIsLoadTextOK)
        {
            mChanged = false;
            ChangedCurrentText();
        }
    }

	void ChangedCurrentText()
	{
        if (textLabel != null)
        {
            string tlStr = textLabel.text;
            string newText = CDataMgr.GetText(mTextKeyID);
            // A null or empty lookup keeps the label's existing text.
            if (!string.IsNullOrEmpty(newText))
            {
                textLabel.text = newText;
            }
            else
            {
                textLabel.text = tlStr;
            }
        }
    }
}
