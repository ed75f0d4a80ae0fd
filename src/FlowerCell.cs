/*
 * Displays one flower-sending option card and reports a click back with that option's values.
 * SetData stores the option, fills the title, cost, experience and owned-count labels, and keeps
 * the handler; OnClick passes the stored values to that handler. A positive cost shows the number
 * and moves the currency icon, chosen by cost type, just right of the cost label; a zero or
 * negative cost shows a text entry instead. The owned count is read from the main bag only when
 * SetData runs.
 */
using UnityEngine;

public class FlowerCell : MonoBehaviour
{
    public UILabel Lbl_Title;
    public UILabel Lbl_CostNum;
    public UILabel Lbl_ExpNum;
    public UILabel Lbl_FlowerCount;
    public UISprite FlowerIcon;
    public UISprite CostIcon;
    int mType = 0;
    int mNum = 0;
    int mCostTP = 0;
    int mCost = 0;
    int mExp = 0;
    private OnClickHandle mHandle = null;
    public delegate void OnClickHandle(int type, int num, int costtype, int cost, int exp);
    

    public void SetData(int type, int title, int costTpye, int cost, int exp, string icon, OnClickHandle handle)
    {
        mType = type;
        // The title argument is the required flower count, which SetFlowerCount compares against
        // the bag.
        mNum = title;
        mCostTP = costTpye;
        mCost = cost;
        mExp = exp;

        Lbl_Title.text = string.Format(CDataMgr.GetText(7318), title);
        if (cost > 0)
        {
            Lbl_CostNum.text = string.Format("[{0}]{1}{2}", "ffd200", cost, "[-]");
            AddCostIconAfter(Lbl_CostNum);
        }
        else
        {
            Lbl_CostNum.text = string.Format("[{0}]{1}{2}", "ffd200", CDataMgr.GetText(3201), "[-]");
        }

        Lbl_ExpNum.text = string.Format("[{0}]{1}{2}", "00ff00", exp, "[-]");

        FlowerIcon.GetComponent<ItemCellImageData>().SetImageData(icon);
        SetFlowerCount();
        
        mHandle = handle;
    }

    void OnClick()
    {
        if (mHandle != null)
        {
            mHandle(mType, mNum, mCostTP, mCost, mExp);
        }
    }

    public string GetCostStr(int type)
    {
        string str = string.Empty;
        switch (mCostTP)
        {
            case 1:
                str = CDataMgr.GetText(3004);
                break;
            case 2:
                str = CDataMgr.GetText(7006);
                CostIcon.name = "diamond";
                break;
            case 3:
                str = CDataMgr.GetText(3073);
                CostIcon.name = "diamond_red";
                break;
        }

        return str;
    }

    void AddCostIconAfter(UILabel lbl)
    {
        CostIcon.gameObject.SetActive(true);

        string str = string.Empty;
        switch (mCostTP)
        {
            case 1:
                break;
            case 2:
                str = "diamond";
                break;
            case 3:
                str = "diamond_red";
                break;
        }

        CostIcon.spriteName = str;
        
        // Puts the icon 10 units past the label's right edge, found from its x plus text width
        // times scale; e.g. x 0, relativeSize.x 2 and scale.x 20 give 0 + 40 + 10 = 50.
        float offx = lbl.transform.localPosition.x + lbl.relativeSize.x * lbl.transform.localScale.x + 10f;
        Vector3 pos = CostIcon.transform.localPosition;
        CostIcon.transform.localPosition = new Vector3(offx, pos.y, pos.z);
    }

    void SetFlowerCount()
    {
        CContainer bag = Client.Inventory.GetMainBag();
        int flowerCount = bag.GetItemCountByItemId(91000);

        string str = string.Empty;
        // The count is green when the bag holds at least the required number and red otherwise;
        // e.g. 3/5 shows red.
        if (flowerCount >= mNum)
            str = "[00ff00]{0:d}/{1:d}[-]";
        else
            str = "[ff0000]{0:d}/{1:d}[-]";

        Lbl_FlowerCount.text = string.Format(str, flowerCount, mNum);
    }
}
