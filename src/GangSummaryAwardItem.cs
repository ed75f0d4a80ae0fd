/*
 * Fills one row of a gang summary ranking with rank, name, damage, damage rate and item awards,
 * and shows or hides the row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GangSummaryAwardItem:MonoBehaviour
{
    public UILabel RankNum;
    public UILabel RankName;
    public UILabel RankDamage;
    public UILabel RankDamageRate;
    public UILabel m_lblAward;
    //个人奖励是道具
    public void SetData(int num,string name,int damage ,int rate,List<net_protocol.PBAward> award)
    {
        // num is zero-based, so 0 shows as rank 1.
        RankNum.text = string.Format("{0}", num + 1);
        RankName.text = name;
        RankDamage.text = Helper.GetBagItemNum(damage);//显示万分单位 修改为万分的
        
        // rate is in hundredths of a percent: 1234 shows as 12.34%.
        RankDamageRate.text = (rate / 100d).ToString("0.00")+"%";

        string allaward = string.Empty;
        // Each award's param1 is an item id used to look up the name, and param2 is its count.
        // Entries are joined with two spaces, and an empty list leaves the label empty.
        for (int i = 0; i < award.Count;++i )
        {
            int id = Convert.ToInt32(award[i].param1);
            CItem item = new CItem(id, 0);
            string itmeName = item.GetName();
            allaward += string.Format("{0}x{1}  ", itmeName,Helper.GetBagItemNum( award[i].param2));//显示万分单位
        }
        
        m_lblAward.text = allaward;
    }
    public void Hidden()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
