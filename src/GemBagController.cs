using UnityEngine;

public class GemBagController : MonoBehaviour
{
    /// <summary>
    /// Adds components every time the object is enabled, so repeated enables stack more GemItemCell
    /// and GemBagPageController components.
    /// </summary>
    void OnEnable()
    {
        UIBagBaseCollector collector = this.GetComponent<UIBagBaseCollector>();
        int totalCount = collector.GetMaxBagNumber();
        for (int i = 0; i < totalCount; i++)
        {
            collector.GetCellByIndex(i).AddComponent<GemItemCell>();
        }

        int pages = collector.Pages;
        for (int i = 0; i < pages; i++)
        {
            GemBagPageController gemPageController = collector.GetPageByIndex(i).AddComponent<GemBagPageController>();
            gemPageController.page = i;
            // Each page controller is given its page index and the owning bag collector.
            gemPageController.mBag = collector;
        }
    }
}
