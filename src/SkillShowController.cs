/*
 * Shows the animations of one skill over a backdrop that is rendered off screen. Enabling builds
 * the backdrop sprite with a texture loaded synchronously, and a render texture that camera cam
 * draws into and material mt displays. Disabling tears both down along with the spawned
 * animations. PlaySkillAnimations scans the skill-show table for rows whose skill id matches, then
 * spawns one AnimationCell copy per matching row under this object and starts each with that row's
 * id and the shared shake.
 */
using EasyMotion2D;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SkillShowController : MonoBehaviour
{
    public GameObject AnimationCell;
    public SpriteRenderer mBackRender;

    public Camera2D mCam;
    public Camera cam;
    public Material mt;
    RenderTexture rt = null;

    Texture2D mCacheBackTex;


    public GameObject mBackSprite;

    GameObject mShowBack;

    List<SkillShowSingleAnimationController> mAnimations = new List<SkillShowSingleAnimationController>();
    public void PlaySkillAnimations(int skillId, UIShake shake)
    {
        if (AnimationCell == null)
            return;

        // Collects the Id column of each row whose SkillID matches, in table order; with no match
        // the list stays empty and nothing is spawned.
        List<int> arrId = new List<int>();
        int count1 = CDataMgr.SkillShow.GetRecordCount();
        for (int i = 0; i < count1; i++)
        {
            if ((int)CDataMgr.SkillShow.GetDataByNumber(i, WDB_SkillShow.SkillID) == skillId)
                arrId.Add((int)CDataMgr.SkillShow.GetDataByNumber(i, WDB_SkillShow.Id));       
        }
        // These static counters are shared by all animation instances and are reset before
        // spawning, so three matching rows give a need count of 3 and a loaded count of 0.
        SkillShowSingleAnimationController.NeedOkayCount = arrId.Count;
        SkillShowSingleAnimationController.LoadOkayCount = 0;

        // Old instances are destroyed and the list is cleared first, so count below equals
        // arrId.Count and each id gets a freshly instantiated cell.
        for (int i = 0; i < mAnimations.Count; i++)
        {
            Destroy(mAnimations[i].gameObject);
        }
        mAnimations.Clear();

        int count = Math.Max(arrId.Count, mAnimations.Count);
        for(int i = 0; i < count; i++)
        {
            if (i < arrId.Count)
            {
                if (i < mAnimations.Count)
                {
                    GameObjectOperator.SetGameObjectActive(mAnimations[i]);
                    mAnimations[i].PlayAnimationEffect(arrId[i],shake);
                    continue;
                }
                GameObject go = Instantiate(AnimationCell) as GameObject;
                SkillShowSingleAnimationController single = go.GetComponent<SkillShowSingleAnimationController>();
                single.transform.parent = gameObject.transform;
                single.PlayAnimationEffect(arrId[i], shake);
                mAnimations.Add(single);

            }
            else if (i < mAnimations.Count)
            {
                GameObjectOperator.SetGameObjectUnActive(mAnimations[i]);
            }
        }
    }

    void CreateTexture()
    {
        // Only one render texture exists at a time; ReleaseTexture nulls rt so a later enable can
        // create a new one.
        if (rt != null)
            return;
        // Sized from the 2D camera's screen dimensions, with a depth of 0.
        rt = new RenderTexture((int)mCam.screenWidth, (int)mCam.screenHeight, 0,
           RenderTextureFormat.ARGB32,
            RenderTextureReadWrite.Default);
        rt.name = "skillShow";
        rt.hideFlags = HideFlags.DontSave;
        cam.targetTexture = rt;
        mt.mainTexture = rt;
    }

    void ReleaseTexture()
    {
        // Camera and material are unhooked before the release, so neither keeps pointing at the
        // destroyed texture.
        if (cam != null)
            cam.targetTexture = null;
        if (mt != null)
            mt.mainTexture = null;
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }

        for (int i = 0; i < mAnimations.Count; i++)
        {
            if (mAnimations[i].gameObject != null)
            {
                Destroy(mAnimations[i].gameObject);
            }
        }

        mAnimations.Clear();

    }

    void OnEnable()
    {
        // The backdrop is built first, then the render texture, and both are rebuilt each time the
        // object is enabled.
        CreateShowBack();
        CreateTexture();
    }

    void CreateShowBack()
    {
        if (mShowBack == null)
        {
            // Without a backdrop prefab nothing is built and mBackRender keeps whatever was
            // assigned.
            if (mBackSprite == null)
                return;
            mShowBack = Instantiate(mBackSprite) as GameObject;
            mShowBack.transform.parent = gameObject.transform;
        }
        mBackRender = mShowBack.GetComponent<SpriteRenderer>();

        // The sprite at index 0 gets the loaded image, which is also cached so OnDisable can
        // destroy it.
        Sprite sp = mBackRender.GetAttachSprite(0);
        sp.image = Singleton<Client>.Instance.BundleManager.SyncLoadTex("skill/skill.jpg", false).mainTexture as Texture2D;
        mCacheBackTex = sp.image;
        sp.Init();
        mBackRender.Init();
        mBackRender.Apply();
    }

    void OnDisable()
    {
        ReleaseTexture();
        if (mShowBack != null)
        {
            Destroy(mShowBack);
            // The cached texture is destroyed only when a backdrop instance existed.
            if (mCacheBackTex != null)
            {
                Destroy(mCacheBackTex); 
                
            }
        }
    }
}
