/*
 * Plays a level-up animation above this object whenever the local role's level rises. Awake caches
 * the level, subscribes to the client's level-change event and starts loading the animation clip
 * asset, which InitCallBack stores. DoEffect spawns a child carrying the sprite animation plus a
 * label that follows this object, and LateUpdate destroys the child once its animation stops. If a
 * level-up arrives before the clip has loaded, DoEffect flags a reload and the load callback plays
 * the effect then.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class RoleUpgradeEffectController : MonoBehaviour
{
    private static readonly string UpgradeParticle = "test_upgrade";

    private int mCacheRoleLevel;

    private GameObject go;

    public int Offset = 20;

    bool bBeginPlay = false;

    EquipGroupRunTimeData mRuntimeData;

    EasyMotion2D.SpriteAnimationClip mClip;

    string url = "Assets/Effects/Common/Buff/fx_upgrade.asset";

    bool isNeedReload;

    EasyMotion2D.SpriteAnimation mAnimation;

    void Awake()
    {
        mCacheRoleLevel = Client.ClientRole.level;
        Client.Instance.ExpLevelChanged += RefreshExpLevel;
        InitData();
    }

    void OnDestroy()
    {
        // Unsubscribes so the event no longer calls this component after it is destroyed.
        Client.Instance.ExpLevelChanged -= RefreshExpLevel;
    }

    void RefreshExpLevel(bool nouse)
    {
        if (Client.ClientRole.level > mCacheRoleLevel)
        {
            DoEffect();
        }
        // The cached level is updated even when it did not rise, so only a later increase triggers
        // the effect. For example, 10 to 11 plays, and 11 to 11 does not.
        mCacheRoleLevel = Client.ClientRole.level;
    }

    void InitData()
    {
        List<string> dependency;

        List<string> list = new List<string>();
        list.Add(url);

        dependency = list;

        // The same list is passed as user data, so InitCallBack can read the asset path back from
        // its first entry.
        Client.Instance.BundleManager.DownLoadBundlesAndDependency(dependency, InitCallBack, dependency);
    }

    public void DoEffect()
    {
        if (mClip == null)
        {
            // Defers the effect: the load callback sees this flag and calls DoEffect again once
            // the clip is set.
            isNeedReload = true;

            InitData();

            return;
        }
        GameObject obj = NGUITools.AddChild(gameObject);
        Vector3 vec = obj.transform.localPosition;
        vec.y += Offset;
        obj.transform.localPosition = vec;

        mAnimation = obj.AddComponent<EasyMotion2D.SpriteAnimation>();

        EasyMotion2D.SpriteRenderer renderer = obj.GetComponent<EasyMotion2D.SpriteRenderer>();
        renderer.renderMode = RRenderModelAsset.RenderMode.m_Additive;
        renderer.scaleFactor = 1.5f;

        mAnimation.StopAll();
        mAnimation.Clear();
        mAnimation.AddClip(mClip);
        mAnimation.Play(mClip.name);
        bBeginPlay = true;
        mRuntimeData = new EquipGroupRunTimeData(mAnimation);
        mRuntimeData.SetParticleName(UpgradeParticle);
        mAnimation.Update();
        mAnimation.CalculateData();

        // label
        GameObject prefab = Resources.Load("Prefab/UpgradeEffect/Label") as GameObject;
        GameObject go = Instantiate(prefab) as GameObject;
        EasyFollowTarget up = go.GetComponent<EasyFollowTarget>();
        GameObject lbObj = UnityEngine.GameObject.Find("LeftBottom");
        Transform lb = lbObj != null ? lbObj.transform : null;
        if (lb != null)
        {
            // If no object named LeftBottom exists, the label stays at the scene root but still
            // follows this object.
            up.transform.parent = lb;
        }
        up.Target = gameObject;
    }

    private void LateUpdate()
    {
        // Only the animation from the most recent DoEffect is tracked and destroyed here.
        if (bBeginPlay && !mAnimation.isPlaying)
        {
            Destroy(mAnimation.gameObject);
            bBeginPlay = false;
        }
    }

    void InitCallBack(object userData)
    {
        // Unity's overloaded equality makes this true once the component is destroyed, so a late
        // load callback does nothing.
        if (this == null || gameObject == null)
        {
            return;
        }

        List<string> list = userData as List<string>;
        string path = list[0];

        mClip = Client.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;

        if (isNeedReload)
        {
            isNeedReload = false;
            DoEffect();
        }
    }
}
