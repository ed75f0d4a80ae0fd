using UnityEngine;

/// <summary>
/// This script makes it possible to change the localization language from a dropdown list.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start()
    {
        mList = GetComponent<UIPopupList>();
        UpdateList();
        // UIPopupList sends the selection to this object by method name, so the name must match
        // OnLanguageSelection.
        mList.eventReceiver = gameObject;
        mList.functionName = "OnLanguageSelection";
    }

    /// <summary>
    /// Rebuild the list of options.
    /// </summary>

    void UpdateList()
    {
        if (Localization.instance != null)
        {
            // The options are the language asset names, and null entries are skipped.
            mList.items.Clear();

            foreach (TextAsset asset in Localization.instance.languages)
            {
                if (asset != null) mList.items.Add(asset.name);
            }
            // Shows the active language as the current choice.
            mList.selection = Localization.instance.currentLanguage;
        }
    }


    /// <summary>
    /// Event function sent by UIPopupList when the selection changes.
    /// </summary>

    void OnLanguageSelection(string language)
    {
        if (Localization.instance != null)
        {
            Localization.instance.currentLanguage = language;
        }
    }
}
