/*
 * Builds the sweep result tip. Open turns each passed level's awards into one text block, stores
 * it in the shared static mResultLabel, and then ShowFastThroughResult hands that label to the
 * tip. ParseAwards splits a level's awards: type 18 entries are summed into points, type 3 entries
 * are kept as items, and all other types are dropped.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;
using System.Text;

public class FastThroughController
{
    private static string mResultLabel;

    public static void Open(int curSceneIndex, List<S2CSceneThroughPassedAward> passedAwardsList)
    {
        // Cleared first, so a null list leaves the label empty and returns before any tip is shown
        // or the scene award is cleared.
        mResultLabel = string.Empty;
        if (null == passedAwardsList)
        {
            return;
        }

        string labelTemplate = CDataMgr.GetText(EClientText.E_CT_41019);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < passedAwardsList.Count; i++)
        {
            long expPoint = 0;
            // Example: two type 18 entries with param1 100 and 50, plus one type 3 entry, give
            // expPoint 150 and a one-item list.
            List<PBAward> awards = ParseAwards(passedAwardsList[i], out expPoint);
            sb.Append(string.Format(labelTemplate, passedAwardsList[i].level, expPoint));
            for (int j = 0; j < awards.Count; j++)
            {
                sb.Append(',');
                CItem item = new CItem((int)awards[j].param1, 0);
                sb.Append(item.GetColorName());
                // param1 is read as the item id and param2 as the count.
                sb.Append('x').Append(awards[j].param2);
            }
            sb.Append("\n\n");
        }

        mResultLabel = sb.ToString();

        ShowFastThroughResult();

        Client.CurrentScene.Award = null;
    }

    // 分离经验和物品
    private static List<PBAward> ParseAwards(S2CSceneThroughPassedAward award, out long awardPoints)
    {
        awardPoints = 0;
        List<PBAward> awardsList = new List<PBAward>();
        for (int i = 0; i < award.sceneAwards.Count; i++)
        {
            if (award.sceneAwards[i].type == 18)
            {
                awardPoints += award.sceneAwards[i].param1;
            }
            else if (award.sceneAwards[i].type == 3)
            {
                awardsList.Add(award.sceneAwards[i]);
            }
        }

        return awardsList;
    }

    private static void ShowFastThroughResult()
    {
        Client.DoOpenQuestionTextTips(EClientText.E_CT_41039, mResultLabel);
    }
}
