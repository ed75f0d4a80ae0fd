/*
 * Shows the end-of-fight summary from BossEndList in ActivityBossMgr. Start fills award rows for
 * the first Items.Length entries, plus a separate row for the entry whose role_id matches the
 * client's role. SetWin picks the title text. Update counts mTime down (30 seconds by default) and
 * then calls BackHome once. BackHome clears the boss data and loads GangScene or GameHall
 * depending on the current scene's boss type.
 */
using UnityEngine;
using net_protocol;

public class GangBossSummaryUI : MonoBehaviour 
{
    public GangSummaryAwardItem[] Items;
    public GangSummaryAwardItem selfItem;
    public UILabel SummaryTitle;
    bool isBackHome = false;
    public float mTime = 30f;



	void Start() 
    {
        InitGangBossSummaryUI();
	}

    void InitGangBossSummaryUI()
    {
        int count = Client.Instance.ActivityBossMgr.BossEndList.Count;

        int selfIndex = 0;
        PBBossEnd selfEnd = null;
        for (int i = 0; i < count; i++)
        {
            PBBossEnd end = Client.Instance.ActivityBossMgr.BossEndList[i];

            if (i < Items.Length)
            {
                Items[i].Show();
                // Passes the zero-based position as the index.
                Items[i].SetData(i, end.role_name, end.damage, end.damage_percent, end.awards);
            }

            if (end.role_id == Client.ClientRole.role_id)
            {
                selfIndex = i;
                selfEnd = end;
                // Once the player is found past the visible rows, every row is already filled;
                // with 5 rows and the player at 7, the loop stops there.
                if (selfIndex >= Items.Length)
                {
                    break;
                }
            }

            if (selfIndex > Items.Length)
            {
                break;
            }
        }

        // When the player is not in the list, the self row is left as it was.
        if (selfEnd != null)
        {
            selfItem.Show();
            selfItem.SetData(selfIndex, selfEnd.role_name, selfEnd.damage, selfEnd.damage_percent, selfEnd.awards);
        }
    }

    public void SetWin(bool m_isWin)
    {
        if (m_isWin)
        {
            SummaryTitle.text = CDataMgr.GetText(40109);
        }
        else
        {
            SummaryTitle.text = CDataMgr.GetText(30095);
        }
    }

    void BackHome()
    {
        Client.Instance.ActivityBossMgr.ClearAll();

        // Boss scene type 1 returns to the gang scene; any other value goes to the hall.
        if (Client.CurrentScene.EBossSceneType == 1)
        {
            Client.Instance.AsyncLoadLevel("GangScene", EClientState.E_CS_GangScene);
        }
        else
        {
            Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    void Update()
    {
        if (!isBackHome)
        {
            mTime -= Time.deltaTime;

            if (mTime <= 0)
            {
                // The flag makes BackHome run only once, since Update keeps being called while the
                // next level loads.
                isBackHome = true;
            }
            if (isBackHome)
            {
                BackHome();
            }
        }
    }
}
