using UnityEngine;

/// <summary>
/// The hall's centre notice: what Client.DoTishiCentre says shows in a TishiCentreUIController
/// (Prefab/UI/TishiCentre) under this object, brought in again once the last one has faded.
/// </summary>
public class TishiCentreShow : MonoBehaviour
{
    private TishiCentreUIController mTipsCentre;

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
        if (mTipsCentre == null)
        {
            GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath("TishiCentre"), typeof(GameObject)) as GameObject;
            mTipsCentre = NGUITools.AddChild(gameObject, prefab).GetComponent<TishiCentreUIController>();
        }
        mTipsCentre.SetText(text_id, text, color);
    }
}
