/*
 * Plain holder for an NPC: ID, position, two animation names and scale.
 */
using UnityEngine;
public class CNpcInfo
{
    public long ID = 1;
    public Vector3 Pos;
    public string Anim1;
    public string Anim2;
    public float Scale;
}
