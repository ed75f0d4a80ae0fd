/*
 * Limits chat per channel: a message is allowed only when more than limit[channel] milliseconds of
 * server time have passed since MarkTime was last called for that channel.
 */
using UnityEngine;

public class ChatSpeed
{
    public static long[] limit = { 5000, 5000, 5000, 5000, 5000 };
    private long[] time = new long[5];

    public bool canChat(int channel)
    {
        if (channel >= 0 && channel < 5)
        {
            // The comparison is strict, so a gap of exactly 5000 ms is refused. Channels outside
            // 0–4 are always refused.
            return (Client.GetServerTimeMills() - time[channel]) > limit[channel];
        }
        else
        {
            return false;
        }
    }
    public void MarkTime(int channel)
    {
        if (channel >= 0 && channel < 5)
        {
            time[channel] = Client.GetServerTimeMills();
        }
    }
};
