using UnityEngine;

/// <summary>
/// The soul hunting scene: its dialog and the panel that shows a spirit's details. The scene's
/// one instance is mSoulSelf while it lives.
/// </summary>
public class SoulControl : MonoBehaviour
{
    public static SoulControl mSoulSelf;

    public GameObject SoulDialog;
    public SoulInfoPanel SInfo;

    void Awake()
    {
        mSoulSelf = this;
    }

    void OnDestroy()
    {
        if (mSoulSelf == this)
        {
            mSoulSelf = null;
        }
    }

    public static SoulControl GetSoulControl()
    {
        return mSoulSelf;
    }

    /// <summary>
    /// The actor (animation set) of a spirit's monster.
    /// </summary>
    public static int GetSoulActorId(int monsterId)
    {
        return CDataMgr.Monsters.GetData<int>(monsterId, "Actor");
    }
}
