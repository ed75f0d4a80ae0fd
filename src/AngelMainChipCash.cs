/*
 * On click, adds an AngelChipPrefab instance under AngelUI and sets its local z to -10, keeping
 * its x and y.
 */
using UnityEngine;

public class AngelMainChipCash : MonoBehaviour {

    public GameObject AngelUI;
    public GameObject AngelChipPrefab;

    private void OnClick()
    {
        GameObject obj = NGUITools.AddChild(AngelUI, AngelChipPrefab);

        Vector3 localpos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y , -10);

        obj.transform.localPosition = localpos;
    }

}
