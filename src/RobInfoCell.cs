/*
 * Fills one entry of the rob log from a relic seize message. It shows a win or lose marker, the
 * other role's name and level, how long ago it happened, and a sentence built from one of six
 * templates. SetRobInfo does the display work. GetRobInfoStr picks the template from whether the
 * player attacked and the message type, and takes the relic name from its item data.
 */
using UnityEngine;

public class RobInfoCell : MonoBehaviour {
    public GameObject Win;
    public GameObject Lose;
    public UILabel RobInfoLbl;
    public UILabel RoleNameLbl;
    public UILabel RoleLevelLbl;
    public UILabel TimePassLbl;
    /// <summary>
    /// Each template takes the role name as {0} and the relic name as {1}. The first three describe
    /// being attacked and the last three describe attacking.
    /// </summary>
    string[] text = new string[]{
        "[ffd200]{0:s}[-]对您拥有的[e3bf8f]{1:s}[-]发起抢夺，您成功击退了对手!",
        "[ffd200]{0:s}[-]对您拥有的[e3bf8f]{1:s}[-]发起抢夺，您不敌对手，失去了残片!",
        "[ffd200]{0:s}[-]对您拥有的[e3bf8f]{1:s}[-]发起抢夺，您不敌对手，但未被夺走!",
        "您对[ffd200]{0:s}[-]拥有的[e3bf8f]{1:s}[-]发起抢夺，成功夺取对方残片!",
        "您对[ffd200]{0:s}[-]拥有的[e3bf8f]{1:s}[-]发起抢夺，战胜对手，但未夺得!",
        "您对[ffd200]{0:s}[-]拥有的[e3bf8f]{1:s}[-]发起抢夺，未能战胜对手!"
    };
    void OnEnable() {
        
    }
    public void SetRobInfo(net_protocol.PBRelicsSeizeMessage info) {
        // Types 1 and 3 show the win marker, and every other type shows the lose marker.
        if (info.type == 1 || info.type == 3) {
            GameObjectOperator.SetGameObjectActive(Win);
            GameObjectOperator.SetGameObjectUnActive(Lose);
        }
        else {
            GameObjectOperator.SetGameObjectActive(Lose);
            GameObjectOperator.SetGameObjectUnActive(Win);
        }
        RoleNameLbl.text = info.seizeRoleName;
        RoleLevelLbl.text = info.seizeRoleLevel.ToString();
        long nowLongTime = Client.GetServerTimeMills();
        // Milliseconds elapsed between the log time and the current server time.
        float timepass = nowLongTime - info.logTime;
        // Example: 90,000,000 ms is over one day, giving 1 day with 3,600,000 ms left, which is 1
        // hour. 7,200,000 ms gives 2 hours, and 150,000 ms gives 2 minutes.
        if (timepass > 1000 * 60 * 60 * 24) {
            TimePassLbl.text = ((int)timepass / (1000 * 60 * 60 * 24)).ToString() + "天" + (int)(timepass % (1000 * 60 * 60 * 24)) / (1000 * 60 * 60) + "小时";
        }
        else if (timepass > 1000 * 60 * 60) {
            TimePassLbl.text = ((int)timepass / (1000 * 60 * 60)).ToString() + "小时";
        }
        else {
            TimePassLbl.text = ((int)timepass / (1000 * 60)).ToString() + "分钟";
        }
        RobInfoLbl.text = GetRobInfoStr(info);
    }
    string GetRobInfoStr(net_protocol.PBRelicsSeizeMessage info) {
        int relicId = info.relicId;
        CItem relicMsg = new CItem(relicId, 0);
        if (info.isAttack == 1) {
            switch (info.type){
                case 1:
                    return string.Format(text[3], info.seizeRoleName, relicMsg.GetName(), relicMsg.GetName());
                case 2:
                    return string.Format(text[5], info.seizeRoleName, relicMsg.GetName());
                case 3:
                    return string.Format(text[4], info.seizeRoleName, relicMsg.GetName(), relicMsg.GetName());
                case 4:
                    return string.Format(text[5], info.seizeRoleName, relicMsg.GetName());
            }
        }
        else {
            switch (info.type) {
                case 1:
                    return string.Format(text[0], info.seizeRoleName, relicMsg.GetName());
                case 2:
                    return string.Format(text[1], info.seizeRoleName, relicMsg.GetName(), relicMsg.GetName());
                case 3:
                    return string.Format(text[0], info.seizeRoleName, relicMsg.GetName(), relicMsg.GetName());
                case 4:
                    return string.Format(text[2], info.seizeRoleName, relicMsg.GetName(), relicMsg.GetName());
            }
        }
        // Combinations not matched above fall back to plain text of the two raw values.
        return "IsAttack:" + info.isAttack + " Type:" + info.type;
    }
}
