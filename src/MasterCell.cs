/*
 * Displays one master slot's level and icon and handles its selection. Clicking the cell or
 * calling Check sends this cell to every object in user_data_recvs through functionName. It then
 * hides the selection background of its sibling cells and shows its own.
 */
using UnityEngine;

//命石槽
public class MasterCell : MonoBehaviour
{
    public UITexture icon;
    public UILabel masterEquipLevel;
    public GameObject selectBg;
    public UILabel equip_name;
    [HideInInspector]
    public MasterData mItem;
    private GameObject cornerObj;

    public GameObject[] user_data_recvs;
    public string functionName;

    void OnEnable()
    {
    }

    public void SetItem(MasterData item, string imageName)
    {
        if (item != null)
        {
            // The level label is pinned top-left at (-38,-20). Level 0 shows no text; level 3, for
            // example, shows Lv.3.
            masterEquipLevel.pivot = UIWidget.Pivot.TopLeft;
            masterEquipLevel.gameObject.transform.localPosition = new Vector3(-38, -20, 0);
            if (item.Level == 0)
            {
                masterEquipLevel.text = string.Empty;
            }
            else
            {
                masterEquipLevel.text = string.Format("Lv.{0}", item.Level);
            }
            ItemCellImageData icon_new = GetComponentInChildren<ItemCellImageData>();
            icon_new.SetImageData(imageName);
        }
        else
        {
            masterEquipLevel.text = string.Empty;
            Debug.Log("item is null");
        }        
        // The item is stored even when it is null, so getItem reflects the last call.
        mItem = item;
    }
    public MasterData getItem()
    {
        return mItem;
    }
    void OnClick()
    {
        send();
    }
            
    public void Check()
    {
        send();
    }

    private void send()
    {
        // Without receivers or a function name, nothing is sent and siblings stay selected, but
        // this cell is still marked as selected.
        if (user_data_recvs.Length > 0 && !string.IsNullOrEmpty(functionName))
        {
            NGUITools.SendAll(user_data_recvs, functionName, this);
            // The search covers the parent's children, this cell included, hence the check against
            // this.
            MasterCell[] cells = transform.parent.GetComponentsInChildren<MasterCell>();
            for (int i = 0; i < cells.Length;i++ )
            {
                if (cells[i]!=this && cells[i].selectBg!=null)
                {
                    cells[i].selectBg.SetActive(false);
                }
            }
        }
        else
        {
            Debug.Log("Please check your config of mastercell");
        }
        selectBg.SetActive(true);
    }

    public void HideSelectBg()
    {
        if (selectBg != null)
        {
            selectBg.SetActive(false);
        }
    }
}
