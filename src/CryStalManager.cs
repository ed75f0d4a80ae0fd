/*
 * Holds a state ID, an equipment animation pause flag (true at start) and a remaining enchant
 * count (1 at start) as plain properties. The constructor and Init do nothing.
 */
using UnityEngine;

public class CryStalManager
{
    private int mStateID;
    private bool mIsArmmurAnimPause = true;//装备养成界面的装备动画播放状态

    //附魔卷轴的剩余次数
    private int mEnchantCallUp = 1;

    public CryStalManager()
    {

    }

    public int StateID
    {
        get { return mStateID; }
        set { mStateID = value; }
    }

    public bool IsArmmurAnimPause
    {
        get { return mIsArmmurAnimPause; }
        set { mIsArmmurAnimPause = value; }
    }

    public int enchantCallUp
    {
        get { return mEnchantCallUp; }
        set { mEnchantCallUp = value; }
    }

    public void Init()
    {

    }
};
