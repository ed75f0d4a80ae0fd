/*
 * Shows fairy companions beside a role avatar: a single reusable follower held in fairy, and a
 * list of extra fairies held in mAddedFairy for showing several at once. Each fairy is parented
 * next to target_animation and moved to the origin. It then gets its stand animation once that
 * clip's bundle has downloaded. ShowFairyFollower and ShowMultiFairy position the fairy only after
 * that reset.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

//副角形象
public class FairyAndRoleAvatar : RoleAvatar
{
    private GameObject fairy;
    private GameObject gPrefab;
    private string FairyPath = "Fairy/Fairy_Avatar";
    private string FairyLayerDefualtPath = "Fairy/Fairy";
    List<GameObject> mAddedFairy = new List<GameObject>();

    /// <summary>
    /// Only the single follower is destroyed when disabled; fairies held in mAddedFairy are left
    /// alone here.
    /// </summary>
    protected void OnDisable()
    {
        base.OnDisable();
        Object.Destroy(fairy);
    }

    /// <summary>
    /// 添加副角
    /// </summary>
    public GameObject ShowFairyFollower(int fairyID, bool isDefultLayer = false)
    {
        // ShowFairy zeroes the fairy's local position, so the follow offset has to be applied
        // after it returns.
        fairy = ShowFairy(fairyID, isDefultLayer);
        float dis_x = CDataMgr.FairyFollow.GetData<float>(fairyID, WDB_FairyFollow.Dis_X);
        float dis_y = CDataMgr.FairyFollow.GetData<float>(fairyID, WDB_FairyFollow.Dis_Y);
        // With Dis_X 60 and Dis_Y 20 the fairy lands at (-100, 20, 0): Dis_X is mirrored to the
        // left and shifted a further 40 units.
        int RoleOffset = -40;
        if (fairy != null)
            fairy.transform.localPosition = new Vector3(-dis_x + RoleOffset, dis_y, 0);
        return fairy;
    }

    void Awake()
    {
    }

    public GameObject ShowFairy(int fairyID, bool isDefultLayer = false)
    {
        string path = isDefultLayer ? FairyLayerDefualtPath : FairyPath;

        GameObject prefab = Resources.Load("Prefab/" + path, typeof(GameObject)) as GameObject;

        if (prefab != null)
        {
            // Only the first call instantiates; later calls reuse the existing fairy and just
            // replace its animation, so isDefultLayer picks the prefab only at that first
            // creation.
            if (fairy == null)
            {
                fairy = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
            }
            AddAnimationToFairy(fairyID, fairy);
            return fairy;
        }
        else
            return null;
    }

    public GameObject AddFairy(int fairyID)
    {
        // The default-layer prefab is cached across calls and fairyID does not affect it; the
        // fairy's look comes from the animation attached afterwards.
        if (gPrefab == null)
        {
            gPrefab = Resources.Load("Prefab/" + FairyLayerDefualtPath, typeof(GameObject)) as GameObject;
        }

        if (gPrefab != null)
        {
            GameObject fairyAdd = GameObject.Instantiate(gPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
            return fairyAdd;
        }
        else
            return null;
    }

    public void ShowMultiFairy(List<int> fairyIdList, List<Vector3> positionList)
    {
        // Declared outside the loop so that afterwards i equals fairyIdList.Count, the first slot
        // not needed any more.
        int i = 0;
        for (; i < fairyIdList.Count; i++ )
        {
            GameObject fairy;
            // An index beyond the list appends a new fairy. A null slot is refilled in place.
            // Because Unity compares destroyed objects equal to null, slots destroyed by an
            // earlier call are refilled here too.
            if (i < mAddedFairy.Count)
            {
                if (mAddedFairy[i] != null)
                {
                    fairy = mAddedFairy[i];
                }
                else
                {
                    fairy = AddFairy(fairyIdList[i]);
                    mAddedFairy[i] = fairy;
                }
            }
            else
            {
                fairy = AddFairy(fairyIdList[i]);
                mAddedFairy.Add(fairy);
            }
            AddAnimationToFairy(fairyIdList[i], fairy);
            // positionList needs at least as many entries as fairyIdList. The position is set
            // after AddAnimationToFairy because that call zeroes it.
            fairy.transform.localPosition = positionList[i];
        }
        // With 3 stored fairies and 2 ids, slot 2 is destroyed. Its entry stays in the list and is
        // refilled if a later call needs that slot.
        if (i < mAddedFairy.Count)
        {
            for (int j = i; j < mAddedFairy.Count; j++)
            {
                GameObject.Destroy(mAddedFairy[j]);
            }
        }
    }

    GameObject AddAnimationToFairy(int fairyID, GameObject fairyObj)
    {
        SpriteAnimation fairyAni = fairyObj.GetComponent<SpriteAnimation>();
        // Sharing target_animation's parent puts the fairy's local position in the same space as
        // the role's animation.
        fairyObj.transform.parent = target_animation.transform.parent;
        fairyObj.transform.localPosition = Vector3.zero;
        // A Stand value of "Anim/F1" gives "Assets/Anim/F1.asset", and the clip is registered
        // under the last segment, "F1.asset".
        string assetPath = "Assets/" + CDataMgr.FairyFollow.GetData<string>(fairyID, WDB_FairyFollow.Stand) + ".asset";

        List<string> assetPathList = new List<string> ();
        assetPathList.Add (assetPath);
        // The clip is added and played only inside the download callback, so fairyObj is returned
        // before its animation is set. If the object has no SpriteAnimation, nothing is played.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assetPathList, (obj) =>
        {
            SpriteAnimationClip sprClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(assetPath, string.Empty, true, typeof(Object)) as SpriteAnimationClip;
            string[] assetPaths = assetPath.Split('/');
            if (fairyAni != null)
            {
                fairyAni.AddClip(sprClip, assetPaths[assetPaths.Length - 1]);
                fairyAni.Play(assetPaths[assetPaths.Length - 1]);
            }
        }, null);


        return fairyObj;
    }
}
