using UnityEngine;

public class GemBagController : MonoBehaviour
{
    /// <summary>
    /// Adds components when the object is enabled, skipping cells and pages that already have them,
    /// so repeated enables do not stack GemItemCell and GemBagPageController components.
    /// </summary>
    void OnEnable()
    {
        UIBagBaseCollector collector = this.GetComponent<UIBagBaseCollector>();
        int totalCount = collector.GetMaxBagNumber();
        for (int i = 0; i < totalCount; i++)
        {
            if (collector.GetCellByIndex(i).GetComponent<GemItemCell>() == null)
                collector.GetCellByIndex(i).AddComponent<GemItemCell>();
        }

        int pages = collector.Pages;
        for (int i = 0; i < pages; i++)
        {
            if (collector.GetPageByIndex(i).GetComponent<GemBagPageController>() != null)
                continue;
            GemBagPageController gemPageController = collector.GetPageByIndex(i).AddComponent<GemBagPageController>();
            gemPageController.page = i;
            // Each page controller is given its page index and the owning bag collector.
            gemPageController.mBag = collector;
        }
    }
}
