/*
 * Lays out a group of main-menu buttons in a column or in rows, ordered by weights read from the
 * button-open table, and hides buttons that move past a hide marker. Awake assigns weights and
 * click sounds and then sorts the array. OnEnable captures the marker position and the group's
 * origin, and Reset then places each enabled button and records the group size. In every
 * LateUpdate each enabled button is checked against the marker, and Reset runs when refreshNow is
 * set. GuideOpen enables a button by name and lays out the group again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-button settings: enable decides whether the button takes a place in the layout, and Weight
/// decides its order after sorting.
/// </summary>
[Serializable]
public class MainButtonObject
{
    public GameObject btn;
    public bool enable;
    [HideInInspector]
    public int Weight; 

    public Vector3 getPostion() { return btn.transform.position; }

    /// <summary>
    /// Returns true when the button, offset by the parent's local position, lies at or beyond the
    /// hide marker. For horizontal groups that means x at or past it; for vertical groups, y at or
    /// below it.
    /// </summary>
    private bool inUnValid(ref Vector3 hideArea, ref Vector3 parentLocalPostion, MainFunctionButtonController.Direction dir)
    {
        Vector3 localtion = btn.transform.localPosition;
        Vector3 trueLocal = parentLocalPostion + localtion;//子按钮localPostion是相对父节点而言的 转换成自身localPostion
        bool unValid = false;
        if (MainFunctionButtonController.Direction.E_D_Horizonta == dir)
        {
            unValid = (trueLocal.x >= hideArea.x);
        }
        else if (MainFunctionButtonController.Direction.E_D_Vertical == dir)
        {
            unValid = (trueLocal.y <= hideArea.y);
        }
        return unValid;
    }

    /// <summary>
    /// Changes the active state only when it differs from the computed result, so buttons already
    /// in the right state are left untouched.
    /// </summary>
    private void SetVisable(ref Vector3 hideArea, ref Vector3 parentLocalPostion, MainFunctionButtonController.Direction dir)
    {
        bool unvalid = inUnValid(ref hideArea, ref parentLocalPostion, dir);
        if (btn.activeSelf)
        {
            if (unvalid)
            {
                btn.SetActive(false);
            }
        }
        else
        {
            if (!unvalid)
            {
                btn.SetActive(true);            
            }
        }
    }

    /// <summary>
    /// Disabled buttons are not checked, so they stay as SetData left them.
    /// </summary>
    public void Tick(ref Vector3 hideArea, Vector3 parentLocalPostion, MainFunctionButtonController.Direction dir)
    {
        if (enable)
        {
            SetVisable(ref hideArea, ref parentLocalPostion, dir);
        }
    }

    /// <summary>
    /// When enabled, places btnObj and activates the button; otherwise hides it. The return value
    /// tells Reset whether to count the button as a visible slot.
    /// </summary>
    public bool SetData(float x, float y, ref GameObject btnObj)
    {        
        if (enable)
        {
            btnObj.transform.localPosition = new Vector3(x, y, btnObj.transform.localPosition.z);
            btn.SetActive(true);
            return true;
        }
        else
        {
            btn.SetActive(false);
            return false;
        }
    }
}

public class MainFunctionButtonController : MonoBehaviour
{
    public MainButtonObject[] btn_objects;
    public float btn_size = 70;
    public float btn_space = 10;
    public int btn_row_number = 10;
    public Direction dir;
    float group_end = 0f;
    public bool refreshNow = false;
    private Vector2 mainSize;
    public Transform m_HideArea;
    private Vector3 m_vHideArea;

    public enum Direction
    {
        E_D_Horizonta,
        E_D_Vertical
    }

    /// <summary>
    /// Orders ascending by Weight. Array.Sort is not stable, so buttons with equal weights may end
    /// up in any order.
    /// </summary>
    class CompareBtn : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object arg0, object arg1)
        {
            int ret = 0;
            MainButtonObject btn0 = (MainButtonObject)arg0;
            MainButtonObject btn1 = (MainButtonObject)arg1;

            if (btn0.Weight == btn1.Weight)
                ret = 0;
            else if (btn0.Weight < btn1.Weight)
                ret = -1;
            else if (btn0.Weight > btn1.Weight)
                ret = 1;

            return ret;
        }
    }

    /// <summary>
    /// Both sorts run on the same array. A button named in both table sections ends with the weight
    /// and sound from the vertical section.
    /// </summary>
    void Awake()
    {
        SortHorizontal();
        SortVertical();
    }

    #region 横向按钮排序
    /// <summary>
    /// Assigns weights and sounds only from records whose function name is OpenBottomHorizontal.
    /// Each record goes to the first button whose GameObject name equals its open name.
    /// </summary>
    private void SortHorizontal()
    {

        int recordCount = CDataMgr.ButtonOpen.GetRecordCount();
        for (int indexRecord = 0; indexRecord < recordCount; indexRecord++)
        {
            string functionName = CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.FuctionName);
            if (!string.IsNullOrEmpty(functionName))
            {
                if (functionName.Equals("OpenBottomHorizontal"))   
                {
                    string openBtnName = CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.OpenName);
                    if (!string.IsNullOrEmpty(openBtnName))
                    {
                        for (int i = 0; i < btn_objects.Length; i++)
                        {
                            if (btn_objects[i].btn.name.Equals(openBtnName))
                            {
                                btn_objects[i].Weight = CDataMgr.ButtonOpen.GetDataByNumber<int>(indexRecord, WDB_ButtonOpen.Weight);
                                SetSound(btn_objects[i].btn, CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.OpenSound));
                                break;
                            }
                        }
                    }
                }
            }
        }
        System.Array.Sort(btn_objects, new CompareBtn());

    }

    void SetSound(GameObject btn, string soundName)
    {
        UIButtonSound btnSound = btn.GetComponent<UIButtonSound>();
        if(btnSound != null && !string.IsNullOrEmpty(soundName))
        {
            // Sounds are loaded from Resources under Music/ui. A missing clip leaves the existing
            // sound in place.
            string path = string.Format("Music/ui/{0}", soundName);
            AudioClip clip = Resources.Load(path) as AudioClip;
            if (clip != null)
            {
                btnSound.audioClip = clip;
            }
        }
    }
    #endregion



    #region 纵向按钮排序
    /// <summary>
    /// Works as SortHorizontal does, but reads only OpenBottomVertical records.
    /// </summary>
    void SortVertical()
    {
       
        int recordCount = CDataMgr.ButtonOpen.GetRecordCount();
        for (int indexRecord = 0; indexRecord < recordCount; indexRecord++)
        {
            string functionName = CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.FuctionName);
            if (!string.IsNullOrEmpty(functionName))
            {
                if (functionName.Equals("OpenBottomVertical"))
                {
                    string openBtnName = CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.OpenName);
                    if (!string.IsNullOrEmpty(openBtnName))
                    {
                        for (int i = 0; i < btn_objects.Length; i++)
                        {
                            if (btn_objects[i].btn.name.Equals(openBtnName))
                            {
                                btn_objects[i].Weight = CDataMgr.ButtonOpen.GetDataByNumber<int>(indexRecord, WDB_ButtonOpen.Weight);
                                SetSound(btn_objects[i].btn, CDataMgr.ButtonOpen.GetDataByNumber<string>(indexRecord, WDB_ButtonOpen.OpenSound));
                                break;
                            }
                        }
                    }
                }
            }
        }
        System.Array.Sort(btn_objects, new CompareBtn());
    }
    #endregion

    void OnEnable()
    {
        // group_end takes the x coordinate for vertical groups and the y coordinate for horizontal
        // ones. Reset doubles it for the group's cross-axis size.
        m_vHideArea = m_HideArea.localPosition;
        if (dir == Direction.E_D_Vertical)
        {
            group_end = transform.localPosition.x;
        }
        else
        {
            group_end = transform.localPosition.y;
        }

        Reset();
    }

    /// <summary>
    /// Derives the start point from the size computed by the last Reset. Vertical groups start at
    /// half the width and minus the height; horizontal ones at the full width and height.
    /// </summary>
    public void GetStartPostion(ref Vector3 outPostion)  
    { 
        if (dir == Direction.E_D_Vertical)
        {
            outPostion.Set(mainSize.x / 2, -mainSize.y, 1);
        }
        else
        {
            outPostion.Set(mainSize.x, mainSize.y, 1);
        }

    }

    /// <summary>
    /// The hide check runs before any pending Reset. A Reset requested this frame activates enabled
    /// buttons through SetData, and the hide check then applies on the next frame.
    /// </summary>
    void LateUpdate()
    {
        {
            for (int i = 0; i < btn_objects.Length; i++)
            {
                btn_objects[i].Tick(ref m_vHideArea, transform.localPosition,dir);
            }
        }

        if (refreshNow)
        {
            refreshNow = false;
            Reset();
        }
    }


    /// <summary>
    /// Disabled buttons do not advance visivle_number, so the enabled ones close up with no gaps.
    /// </summary>
    public void Reset()
    {
        mainSize.Set(0,0);
        if (dir == Direction.E_D_Vertical)
        {
            int visivle_number = 0;
            
            for (int i = 0; i < btn_objects.Length; i++)
            {
                MainButtonObject mybutton = btn_objects[i];
                // In a vertical group x is 0 and each slot moves up by btn_size + btn_space. With
                // 70 and 10, the centres are 35, 115 and 195.
                if (mybutton.SetData(0, btn_size / 2 + (btn_size + btn_space) * visivle_number, ref mybutton.btn))
                {
                    visivle_number++;
                }
            }

            mainSize.x = group_end * 2;
            // With three visible buttons this is 70*3 + 10*2 = 230. With none it is -btn_space.
            mainSize.y = btn_size * visivle_number + btn_space * (visivle_number - 1);
        }
        else
        {
            int visivle_number = 0;
            for (int i = 0; i < btn_objects.Length; i++)
            {
                MainButtonObject mybutton = btn_objects[i];
                // In a horizontal group buttons run leftward and wrap every btn_row_number; rows
                // step up by btn_size + 1.5 * btn_space. With the defaults, visible index 11 sits
                // at x = -35 - 80 = -115 and y = 1 * 85 = 85.
                float btnXPostion = -btn_size / 2 - (btn_size + btn_space) * (visivle_number % btn_row_number);
                float btnYPostion = (visivle_number / btn_row_number) * (btn_size + btn_space*1.5f);
                if (mybutton.SetData(btnXPostion, btnYPostion, ref mybutton.btn))
                {
                    visivle_number++;
                }
            }

            // The width counts every visible button as if in one row, plus a fixed 140, regardless
            // of wrapping.
            mainSize.x = 140 + btn_size * visivle_number + btn_space * (visivle_number - 1);
            mainSize.y = group_end * 2;
        }
    }

    /// <summary>
    /// Enables only the first button with this name and lays the group out again. An unknown name
    /// does nothing.
    /// </summary>
    public void GuideOpen(string strBtn)
    {
        foreach (MainButtonObject obj in btn_objects)
        {
            if (obj.btn.name == strBtn)
            {
                obj.enable = true;
                Reset();
                break;
            }
        }
    }

}
