/*
 * When this layout object is disabled, it destroys every child listed by its UILineFlowLayout and
 * clears the list. It then sends OnClosePop to mTargetReceive, with no error if no receiver has
 * that method.
 */
using UnityEngine;

public class RedRuneChooseDeactive : MonoBehaviour
{
    public GameObject mTargetReceive;
    void OnDisable()
    {
        UILineFlowLayout layout = GetComponent<UILineFlowLayout>();
        if (layout == null) return;
        for (int i=0;i<layout.childrens.Count;i++)
        {
            Destroy(layout.childrens[i].tran.gameObject);
        }
        layout.childrens.Clear();

        mTargetReceive.SendMessage("OnClosePop", SendMessageOptions.DontRequireReceiver);
    }
}
