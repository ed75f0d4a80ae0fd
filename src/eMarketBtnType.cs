/// <summary>
/// Market buttons of the city that the client opens itself (the others come from the server).
/// </summary>
public enum eMarketBtnType
{
    eMkt_welfare = 0,
}
