/*
 * Shows one privilege entry of a ladder grid: its description plus a single child under hook whose
 * kind depends on the privilege type. Init hides hook's existing children before adding a fresh
 * one, so earlier children stay under hook but inactive. Attribute icons call ShowTextTip by name
 * to open a text tip anchored on hook.
 */
using UnityEngine;

public class PrivilegeCell : MonoBehaviour
{
    public GameObject hook;
    public UILabel descLabel;
    public GameObject titlePrefab;
    public GameObject nameBorderPrefab;
    public GameObject commonIconPrefab;
    public float CellWidth;
    public float CellHeight;
    PrivilegeLineData mPrivilegeLine;
    bool mIsGet;
    LadderLineData mOwnerLadder;

    /// <summary>
    /// The size comes from the BoxCollider, so one must be present on this object.
    /// LadderPrivilegeController reads these values right after instantiation to place cells.
    /// </summary>
    void Awake()
    {
        CellWidth = GetComponent<BoxCollider>().size.x;
        CellHeight = GetComponent<BoxCollider>().size.y;
    }

    public void Init(int type, PrivilegeLineData privilege, bool isGet, LadderLineData ownerLadder)
    {
        SetChildrenVisibility(gameObject, false);
        mPrivilegeLine = privilege;
        mIsGet = isGet;
        mOwnerLadder = ownerLadder;
        descLabel.text = privilege.Description;
        // Type 3 adds a name border, 1 a title, 2 a skill icon and 5 an attribute icon. Any other
        // type leaves only the description.
        switch (type)
        {
            case 3:
                {
                    InitNameBorder(privilege, isGet);
                    break;
                }
            case 1:
                {
                    InitTitle(privilege, isGet);
                    break;
                }
            case 2:
                {
                    InitSkill(privilege, isGet);
                    break;
                }
            case 5:
                {
                    InitAtrribute(privilege, isGet);
                    break;
                }
        }
    }

    void InitNameBorder(PrivilegeLineData privilege, bool isGet)
    {
        GameObject titleObj = GameObjectOperator.AddChild(hook, nameBorderPrefab);
        PlayerName colorNameLabel = titleObj.GetComponent<PlayerName>();
        string text = string.Empty;
        // The name text is empty, so only the border for BoardID is shown, in green.
        colorNameLabel.Init(text, ColorOperation.GreenColor, privilege.BoardID, isGet);
    }

    void InitTitle(PrivilegeLineData privilege, bool isGet)
    {
        GameObject headUpTitle = GameObjectOperator.AddChild(hook, titlePrefab);
        int titleId = privilege.TitleID;
        HeadUpTitle title = headUpTitle.GetComponent<HeadUpTitle>();
        title.SetTitle(titleId, isGet);
    }

    void InitSkill(PrivilegeLineData privilege, bool isGet)
    {
        GameObject commonIcon = GameObjectOperator.AddChild(hook, commonIconPrefab);
        int skillId = privilege.SkillID;
        string iconPath = CDataMgr.Skills.GetData<string>(skillId, WDB_SkillTableField.Icon);
        // The skill table stores only the file name, so the folder prefix is added here.
        iconPath = "Textures/UI/SkillIcon/" + iconPath;
        Icon icon = commonIcon.GetComponent<Icon>();
        // The third argument is true when the privilege is not held.
        icon.Init(iconPath, 5, !isGet);
    }

    void InitAtrribute(PrivilegeLineData privilege, bool isGet)
    {
        GameObject commonIcon = GameObjectOperator.AddChild(hook, commonIconPrefab);
        string iconPath = privilege.Icon;
        Icon icon = commonIcon.GetComponent<Icon>();
        // The icon calls ShowTextTip on this object by name, passing user_data.
        icon.event_receiver = gameObject;
        icon.call_back = "ShowTextTip";
        if (isGet)
        {
            string str = string.Empty;
            // For a held privilege on the current ladder, the manager's live attribute text is
            // used. On another ladder, the text is looked up from that ladder's record.
            if (mOwnerLadder.Ladder == Client.LadderManager.CurLadderLine.Ladder)
            {
                str = Client.LadderManager.CurLadderLine.AddAttributeText;
            }
            else
            {
                str = LadderManager.GetFieldInfoFromSpecificLadderLine<string>(mOwnerLadder.Ladder, 9, WDB_Ladders.AddAttributeText);
            }
            icon.user_data = new System.Collections.Generic.List<string>() { str };
        }
        else
        {
            // A privilege that is not held shows the owner ladder's own attribute text.
            icon.user_data = new System.Collections.Generic.List<string>() { mOwnerLadder.AddAttributeText };
        }

        icon.Init(iconPath, 5, !isGet);
    }

    /// <summary>
    /// Only direct children of hook are changed.
    /// </summary>
    void SetChildrenVisibility(GameObject parent, bool visiable)
    {
        int count = hook.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            hook.transform.GetChild(i).gameObject.SetActive(visiable);
        }
    }

    /// <summary>
    /// Receives the list set as user_data in InitAtrribute.
    /// </summary>
    void ShowTextTip(object user_data)
    {
        System.Collections.Generic.List<string> args = user_data as System.Collections.Generic.List<string>;

        Client.DoOpenTextTips(args, null, hook);
    }
}
