/*
 * When clicked, asks the parent transform to run StrEquipOK.
 */
using UnityEngine;

public class StrEquipOKResp : MonoBehaviour {
    void OnClick()
    {
        gameObject.transform.parent.SendMessage("StrEquipOK", SendMessageOptions.DontRequireReceiver);
    }
}
