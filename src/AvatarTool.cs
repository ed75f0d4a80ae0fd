/*
 * Keeps a registry of debuggable objects and cameras, and builds a debug panel that lists them as
 * buttons. Entries are added with AddDebugInfo or AddCamera. OpenUI toggles the panel. When the
 * panel is closed, OpenUI creates it with one button per entry whose target still exists. When the
 * panel is open, OpenUI closes the active edit tool and destroys the panel. Each button carries
 * its entry as user data and sends it to the panel, whose AvatarDebug handler opens the edit tool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The registration methods fill btn for objects or mCam for cameras, matching type.
/// </summary>
public class AvatarButtonInfo
{
    public GameObject btn;
    public string title;
    public DebugObjType type;
    public EasyMotion2D.Camera2D mCam;
}

public class AvatarTool : Singleton<AvatarTool>
{
	private GameObject DebugPanel = null;
    private GameObject parentObj;
    public string prefab_cell_name = "HeroActivity/TapsBtn";
    public string avatar_debug_panel = "Prefab/Debug/NPCDebugPanel";

    /// <summary>
    /// The last camera entry that got a button. Closing the panel removes it from the registry.
    /// </summary>
    public AvatarButtonInfo lastInfo;


    private List<AvatarButtonInfo> mList = new List<AvatarButtonInfo>();
    /// <summary>
    /// Vertical spacing between list buttons, in local units.
    /// </summary>
    int height = 60;
    /// <summary>
    /// The ref parameter is only read. Duplicates are not checked, so registering the same object
    /// twice lists it twice.
    /// </summary>
    public void AddDebugInfo(ref GameObject btn, string title)
    {
        AvatarButtonInfo info = new AvatarButtonInfo();
        info.btn = btn;
        info.title = title;
        info.type = DebugObjType.ENUM_TYPE_NORMAL_OBJ;
        mList.Add(info);
    }

    public void AddCamera(ref EasyMotion2D.Camera2D cam, string title)
    {
        AvatarButtonInfo info = new AvatarButtonInfo();
        info.mCam = cam;
        info.title = title;
        info.type = DebugObjType.ENUM_TYPE_CAMERA;
        mList.Add(info);
    }

    /// <summary>
    /// Only clears the registry. An open panel keeps its buttons until it is rebuilt.
    /// </summary>
    public void RemoveAll()
    {
        mList.Clear();
    }

    public void OpenUI()
    {
        if(DebugPanel == null)
        {
            DebugPanel = NGUITools.AddChild(UIRoot.mSelf.mCamera.gameObject, Resources.Load(avatar_debug_panel) as GameObject);
            AvatarDebugPanel debugPanel = DebugPanel.GetComponent<AvatarDebugPanel>();
            parentObj = debugPanel.container;
            // Sets local z to -20, with the edit tools placed further along at -100.
            DebugPanel.transform.localPosition = new Vector3(DebugPanel.transform.localPosition.x, DebugPanel.transform.localPosition.y,-20);
            AddContainer();
        }
        else
        {
            AvatarDebugPanel debugPanel = DebugPanel.GetComponent<AvatarDebugPanel>();
            if (debugPanel.lastObj != null)
            {
                debugPanel.lastObj.SendMessage("CloseTool", SendMessageOptions.DontRequireReceiver);
            }
            // Dropping the last camera entry keeps it out of the list on the next open.
            if (lastInfo != null)
            {
                mList.Remove(lastInfo);
                lastInfo = null;
            }
            GameObject.Destroy(DebugPanel);
            DebugPanel = null;
        }
    }

    /// <summary>
    /// Entries whose target has been destroyed are removed in place, and i is decremented so the
    /// following entry is not skipped. count only advances for listed entries, so the buttons stack
    /// without gaps. For example, the list [A, dead, B] puts A at y 0 and B at y -60.
    /// </summary>
    private void AddContainer()
    {
        int count = 0;
        for (int i = 0; i < mList.Count; i++)
        {
            AvatarButtonInfo info = mList[i];
            if (info.type == DebugObjType.ENUM_TYPE_CAMERA)
            {
                EasyMotion2D.Camera2D cam = info.mCam;
                if (cam != null)
                {
                    DoDebug(info, ref count);
                    count++;
                }
                else
                {
                    mList.Remove(info);
                    i--;
                }
            }
            else
            {
                GameObject btn = info.btn;
                if (null != btn)
                {
                    this.DoDebug(info, ref count);
                    count++;
                }
                else
                {
                    mList.Remove(info);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// count is passed by ref but only read here, and the caller increments it after each button.
    /// </summary>
    private void DoDebug(AvatarButtonInfo info, ref int count)
    {
        GameObject childl = NGUITools.AddChild(parentObj, Resources.Load(UIPrefabDummy.GetUIPrefabPath(prefab_cell_name)) as GameObject);
        childl.GetComponentInChildren<UILabel>().text = info.title;
        // Each button sits count times height below the first.
        childl.transform.localPosition = new Vector3(childl.transform.localPosition.x, -count * height, childl.transform.localPosition.z);
        UIDragObject drag = childl.GetComponent<UIDragObject>();
        // A drag component is added only if the prefab lacks one. It is limited to the vertical
        // axis and drags the whole container.
        if (drag == null)
        {
            drag = childl.AddComponent<UIDragObject>();
            drag.scale = new Vector3(0, 1, 0);
            drag.backTop = true;
            drag.restrictWithinPanel = true;
            drag.target = parentObj.transform;
        }
        // The click sends info to the panel object under the name AvatarDebug, which matches
        // AvatarDebugPanel's handler.
        UIRadioButton radioBtn = childl.GetComponent<UIRadioButton>();
        radioBtn.user_data_recvs = new GameObject[1];
        radioBtn.user_data_recvs[0] = DebugPanel;
        radioBtn.user_data = info;
        radioBtn.user_data_send_name = "AvatarDebug";
        if (info.type == DebugObjType.ENUM_TYPE_CAMERA)
        {
            this.lastInfo = info;
        }
    }
}
