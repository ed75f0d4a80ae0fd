/*
 * Wraps a received chat message and stamps it with the server's China-time clock, formatted with
 * two digits per field, e.g. 9:05:03 becomes "09:05:03".
 */
using net_protocol;
using System;

public class ChatCellData
{
	public S2CChatMessage chat;

	public string time;

	public ChatCellData(S2CChatMessage chat)
	{
		this.chat = chat;
		DateTime serverTimeChina = Singleton<Client>.Instance.Info.ServerTime.GetServerTimeChina();
		this.time = string.Format("{0:d2}:{1:d2}:{2:d2}", serverTimeChina.Hour, serverTimeChina.Minute, serverTimeChina.Second);
	}
}
