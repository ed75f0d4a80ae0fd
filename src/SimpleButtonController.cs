/*
 * Arranges the buttons in btn_objects into a row or column, activating the enabled ones and giving
 * each an offset that grows with the sizes of the buttons placed before it; all others are
 * deactivated. ExecuteInEditMode lets the component run in the editor as well. GuideOpen enables a
 * button by name: a match in btn_exts is activated directly and reported to the client, while a
 * match in btn_objects is enabled and the layout is rebuilt through Reset.
 */
using UnityEngine;

/// <summary>
/// 用于排列按钮的class
/// </summary>
[ExecuteInEditMode()]
public class SimpleButtonController : MonoBehaviour
{
    public enum Direction
    {
        E_D_Horizonta,
        E_D_Vertical
    }

    public SimpleButtonObject[] btn_objects;

    public Direction dir;

    public bool refreshNow = false;
    //外挂按钮
    public SimpleButtonObject[] btn_exts;
    /// <summary>
    /// "ActiveBtn" is always laid out as enabled, and "PhoneActivityBtn" is shown or hidden from
    /// award status index 7 and the role level compared with config 218 instead of being forced on.
    /// </summary>
    public void Reset()
    {
        if (dir == Direction.E_D_Horizonta)
        {
            float cur_pos = 0;
            foreach (var obj in btn_objects)
            {
                if (obj.btn.name == "ActiveBtn" || obj.enable)
                {
                    obj.enable = true;
                    if (!obj.btn.activeSelf&&obj.btn.name!="PhoneActivityBtn")
                    {
                        obj.btn.SetActive(true);
                    }
                    
                    if (obj.btn.name == "PhoneActivityBtn")
                    {
                        obj.btn.SetActive(Client.AwardBtnsVisiableStatus[7] && !(Client.ClientRole.level > CDataMgr.GetGameConfig(218)));

                        // A hidden PhoneActivityBtn is skipped before positioning, so it takes no
                        // space in the row.
                        if (!obj.btn.activeSelf)
                            continue;
                    }
                    var t = obj.btn.transform;
                    var pos = t.localPosition;
                    // Places buttons leftward: with sizes 100 and spaces 10, the first centre is
                    // at x -60, then cur_pos becomes 110 and the second is at x -170.
                    pos.x = -cur_pos - obj.btnSize / 2 - obj.btnSpace;
                    t.localPosition = pos;
                    
                    cur_pos += obj.btnSize+ obj.btnSpace;
                    
                    
                }
                else if (obj.btn.activeSelf)
                {
                    obj.btn.SetActive(false);
                }
            }
        }
        else
        {
            float   cur_pos = 0;
            foreach (var obj in btn_objects)
            {
                if (obj.enable||obj.btn.name=="ActiveBtn")
                {
                    
                    if (!obj.btn.activeSelf && obj.btn.name != "PhoneActivityBtn")
                    {
                        obj.btn.SetActive(true);
                    }
                    // In this branch a hidden PhoneActivityBtn is still positioned and still
                    // advances cur_pos.
                    if (obj.btn.name == "PhoneActivityBtn")
                    {
                        obj.btn.SetActive(Client.AwardBtnsVisiableStatus[7] && !(Client.ClientRole.level > CDataMgr.GetGameConfig(218)));
                    }
                    var t = obj.btn.transform;
                    var pos = t.localPosition;
                    pos.y = -cur_pos - obj.btnSize / 2 - obj.btnSpace;
                    t.localPosition = pos;

                    // Only btnSize is added here: with sizes 100 and spaces 10, the centres land
                    // at y -60 and then y -160.
                    cur_pos += obj.btnSize;
                    
                }
                else if (obj.btn.activeSelf)
                {
                    obj.btn.SetActive(false);
                }
            }
        }
    }
    public void GuideOpen(string strBtn)
    {
        // A matching extra button is counted, enabled and activated, and the method returns
        // without calling Reset, so the main layout is left unchanged.
        foreach (var obj in btn_exts)//外挂
        {
            if (obj.btn.name ==strBtn)
            {
                Singleton<Client>.Instance.m_OpenExtBtnCount++;
                obj.enable = true;
                obj.btn.SetActive(true);
                Client.DoOpenExtButton(strBtn);
                return;
            }
        }
        foreach (var obj in btn_objects)//主场景中其他按钮
        {
            if (obj.btn.name == strBtn)
            {
                // A button tied to an activity is enabled only when the role level reaches the
                // activity's Lv. For example, with Lv 30 and level 29 it stays disabled, and Reset
                // then hides it.
                if (obj.ActivityType != ENUM_ACTIVITY.ENUM_ACTIVITY_NONE)
                {
                    Activity activity = Client.ActivityMgr.GetActivity((int)obj.ActivityType);
                    obj.enable = Client.ClientRole.level >= activity.Lv;
                }
                else
                {
                    obj.enable = true;
                }
                // The layout is rebuilt only for a match; a name found in neither array changes
                // nothing.
                Reset(); 
                return;
            }
        }

    }
}
