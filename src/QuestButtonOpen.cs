/*
 * When clicked, asks the client to show the Quest UI node.
 */
using UnityEngine;

public class QuestButtonOpen : MonoBehaviour {

    void OnClick()
    {
        Client.DoUINodeShow("Quest", true);
    }
}
