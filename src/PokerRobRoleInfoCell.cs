/*
 * One row of the rob target list: it shows a role's head, name, level, power and a coloured
 * rob-chance label, and starts a rob when its button is pressed. The chance text comes from the
 * PokerShow table, whose column indices OnEnable looks up by name before any row lookup.
 */
using UnityEngine;
using net_protocol;

public class PokerRobRoleInfoCell : MonoBehaviour
{
    public RoleHeadImageData RoleHead;
    public UILabel RoleName;
    public UILabel RoleLevel;
    public UILabel RolePower;
    public UILabel RobProability;

    private PBSeizeRoleInfo m_RoleInfo;

    private int NumMin;
    private int NumMax;
    private int Show;
    private int Colour;

    void OnEnable()
    {
        // Clearing first keeps a reused cell from showing the previous role until SetRoleCellInfo
        // runs.
        ClearRole();
        CDataMgr.PokerShow.GetFieldByName("NumMin", out NumMin);
        CDataMgr.PokerShow.GetFieldByName("NumMax", out NumMax);
        CDataMgr.PokerShow.GetFieldByName("Show", out Show);
        CDataMgr.PokerShow.GetFieldByName("Colour", out Colour);
    }

    public void SetRoleCellInfo(PBSeizeRoleInfo roleInfo)
    {
        m_RoleInfo = roleInfo;
        RoleHead.SetProfession(roleInfo.occupation);
        RoleName.text = roleInfo.roleName;
        RoleLevel.text = roleInfo.roleLevel.ToString();
        RolePower.text = roleInfo.combatPower.ToString();
        RobProability.text = GetProabilityStr(roleInfo.rate);

        UIButtonDataMessage button = GetComponentInChildren<UIButtonDataMessage>();
        button.target = gameObject;
        // The child button calls OnRobBtn on this object.
        button.functionName = "OnRobBtn";
    }


    string GetProabilityStr(int rate)
    {
        WDBData data = CDataMgr.PokerShow;
        int rowCount = data.GetRecordCount();
        for (int i = 0; i < rowCount; i++)
        {
            int min = (int)data.GetDataByNumber(i, NumMin);
            int max = (int)data.GetDataByNumber(i, NumMax);
            // Both bounds are inclusive, and the first matching row wins. A rate that no row
            // covers shows empty text.
            if (rate >= min && rate <= max)
            {
                string show = (string)data.GetDataByNumber(i, Show);
                string colour = (string)data.GetDataByNumber(i, Colour);
                return ColorOperation.MakeColorStr(colour, show);
            }
        }
        return string.Empty;
    }

    void OnRobBtn()
    {
        if (m_RoleInfo == null)
        {
            return;
        }
        // A rob starts only when stamina is at least the configured cost. Otherwise a box offers
        // to buy stamina.
        if (Client.ClientRole.stamina >= CDataMgr.GetGameConfigByIndex((int)GameConfigType.SeizePokerNeed))
        {
            // The main card screen reads PlayerNowRob when it reopens to find the card that was
            // being robbed.
            Client.PokerMgr.PlayerNowRob = m_RoleInfo.roleId;
            Client.PokerMgr.IsInPokerRob = false;
            CClientSendMessage.SendPokerRobStart(m_RoleInfo.roleId);

        }
        else
        {
            MessageBox messageBox = new MessageBox();
            string msg = CDataMgr.GetText(40202);
            messageBox.Show(msg, null, delegate() {
                ClientOperator.BuyStamina();
            }, null);
        }
    }

    void ClearRole()
    {
        RoleHead.SetProfession(-1);
        RoleName.text = string.Empty;
        RoleLevel.text = string.Empty;
        RolePower.text = string.Empty;
        RobProability.text = string.Empty;
    }
}
