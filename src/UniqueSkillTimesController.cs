/*
 * Shows the cost of the next unique-skill use each time it is enabled. While free uses remain it
 * shows remaining/total free uses; once uses are paid it shows the price. Otherwise it destroys
 * its own GameObject, as it also does when the scene forbids the skill.
 */
using UnityEngine;
/// <summary>
/// 一夫当关（必杀技）免费次数，收费次数提示 控制器
/// </summary>
public class UniqueSkillTimesController : MonoBehaviour
{
    public UnityEngine.GameObject BuyTimesContainer;
    public UnityEngine.GameObject FreeTimesContainer;
    public UILabel BuyTimesLabel;
    public UILabel FreeTimesLabel;

    void OnEnable()
    {
        if (!UniqueSkillManager.CanUseUniqueSkill(Client.CurrentScene.ID))
        {
            DestroySelf();
            return;
        }

        int costOrFree = 0;
        UniqueSkillType releaseType = Client.UniqueSkillManager.GetOnceCost(out costOrFree);
        if (releaseType == UniqueSkillType.Free)
        {
            BuyTimesContainer.SetActive(false);
            FreeTimesContainer.SetActive(true);
            // For example, 3 free uses with 1 used shows "2/3".
            FreeTimesLabel.text = Client.UniqueSkillManager.SurplusFreeTimes + "/" + Client.UniqueSkillManager.FreeTimes;
        }
        else if (releaseType == UniqueSkillType.Charge)
        {
            BuyTimesContainer.SetActive(true);
            FreeTimesContainer.SetActive(false);
            BuyTimesLabel.text = costOrFree.ToString();
        }
        else
        {
            // Both Disable and Disallow end here.
            DestroySelf();
        }
    }

    void DestroySelf()
    {
        Object.Destroy(gameObject);
    }
}
