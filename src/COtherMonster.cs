/*
 * Plain holder pairing a monster ID with a count.
 */
using UnityEngine;

public class COtherMonster
{
    public int MonsterID;
    public int Number;
}
