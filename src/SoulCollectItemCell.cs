using UnityEngine;

/// <summary>
/// One hole of a soul collecting door: locked, open and empty, or showing the head of the soul put
/// in it.
/// </summary>
public class SoulCollectItemCell : MonoBehaviour
{
    public UITexture HeadIcon;
    public GameObject LockSprite;

    private bool mIsItemLock = true;

    public bool IsItemLock
    {
        get { return mIsItemLock; }
    }

    public bool SetHeadIconActive
    {
        set { HeadIcon.gameObject.SetActive(value); }
    }

    public void SetItem(CItem item)
    {
        HeadIcon.material = Singleton<TextureMgr>.Instance.GetMonsterMaterial(item.ConstGhost.GetImageString(), HeadIcon, TextureMgr.TextureResizeType.ResizeBasedOnOrigin, null);
        SetHeadIconActive = true;
    }

    /// <summary>
    /// Which hole of which door this is, and whether it is locked.
    /// </summary>
    public void SetAttribute(int doorIndex, int holeIndex, bool isLock)
    {
        gameObject.name = "Hole" + (doorIndex * 3 + holeIndex);
        mIsItemLock = isLock;
    }

    public void SetLock(bool isLock)
    {
        mIsItemLock = isLock;
        GameObjectOperator.SetGameObjectActive(LockSprite);
        if (!isLock)
        {
            GameObjectOperator.SetGameObjectUnActive(LockSprite);
        }
    }
}
