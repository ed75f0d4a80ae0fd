/*
 * Fills a fixed set of rank rows from the client's field boss damage events and shows the player's
 * own entry separately. Each row item writes its rank, name and damage into labels and shows or
 * hides its own object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class UIFieldBossRankItem : MonoBehaviour
{
    public UILabel rankIndex;
    public UILabel rankName;
    public UILabel rankDamage;

    public void SetData(int index, string name, long damage)
    {
        rankIndex.text = string.Format("{0}", index);
        rankName.text = name;
        rankDamage.text = string.Format("{0}", damage);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}

/// <summary>
/// Subscribes in Awake and unsubscribes in OnDestroy, so it stays subscribed for its whole
/// lifetime.
/// </summary>
public class UIFieldBossRankList : MonoBehaviour
{
    public UIFieldBossRankItem[] RankItems;
    public UIFieldBossRankItem SelfItems;
    public GameObject node;

    void Awake()
    {
        Singleton<Client>.Instance.FieldBossDamageRank += new Client.OnFieldBossDamageRank(DamageRank);
        Singleton<Client>.Instance.FieldBossDamageSelf += new Client.OnFieldBossDamageSelf(SelfDamage);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.FieldBossDamageRank -= new Client.OnFieldBossDamageRank(DamageRank);
        Singleton<Client>.Instance.FieldBossDamageSelf -= new Client.OnFieldBossDamageSelf(SelfDamage);
    }

    private void DamageRank(List<PBDamageRank> rankList)
    {
        // Entries beyond the number of rows are dropped, and rows beyond the number of entries are
        // hidden; e.g. 3 entries on 5 rows fill rows 0 to 2 and hide rows 3 and 4.
        for (int i = 0; i < rankList.Count; i++)
        {
            var data = rankList[i];
            if (i < RankItems.Length)
            {
                RankItems[i].Show();
                // Shows the rank field sent by the server, not the loop index.
                RankItems[i].SetData(data.rank, data.role_name, data.damage);
            }
            else
            {
                break;
            }
        }

        if (rankList.Count < RankItems.Length)
        {
            for (int i = rankList.Count; i < RankItems.Length; i++)
            {
                RankItems[i].Hide();
            }
        }
    }

    private void SelfDamage(PBDamageRank damage)
    {
        SelfItems.Show();
        SelfItems.SetData(damage.rank, damage.role_name, damage.damage);
    }
}
