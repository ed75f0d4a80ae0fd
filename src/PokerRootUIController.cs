/*
 * Hosts the poker screens and swaps between the main poker UI and a group UI. The group UI is
 * loaded from Resources on first open. Closing returns to the hall level, and
 * Client.Instance.Update runs each frame while this object is active.
 */
using UnityEngine;

public class PokerRootUIController : MonoBehaviour
{
    public GameObject PokerMainUI;
    GameObject PokerGroupUI = null;
    string PokerGroupUIPath = "HeroPoker/PokerGroupUI";
    void OnClose()
    {
        Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }

    void OnPokerGroupUIClose()
    {
        GameObjectOperator.SetGameObjectActive(PokerMainUI);
        // Under Unity's rules a destroyed object compares equal to null, so the next open loads
        // the prefab again.
        Destroy(PokerGroupUI);
    }

    void OnOpenPokerGroupUI()
    {
        if (PokerGroupUI == null)
        {
            GameObject LoadPokerGroupUI = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerGroupUIPath), typeof(GameObject)) as GameObject;
            PokerGroupUI = NGUITools.AddChildNotLoseScale(this.gameObject, LoadPokerGroupUI, null);
        }
        GameObjectOperator.SetGameObjectUnActive(PokerMainUI);
        GameObjectOperator.SetGameObjectActive(PokerGroupUI);
    }

    void Update()
    {
        Client.Instance.Update();
    }
}
