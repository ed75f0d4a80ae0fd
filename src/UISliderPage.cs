/*
 * Fills a list page with rows by sending FunctionName through SendMessage to targetComm, passing
 * this page as the argument; SetPrefabIntoPage places one row by index. Each enable reads the row
 * height from the prefab's BoxCollider, clears the old rows and then asks for new ones. Rows and
 * the choose frame share one vertical layout, in which row n sits at moveStartOffset minus n times
 * ItemHeight.
 */
using UnityEngine;

public class UISliderPage : MonoBehaviour
{
    public GameObject SlideNodeParent;
    public GameObject m_InfoPrefab;
    public GameObject chooseFrame;
    public Component targetComm;

    public string FunctionName = "OnPushDataInSliderPage";

    public float moveStartOffset = 40f;
    public float chooseFrameOffset = 10f;

    public float ItemHeight;

    void Start()
    {

    }

    void OnEnable()
    {
        if (m_InfoPrefab != null)
        {
            ItemHeight = m_InfoPrefab.GetComponent<BoxCollider>().size.y;
        }
       
        PushPrefabInPage();
    }

    private void OnDisable()
    {

    }

    public void PushPrefabInPage()
    { 
        if (targetComm != null)
        {
            ClearItems();
            targetComm.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver); 
        }
    } 

    public void ClearItems()
    {
        if (SlideNodeParent == null)
            return;;
        int count = SlideNodeParent.transform.childCount;
        int i = 0;
        if (chooseFrame == null)
        {
            i = 0;
        }
        else
        {
            i = 1;
        }
       
        if (count > i)
		{ 
			// The code always destroys the child at index i, because DestroyImmediate removes it
			// at once and the next child moves into that slot. When chooseFrame is set, the child
			// at index 0 is kept.
			for (int wIndex = i; wIndex < count; wIndex++)
				DestroyImmediate(SlideNodeParent.transform.GetChild(i).gameObject); 
		} 
	}

    public void SetChooseFrame(int index)
    {
        if (chooseFrame == null)
            return;
        // The frame sits chooseFrameOffset above its row; for example, moveStartOffset 40,
        // ItemHeight 30, index 2 and chooseFrameOffset 10 give 40 - 60 + 10 = -10, while row 2
        // itself sits at -20.
        float offset = moveStartOffset - (ItemHeight * (index)) + chooseFrameOffset;
        if (!chooseFrame.activeSelf)
        {
            chooseFrame.SetActive(true);
        }
        chooseFrame.transform.localPosition = new Vector3(0, offset, 0);
    }

    public GameObject SetPrefabIntoPage(int index)
    {
        GameObject wItem = Instantiate(m_InfoPrefab) as GameObject;
        wItem.transform.parent = SlideNodeParent.transform;
        wItem.transform.localScale = Vector3.one;
        wItem.transform.localPosition = new Vector3(0, moveStartOffset - index * ItemHeight, 0);
        // Dragging any row moves the whole parent, so the list scrolls as one piece.
        wItem.GetComponentInChildren<UIDragObject>().target = SlideNodeParent.transform;
        return wItem;
    }
}
