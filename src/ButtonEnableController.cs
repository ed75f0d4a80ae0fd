/*
 * On Start, hides every button whose flag is off and lays out the shown ones in a row or column,
 * each stepped from startOffset by its width or height plus the gap. ChooseRadioBtnByCode then
 * checks one radio button by enum index and unchecks all the others.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class ButtonEnableController : MonoBehaviour {

    public List<BtnContrl> btnList = new List<BtnContrl>();
    public int offset = 10;
    public int startOffset= 0;
    public int width = 144;
    public int height = 54;
    public LayoutStyle layout;

    void Start () 
    {
        UpdateRatioBtns();
    }

    public void ChooseRadioBtnByCode(RadioBtnIndex eIndex)
    {
        int nIndex = (int)eIndex;
        // An index past the list leaves every check state as it was; a negative one unchecks all.
        if (nIndex >= this.btnList.Count)
        {
            return;
        }
        for (int i = 0; i < this.btnList.Count; i++)
        {
            // Each listed button needs a UIRadioButton component, or this line throws.
            UIRadioButton radioBtn =  this.btnList[i].btn.GetComponent<UIRadioButton>();
            radioBtn.check = (i == nIndex) ? true : false;
        }        
    }

    void UpdateRatioBtns()
    {
        // Counts only shown buttons, so hidden ones leave no gap.
        int index = 0;
        for (int j = 0; j < btnList.Count; j++)
        {
            if (btnList[j].enable == true)
            {
                btnList[j].btn.SetActive(true);
                Vector3 pos = btnList[j].btn.transform.localPosition;
                if (layout == LayoutStyle.Horizontal)
                {
                    // Rows grow toward negative x: with startOffset 0, width 144 and offset 10,
                    // the third shown button sits at -308.
                    btnList[j].btn.transform.localPosition = new Vector3(startOffset - (width + offset) * index, pos.y, pos.z);
                    index++;
                }
                else
                {
                    // Columns grow downward, with the second shown button at -64 when the defaults
                    // are used.
                    btnList[j].btn.transform.localPosition = new Vector3(pos.x, startOffset - (height + offset) * index, pos.z);
                    index++;
                }                
            }
            else
            {
                btnList[j].btn.SetActive(false);
            }
        }
    }
}
