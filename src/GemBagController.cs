using UnityEngine;

public class GemBagController : MonoBehaviour
{
    /// <summary>
    /// Adds components when the object is enabled, reusing those that cells and pages already have,
    /// so repeated enables do not stack GemItemCell and GemBagPageController components.
    /// </summary>
    void OnEnable()
    {
        UIBagBaseCollector collector = this.GetComponent<UIBagBaseCollector>();
        int totalCount = collector.GetMaxBagNumber();
        for (int i = 0; i < totalCount; i++)
        {
            collector.GetCellByIndex(i).GetOrAddComponent<GemItemCell>();
        }

        int pages = collector.Pages;
        for (int i = 0; i < pages; i++)
        {
            GemBagPageController gemPageController = collector.GetPageByIndex(i).GetOrAddComponent<GemBagPageController>();
            gemPageController.page = i;
            // Each page controller is given its page index and the owning bag collector.
            gemPageController.mBag = collector;
            // Its OnEnable ran on the add, before the page was given: enabling it again fills this page.
            gemPageController.enabled = false;
            gemPageController.enabled = true;
        }
    }
}
