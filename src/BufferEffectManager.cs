/*
 * Keeps buff effects attached to one character. Each positive effect id played with a positive
 * time is cached in a dictionary, and every Update it is moved to its bone position plus offset,
 * with its depth following the character's sprite. Effects that have a ChangeRGBA value also start
 * a colour override on the character, which stopping an effect, a finished effect or StopAll ends.
 * Play, stop and visibility calls all work on the same dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class BufferEffectManager
{
    private ActionControl mActionControl = null;
    /// <summary>
    /// Keyed by effect id. Only effects played with time &gt; 0 are added, so one played with time
    /// &lt;= 0 runs once and is never updated, stopped or hidden by this class.
    /// </summary>
    private Dictionary<int, EffectControl> mEffectDic = new Dictionary<int, EffectControl>();
    /// <summary>
    /// Set by the last played effect that has a ChangeRGBA. It is shared by all effects, so
    /// stopping or finishing any one of them ends the colour override.
    /// </summary>
    private KeepColorRealTime mKeepColorRealTime = null;

    public BufferEffectManager(ActionControl actionControl)
    {
        mActionControl = actionControl;
    }

    public void Update()
    {
        Dictionary<int, EffectControl>.Enumerator enumerator = mEffectDic.GetEnumerator();
        while(enumerator.MoveNext())
        {
            Update_Impl(enumerator.Current.Value);
        }
    }
    #region public function
    public void PlayBufferEffect(int effectId, float time)
    {
        if(effectId <= 0)
        {
            return;
        }

        EffectControl effectControl = null;
        // An id already in the dictionary reuses its control and restarts it with the new time
        // instead of fetching another one.
        if(mEffectDic.TryGetValue(effectId, out effectControl) == false)
        {
            effectControl = SceneControl.mSelf.GetCEffect(effectId, true);
            if(effectControl == null)
            {
                return;
            }
            if(time > 0)
            {
                mEffectDic.Add(effectId, effectControl);
            }
        }
        Play_Impl(effectControl, effectId, time);
        // Runs one update at once, so position and depth are right before the next Update call.
        Update_Impl(effectControl);
    }

    public void StopBufferEffect(int effectId)
    {
        if (effectId <= 0)
        {
            return;
        }

        EffectControl effectControl = null;
        if(mEffectDic.TryGetValue(effectId, out effectControl))
        {
            Stop_Impl(effectControl);
            mEffectDic.Remove(effectId);
        }
    }

    public void StopAll()
    {
        Dictionary<int, EffectControl>.Enumerator enumerator = mEffectDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Stop_Impl(enumerator.Current.Value);
        }
        mEffectDic.Clear();
    }

    public void SetAllVisible(bool isVisible)
    {
        Dictionary<int, EffectControl>.Enumerator enumerator = mEffectDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.SpriteRender.visible = isVisible;
        }
    }
    #endregion

    #region private function
    private void Update_Impl(EffectControl effectControl)
    {
        if(effectControl != null && effectControl.Working)
        {
            ModelEffect modelEffect = effectControl.CurrentEffectModel;
            UpdatePosition(effectControl, modelEffect);
            effectControl.UpdateDepthWithCurrent(mActionControl.SpriteRender.depth);
            // If the colour component has been switched off while the effect is still working, the
            // colour is begun again on each update.
            if(mKeepColorRealTime != null && 
               mKeepColorRealTime.enabled == false &&
               string.IsNullOrEmpty(modelEffect.ChangeRGBA) == false)
            {
                Color c = ColorOperation.ConvertFromDecimalString(modelEffect.ChangeRGBA);
                mActionControl.tree.KeepColorRealTimeComp.Begin(c, -1f, false);
            }
        }
    }
    private void Play_Impl(EffectControl effectControl, int effectId, float time)
    {
        ModelEffect modelEffect = SceneControl.mSelf.BattleCacheContainer.GetModelEffect(effectId);
        if (modelEffect != null)
        {
            UpdatePosition(effectControl, modelEffect);
            // The position passed is the one UpdatePosition has just set. EffectPlayDoneHandler is
            // later called back with the effect id.
            effectControl.PlayEffect(effectId, 1, effectControl.transform.position.x, effectControl.transform.position.y, mActionControl.SpriteRender.depth, time, EffectPlayDoneHandler, false);
            if (string.IsNullOrEmpty(modelEffect.ChangeRGBA) == false)
            {
                Color c = ColorOperation.ConvertFromDecimalString(modelEffect.ChangeRGBA);
                mKeepColorRealTime = mActionControl.tree.KeepColorRealTimeComp;
                mKeepColorRealTime.Begin(c, -1f, false);
            }
        }
    }

    private void Stop_Impl(EffectControl effectControl)
    {
        if (effectControl != null)
        {
            effectControl.Stop(false);
        }
        if (mKeepColorRealTime != null)
        {
            mKeepColorRealTime.End();
        }
    }
    #endregion

    #region handler
    /// <summary>
    /// Removes the entry only if it exists, then ends the shared colour override.
    /// </summary>
    private void EffectPlayDoneHandler(int effectId)
    {
        if (mEffectDic.ContainsKey(effectId))
        {
            mEffectDic.Remove(effectId);
        }
        if (mKeepColorRealTime != null)
        {
            mKeepColorRealTime.End();
        }
    }
    #endregion
    #region help function
    void UpdatePosition(EffectControl effectControl, ModelEffect modelEffect)
    {
        Vector2 bonePos = mActionControl.GetSpriteBonePos(modelEffect.Colligation);
        // Example: a bone at (2, 3) with X_Dis 0.5 and Y_Dis -1 gives (2.5, 2, 0). The z value is
        // always 0.
        effectControl.transform.position = new Vector3(bonePos.x + modelEffect.X_Dis, bonePos.y + modelEffect.Y_Dis, 0f);
    }
    #endregion
}
