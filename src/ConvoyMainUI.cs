using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// The convoy main screen: the time left of the escort, the rewards and revenge windows the
/// server's answers open, and the ambush count its ambush windows (ConvoySneakUI) write.
/// </summary>
public class ConvoyMainUI : MonoBehaviour
{
    public UILabel Label_SneakedCount;
    public UILabel Label_Time;
    public ConvoyRewardsUI RewardsUI;
    public ConvoyRevengeUI RevengeUI;

    void Awake()
    {
        Client.Instance.ConvoyTimeOver += SetTimeOver;
        Client.Instance.ConvoyRewards += ShowRewards;
        Client.Instance.ConvoyRevengeData += ShowRevenge;
    }

    void OnDestroy()
    {
        Client.Instance.ConvoyTimeOver -= SetTimeOver;
        Client.Instance.ConvoyRewards -= ShowRewards;
        Client.Instance.ConvoyRevengeData -= ShowRevenge;
    }

    void SetTimeOver(float time)
    {
        Label_Time.text = Mathf.CeilToInt(time).ToString();
    }

    void ShowRewards(S2CConvoyInfo info)
    {
        RewardsUI.gameObject.SetActive(true);
        RewardsUI.Data = info;
    }

    void ShowRevenge(List<PBBattleResult> results)
    {
        RevengeUI.gameObject.SetActive(true);
        RevengeUI.SetData(results);
    }
}
