using UnityEngine;

/// <summary>
/// The centre notices: each thing Client.DoTishiCentre says shows in its own copy of
/// Prefab/UI/TishiCentre (a TishiCentreUIController) under this object, which goes when it has faded.
/// What Client.DoPrettyTishiCentre says (the server's bulletins) shows the same way in the pretty box,
/// and what Client.DoTishiWithTimeDisplay says for the times it gives.
/// </summary>
public class TishiCentreShow : MonoBehaviour
{
    void Awake()
    {
        Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;
        Singleton<Client>.Instance.PrettyTishiCentreDisplay += OnPrettyTishiCentreDisplay;
        Singleton<Client>.Instance.TishiWithTimeDisplay += OnTishiWithTimeDisplay;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;
        Singleton<Client>.Instance.PrettyTishiCentreDisplay -= OnPrettyTishiCentreDisplay;
        Singleton<Client>.Instance.TishiWithTimeDisplay -= OnTishiWithTimeDisplay;
    }

    void OnTishiCentreDisplay(int text_id, string text, int color)
    {
        NewTipsCentre().SetText(text_id, text, color);
    }

    void OnPrettyTishiCentreDisplay(int textid, string text, int color)
    {
        NewTipsCentre().SetText(textid, text, color, true);
    }

    void OnTishiWithTimeDisplay(int textid, string text, int color, float inTime, float keptTime, float outTime)
    {
        NewTipsCentre().SetTextWithTime(textid, text, color, inTime, keptTime, outTime);
    }

    private TishiCentreUIController NewTipsCentre()
    {
        GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath("TishiCentre"), typeof(GameObject)) as GameObject;
        return NGUITools.AddChild(gameObject, prefab).GetComponent<TishiCentreUIController>();
    }
}
