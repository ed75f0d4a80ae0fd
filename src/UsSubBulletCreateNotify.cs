/*
 * Pack = 1 removes padding, giving exactly 28 bytes: two 8-byte integers, one 4-byte integer, two
 * floats.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class UsSubBulletCreateNotify
{
    public Int64 player_session_id = 0;
    public Int64 curr_max_bullet_session = 0;
    public Int32 emitter_id = 0;
    public float x = 0;
    public float y = 0;
}
