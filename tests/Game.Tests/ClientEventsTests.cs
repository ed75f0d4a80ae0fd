using System.IO;
using net_protocol;
using ProtoBuf;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ClientEventsTests
{
    private static CNetRecvMsg Balance(int subject, int amount)
    {
        S2CBalance balance = new S2CBalance();
        balance.balance.Add(new PBBalance { subject = subject, amount = amount });
        MemoryStream body = new MemoryStream();
        Serializer.Serialize(body, balance);
        return new CNetRecvMsg { m_nMsgID = NetOpcodes_S2CEnum.S2C_DIAMOND_BALANCE, m_DataMsg = body };
    }

    [Fact]
    public void ADiamondBalanceReachesTheRedCoinShownOnScreen()
    {
        EngineHost.Reset();
        Client.ClientRole = new RoleAttr();
        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        Coin coin = NGUITools.AddChild(panel).AddComponent<Coin>();
        coin.Lbl_Coin = NGUITools.AddChild(coin.gameObject).AddComponent<UILabel>();
        panel.AddComponent<RoleCoinAndMoney>().m_RedDymondWidget = coin;
        panel.SetActive(true);
        ILogicHandleMessage handler = new CClientHandleMessage();

        handler.ClientHandleMessage(Balance((int)EDiamondTypes.E_DIAMOND_RED, 250));
        handler.ClientHandleMessage(Balance((int)EDiamondTypes.E_DIAMOND_BLUE, 40));

        // The blue balance changes the role's coins but not the red count on screen.
        Assert.Equal("250", coin.Lbl_Coin.text);
        Assert.Equal(290L, Client.ClientRole.coin);
        Object.Destroy(panel);
        EngineHost.Step(1f / 30f);
    }
}
