/*
 * Pushes the inspector-set mini type and ID into the AwardCountFlag on the same object and
 * refreshes it once at start. While enabled it refreshes again each time the client raises
 * AwardGuideStatus.
 */
using UnityEngine;

/// <summary>
/// 获得奖励后，数量提示
/// </summary>
public class AwardCountFlagTrigger : MonoBehaviour
{
    public int mMiniType;   //　minitype
    public int mID;
    private AwardCountFlag mAwardCountFlag;
    // Use this for initialization
    void Awake()
    {
        mAwardCountFlag = gameObject.GetComponent<AwardCountFlag>();
    }

    void Start()
    {
        // The flag component may be absent, so every refresh path checks the cached reference.
        if (mAwardCountFlag != null)
        {
            mAwardCountFlag.m_ID = mID;
            mAwardCountFlag.m_MiniType = mMiniType;
            mAwardCountFlag.RefreshCountFlag();
        }
    }
    void OnEnable()
    {
        Client.Instance.AwardGuideStatus += OnAwardGuideStatusUpdate;
    }
    void OnDisable()
    {
        Client.Instance.AwardGuideStatus -= OnAwardGuideStatusUpdate;
    }
    void OnAwardGuideStatusUpdate()
    {
        if (mAwardCountFlag != null)
        {
            mAwardCountFlag.RefreshCountFlag();
        }
    }
}
