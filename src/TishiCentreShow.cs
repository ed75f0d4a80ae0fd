using UnityEngine;

/// <summary>
/// The centre notices: each thing Client.DoTishiCentre says shows in its own copy of
/// Prefab/UI/TishiCentre (a TishiCentreUIController) under this object, which goes when it has faded.
/// </summary>
public class TishiCentreShow : MonoBehaviour
{
    void Awake()
    {
        Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;
    }

    void OnTishiCentreDisplay(int text_id, string text, int color)
    {
        GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath("TishiCentre"), typeof(GameObject)) as GameObject;
        NGUITools.AddChild(gameObject, prefab).GetComponent<TishiCentreUIController>().SetText(text_id, text, color);
    }
}
