/*
 * Keeps an array of EasyMotion2D sprites in a ScriptableObject asset, next to string and int
 * arrays. It offers membership, name lookup, add and remove over the sprites, and each change
 * builds a new array through a temporary list.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using Sprite = EasyMotion2D.Sprite;

public class EquipAsset : ScriptableObject
{
    public Sprite[] m_Sprites=null;

    public string[] Particles = null;
    public string[] Bones = null;
    public int[] Layer = null;

    /// <summary>
    /// A null array counts as holding no sprites, and entries are matched with the == operator.
    /// </summary>
    public bool Exist(Sprite sp)
    {
        if (m_Sprites == null)
            return false;
        foreach (Sprite s in m_Sprites)
        {
            if (s == sp)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first sprite whose name matches exactly, or null when none does.
    /// </summary>
    public Sprite Find(string strName)
    {
        if (m_Sprites == null)
            return null;
        foreach (Sprite s in m_Sprites)
        {
            if (s.name == strName)
                return s;
        }
        return null;
    }

    public void Remove(Sprite sp)
    {
        if (m_Sprites == null)
            return;
        List<Sprite> lists = new List<Sprite>();
        foreach (Sprite s in m_Sprites)
        {
            lists.Add(s);
        }

        // Only the first occurrence is removed; if sp is absent, the array is rebuilt with the
        // same contents.
        lists.Remove(sp);
        m_Sprites = lists.ToArray();
    }

    public void Add(Sprite sp)
    {
        List<Sprite> lists = new List<Sprite>();
        if (m_Sprites != null)
        {
            foreach (Sprite s in m_Sprites)
            {
                lists.Add(s);
            }
        }
        // There is no duplicate check, so the same sprite can end up in the array twice, and a
        // null array simply starts a new one.
        lists.Add(sp);
        m_Sprites = lists.ToArray();
    }
}
