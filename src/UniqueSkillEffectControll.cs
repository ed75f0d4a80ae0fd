/*
 * Plays a comma-separated list of effect ids as children of the main scene camera. While the
 * effects run, the scene is hidden, and so are the UI camera and main UI unless the request came
 * from the server. Each spawned object adds one to mDoneCount, either through the DoneOneEffect
 * callback or at once when it cannot start. LateUpdate calls Stop when the count reaches the
 * number of spawned objects, and Stop restores the scene and UI and destroys the objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UniqueSkillEffectControll : MonoBehaviour
{
    private const string GameObjectPrefix = "UniqueSkillGo_";
    private bool mIsInit = false;
    private int mDoneCount = 0;
    private List<GameObject> mGoList = new List<GameObject>();
    private int mEffectGoNameId = 0;
    private void Init()
    {
        mIsInit = true;
        mDoneCount = 0;
    }

    public void Play(string effectStr, int depth, bool isFromServer)
    {
        if (!mIsInit)
        {
            Init();
        }


        GameObject effectsgo = Resources.Load("Prefab/Effects/UniqueEffects") as GameObject;
        if (!isFromServer)
        {
            SceneControl.mSelf.SceneUICamera.gameObject.SetActive(false);
            SceneControl.mSelf.MainUI.SetActive(false);
        }
        SceneControl.mSelf.HideScene();
        Camera sceneCam = SceneControl.mSelf.SceneMainCamera;

        List<string> effectList = StringParser.ParseCommaSymbol(effectStr);


        foreach (string item in effectList)
        {
            int id;
            // Entries that do not parse as integers are skipped and spawn nothing.
            if (int.TryParse(item, out id))
            {
                GameObject effectGo = GameObjectOperator.AddChild(sceneCam.gameObject, effectsgo);
                // The counter is never reset, so names stay unique across repeated plays.
                effectGo.name = GameObjectPrefix + (mEffectGoNameId++);
                mGoList.Add(effectGo);
                var ec=effectGo.GetComponent<EffectControl>();
                if (ec != null)
                {
                    // On success, completion is left to the DoneOneEffect callback. A failed start
                    // or a missing EffectControl counts as done at once, so LateUpdate does not
                    // wait on it forever.
                    if (ec.PlayEffect(id, 1, sceneCam.transform.position.x, sceneCam.transform.position.y, depth,
                        DoneOneEffect, true))
                        continue;    
                }
                mDoneCount++;
            }
            
        }


    }

    public void Stop()
    {
        if (!mIsInit)
        {
            Init();
        }
            
        SceneControl.mSelf.ShowScene();
        SceneControl.mSelf.SceneUICamera.gameObject.SetActive(true);
        SceneControl.mSelf.MainUI.SetActive(true);
        foreach (GameObject go in mGoList)
        {
            EffectControl ec = go.GetComponent<EffectControl>();
            if (ec != null)
            {
                ec.Stop(true);
            }
            go.transform.parent = null;
            GameObject.Destroy(go);
        }
        mDoneCount = 0;
        mGoList.Clear();
    }

    private void DoneOneEffect(int effectId)
    {
        mDoneCount++;
    }

    void LateUpdate()
    {
        // The Count check keeps an idle controller, with no spawned objects, from calling Stop
        // every frame.
        if (mGoList.Count > 0 && mDoneCount >= mGoList.Count)
        {
            mDoneCount = 0;
            Stop();
        }
    }
}
