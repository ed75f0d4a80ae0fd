/*
 * Shows a skill's casting animation and up to three effect animations on this character preview.
 * PlayAnimation resolves the player's actor record and the skill's action name through the data
 * tables, then builds an ordered list of asset paths: the cast clip first, followed by each effect
 * clip. It hands that list to the bundle manager, which loads the bundles and passes the same list
 * back to InitCallBack. InitCallBack then swaps the clips into this object's SpriteAnimation and
 * into the EffectSprites slots in matching order.
 */
using UnityEngine;

using EasyMotion2D;
using System.Collections.Generic;

public class RoleSkillAvatar : MonoBehaviour
{
    public SpriteAnimation[] EffectSprites;

    ModelSkill mModelSkill;
    ModelBullet mModelBullet;
    ModelPlayer mModelPlayer;

    /// <summary>
    /// Id of the last skill requested. It starts at -1, so the first real skill id always loads.
    /// </summary>
    int lastId = -1;

    static int MAXEFFECT = 3;

    public void PlayAnimation(int skillId)
    {
        // Asking for the same skill twice skips the download and restart, so the running loop
        // keeps playing.
        if (lastId == skillId)
            return;


        lastId = skillId;
        
       int RoleID = Client.GetPlayerByProfession(Client.ClientRole.occupation);
        int ActorID = (int)CDataMgr.Players.GetData(RoleID, PlayerTableFiled.Actor);
        int index;

        CDataMgr.SkillInitiatives.GetFieldByName("Action_Name", out index);
        string _action_name = (string)CDataMgr.SkillInitiatives.GetData(skillId, index);
        // Only the last character of the action name is kept. For example, an action name ending
        // in "2" becomes "Cast_02", which is then used as a column name in the Actor table.
        _action_name = "Cast_0" + _action_name.Substring(_action_name.Length - 1);

        CDataMgr.Actor.GetFieldByName(_action_name, out index);
        string _cast_01 = (string)CDataMgr.Actor.GetData(ActorID, index);

        string path = BundleManager.GetDownLoadAssetPath(_cast_01);
        List<string> url;

        url = new List<string> { path };

        int Name = 2;
        // The out parameter overwrites the initial value, so Name ends up as the Effects table's
        // Name column index.
        CDataMgr.Effects.GetFieldByName("Name", out Name);
        // Checks columns such as "Cast_02_Effect_01" through "_Effect_03". It stops at the first
        // zero id, so effects after a gap are never added.
        for (int i = 1; i < MAXEFFECT + 1; i++)
        {
            string EffectIndex = _action_name + "_Effect_0" + i;
            CDataMgr.Actor.GetFieldByName(EffectIndex, out index);
            int ReleaseEffect = (int)CDataMgr.Actor.GetData(ActorID, index);
            if (ReleaseEffect == 0) break;
            string effect = (string)CDataMgr.Effects.GetData(ReleaseEffect, Name);
            url.Add(BundleManager.GetDownLoadAssetPath(effect));
        }

        // The url list is also passed as userData, so the callback receives the paths in the same
        // order: index 0 is the cast clip and indices 1 and up are effects.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(url, InitCallBack, url);
    }

    void InitCallBack(System.Object userData)
    {
		// Unity's overloaded equality makes a destroyed component compare equal to null, which
		// drops loads that finish after this object is gone.
		if( this == null || this.gameObject == null )
			return;
			
        List<string> url = userData as List<string>;
        string path = url[0];
        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
        clip.wrapMode = WrapMode.Loop;
        SpriteAnimation animation = this.gameObject.GetComponent<SpriteAnimation>();
        animation.StopAll();
        animation.Clear();
        animation.AddClip(clip);
        animation.Play(clip.name);
        animation.CalculateData();
        for (int i = 0; i < MAXEFFECT; i++) 
        {
            // Slot i uses url[i + 1]. With two entries (cast plus one effect), slot 0 is shown and
            // slots 1 and 2 are hidden.
            if (url.Count <= (i+1))
            {
                GameObjectOperator.SetGameObjectUnActive(EffectSprites[i]);
            }
            else
            {
                SpriteAnimationClip ec = Singleton<Client>.Instance.BundleManager.LoadBundleResource(url[i + 1], string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
                ec.wrapMode = WrapMode.Loop;
                GameObjectOperator.SetGameObjectActive(EffectSprites[i]);
                EffectSprites[i].StopAll();
                EffectSprites[i].Clear();
                EffectSprites[i].AddClip(ec);
                EffectSprites[i].Play(ec.name);
                EffectSprites[i].CalculateData();
            }
        }


    }
}
