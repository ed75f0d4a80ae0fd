/*
 * Shows a live boss-damage leaderboard and a countdown for the boss fight. Awake subscribes three
 * Client events and OnDestroy removes them. Start asks the server for the remaining fight time.
 * DamageRank reveals the panel when the first rank list arrives, fills the rank rows and hides the
 * spare ones, while SelfDamage fills the player's own row. Update counts down only once both a
 * rank list and a fight time have arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ActivityBossRankController : MonoBehaviour
{
    public GangBossRankItem[] RankItems;
    public GangBossRankItem SelfItems;
    public GameObject node;
    public UILabel m_CdTimeLbl;

    /// <summary>
    /// Set by the first rank list and never cleared, so the countdown in Update waits for it.
    /// </summary>
    bool isShow;
    float fightTime;
    bool isShowFightTime;
    float timeCount;
    bool isShrinked;

    void Awake()
    {
        Client.Instance.BossDamageRank += new Client.OnBossDamageRank(DamageRank);
        Client.Instance.BossFightCdTime += new Client.OnGetBossFightCdTime(BossFightCDTime);
        Client.Instance.BossDamageSelf += new Client.OnBossDamageSelf(SelfDamage);
    }

    void OnDestroy()
    {
        Client.Instance.BossDamageRank -= new Client.OnBossDamageRank(DamageRank);
        Client.Instance.BossFightCdTime -= new Client.OnGetBossFightCdTime(BossFightCDTime);
        Client.Instance.BossDamageSelf -= new Client.OnBossDamageSelf(SelfDamage);
    }

    void Start()
    {
        CClientSendMessage.SendGetBossFightCdTime();
    }

    void BossFightCDTime(int fight_cd_time)
    {
        fightTime = fight_cd_time;
        isShowFightTime = true;
    }

    void DamageRank(List<PBBossDamage> rankList)
    {
        if (!isShow)
        {
            isShow = true;
            node.SetActive(true);
        }

        for (int i = 0; i < rankList.Count; i++)
        {
            PBBossDamage damage = rankList[i];

            // Entries beyond the row count are dropped, so 12 entries with 10 rows show only the
            // top 10.
            if (i < RankItems.Length)
            {
                RankItems[ i ].Show();
                RankItems[ i ].SetData(i + 1, damage.role_name, damage.damage);
            }
            else
            {
                break;
            }
        }

        // Rows left over from a longer earlier list are hidden; with 3 entries and 10 rows, rows 3
        // to 9 are hidden.
        if (rankList.Count < RankItems.Length)
        {
            int count = rankList.Count;
            for (int i = count; i < RankItems.Length; i++)
            {
                RankItems[i].Hide();
            }
        }
    }

    void SelfDamage(PBBossDamage damage)
    {
        SelfItems.Show();
        // Uses the server's order for the rank, because the player may sit outside the listed
        // rows.
        SelfItems.SetData(damage.order, damage.role_name, damage.damage);
    }

    void Update()
    {
        if (isShow && isShowFightTime)
        {
            fightTime -= Time.deltaTime;

            timeCount += Time.deltaTime;
            // Resetting to 0 drops the remainder over one second, so the label refreshes a little
            // less than once per second.
            if (timeCount >= 1f)
            {
                timeCount = 0;
                SetCallCdTime();
            }

            // The final refresh at zero shows 00:00 even between one-second ticks, then stops the
            // countdown until a new fight time arrives.
            if (fightTime <= 0)
            {
                fightTime = 0;
                SetCallCdTime();
                isShowFightTime = false;
            }
        }
    }

    void SetCallCdTime()
    {
        // For 125.7 seconds, minutes is 2 and (int)125.7 % 60 is 5, giving "02:05".
        int minutes = (int)(fightTime / 60);
        int second = (int)fightTime % 60;
        m_CdTimeLbl.text = string.Format("{0:d2}:{1:d2}", minutes, second);
    }

    void DestroyRank()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Toggles the node between x = 112 and x = -112 over 0.1 seconds; y comes from this
    /// component's own transform, not from the node.
    /// </summary>
    void Shrink()
    {
        if (isShrinked)
        {
            TweenPosition tp = TweenPosition.Begin(node, 0.1f, new Vector3(112, transform.localPosition.y));
            tp.method = UITweener.Method.Linear;
            isShrinked = false;
        }
        else
        {
            TweenPosition tp = TweenPosition.Begin(node, 0.1f, new Vector3(-112, transform.localPosition.y));
            tp.method = UITweener.Method.Linear;
            isShrinked = true;
        }
    }
}
