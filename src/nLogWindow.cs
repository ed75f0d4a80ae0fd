using UnityEngine;
using System.Collections.Generic;

public class nLogWindow : MonoBehaviour
{
    public UITextList TextList;

    //---------DEBUG-------------------
    private static List<string> mLogs = new List<string>();
    /// <summary>
    /// The static buffer accepts messages before any window exists. Update then moves them into
    /// TextList.
    /// </summary>
    public static void debug(string newString)
    {
        mLogs.Add(newString);
        Debug.Log(newString);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var item in mLogs)
        {
            TextList.Add(item);
        }
        // Each message is shown once, then dropped.
        mLogs.Clear();
    }
}
