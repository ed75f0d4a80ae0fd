/*
 * Swaps the sprites shown by 2D sprite animation clips so that a character is drawn in different
 * equipment. Each swap maps the sprites of a default equipment asset onto those of a new one. A
 * keyframe whose sprite name matches the default asset's sprite at some index is given the new
 * asset's sprite at that same index. Change works on a copy of a clip using assets loaded ahead of
 * time by SetDefault and SetEquip. The static ReplaceEquip overloads instead download the new
 * asset first, then edit the given clip in place and report through a callback. Further helpers
 * download particle containers and fashion bundles.
 */
using System.Collections.Generic;

public class Equip
{

    /// <summary>
    /// Reference assets whose sprites are looked up in clip keyframes; Change needs the matching
    /// default before it can replace the body or weapon part.
    /// </summary>
    private EquipAsset m_DefaultBody;
    private EquipAsset m_DefaultWeapon;

    /// <summary>
    /// Assets whose sprites replace the defaults; while both are null, Change returns its input
    /// untouched.
    /// </summary>
    private EquipAsset m_EquipBody;
    private EquipAsset m_EquipWeapon;


    public Equip()
    {
    }

    /// <summary>
    /// 设置默认Ecim
    /// </summary>
    public void SetDefault(string strBody, string strWeapon)
    {
        // An empty value or "0" means no asset, and any asset loaded earlier is kept.
        if (!string.IsNullOrEmpty(strBody) && strBody != "0")
        {
            m_DefaultBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strBody)) as EquipAsset;
        }
        if (!string.IsNullOrEmpty(strWeapon) && strWeapon != "0")
        {
            m_DefaultWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strWeapon)) as EquipAsset;
        }
    }
    /// <summary>
    /// 设置Equip
    /// </summary>
    public void SetEquip(string strBody, string strWeapon)
    {
        if (!string.IsNullOrEmpty(strBody) && strBody != "0")
        {
            m_EquipBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strBody)) as EquipAsset;
        }
        if (!string.IsNullOrEmpty(strWeapon) && strWeapon != "0")
        {
            m_EquipWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(strWeapon)) as EquipAsset;
        }
    }

    /// <summary>
    /// Body and weapon are handled separately. If only the body is equipped, only body sprites
    /// change, and a part without its default loaded is left as it was.
    /// </summary>
    public EasyMotion2D.SpriteAnimationClip Change(EasyMotion2D.SpriteAnimationClip clip)
    {
        // Returns the caller's own clip object, not a copy, when nothing is equipped.
        if (m_EquipBody == null && m_EquipWeapon == null)
        {
            return clip;
        }

        // Edits go to the duplicate so the clip passed in is never changed here.
        EasyMotion2D.SpriteAnimationClip coyped = EasyMotion2D.SpriteAnimationClip.Duplicate(clip);
        if (m_DefaultBody != null && m_EquipBody != null)
        {
            ReplaceSpriteInClipKeyframe(coyped, m_EquipBody.m_Sprites, m_DefaultBody);
        }
        if (m_DefaultWeapon != null && m_EquipWeapon != null)
        {
            ReplaceSpriteInClipKeyframe(coyped, m_EquipWeapon.m_Sprites, m_DefaultWeapon);
        }

        return coyped;
    }

    /// <summary>
    /// Replaces the sprite in clip keyframe.
    /// </summary>
    /// <param name="clip">Clip.</param>
    /// <param name="dest">Destination.</param>
    /// <param name="defaultEquip">Default equip.</param>
    public static void ReplaceSpriteInClipKeyframe(EasyMotion2D.SpriteAnimationClip clip, EasyMotion2D.Sprite[] dest, EquipAsset defaultEquip)
    {
        // Default sprites are matched by the hash of their names; a null default sprite leaves 0
        // at its index.
        int[] src = new int[defaultEquip.m_Sprites.Length];
        for (int i = 0; i < src.Length; ++i)
        {
            if (defaultEquip.m_Sprites[i] != null)
            {
                src[i] = defaultEquip.m_Sprites[i].name.GetHashCode();
            }
        }

        // Every sub-component shares the same source codes and replacement array.
        foreach (EasyMotion2D.SpriteAnimationComponent component in clip.subComponents)
        {
            ReplaceSpriteInComponent(component, dest, src);
        }
    }

    /// <summary>
    /// Keyframes are edited in place. The result for each keyframe depends on where its sprite
    /// name's hash first appears in srccodes.
    /// </summary>
    public static void ReplaceSpriteInComponent(EasyMotion2D.SpriteAnimationComponent component, EasyMotion2D.Sprite[] dest, int[] srccodes)
    {
        int[] compoSources = new int[component.keyFrames.Length];
        for (int i = 0; i < compoSources.Length; ++i)
        {
            if (component.keyFrames[i].sprite != null)
            {
                compoSources[i] = (component.keyFrames[i].sprite.name.GetHashCode());
            }
            else
            {
                // A keyframe without a sprite gets int.MinValue instead of a name hash.
                compoSources[i] = int.MinValue;
            }
        }

        // Example: defaults [A, B] and dest [A2, B2]; a keyframe showing B matches j = 1 and is
        // set to B2. A keyframe showing C matches nothing and is kept.
        for (int i = 0; i < compoSources.Length; ++i)
        {
            int index = -1;
            for (int j = 0; j < srccodes.Length; ++j)
            {
                if (compoSources[i] == srccodes[j])
                {
                    index = j;
                    break;
                }
            }
            // If dest is shorter than the default list, matches past its end are skipped and keep
            // their old sprite.
            if (index >= 0 && index < dest.Length)
            {
                component.keyFrames[i].SetSprite(dest[index]);
            }
        }
    }

    public delegate void ReturnReplacedAnimationClipAndEquipAsset(EasyMotion2D.SpriteAnimationClip renderClip, EquipAsset equipAsset);
    /// <summary>
    /// 替换Equip
    /// </summary>
    /// <param name="equipId">外装equipID.</param>
    /// <param name="tagetAnim">要替换的目标动画.</param>
    /// <param name="cb">替换后的回调, return [clip, equipAsset].</param>
    public static void ReplaceEquip(int equipId, EasyMotion2D.SpriteAnimation tagetAnim, ReturnReplacedAnimationClipAndEquipAsset cb)
    {
        // Taken before Clear so the old first clip can still be destroyed; this assumes the
        // animation has at least one clip.
        EasyMotion2D.SpriteAnimationClip[] pAnimClips = tagetAnim.GetClips();
        EasyMotion2D.SpriteAnimationClip def_stand = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetAnimationPath(Client.ClientRole.occupation)) as EasyMotion2D.SpriteAnimationClip;

        tagetAnim.StopAll();
        UnityEngine.Object.DestroyImmediate(pAnimClips[0]);
        tagetAnim.Clear();
        // The stand clip loaded for the role's occupation is duplicated, so the equipment swap
        // later edits the copy and not the loaded resource.
        tagetAnim.AddClip(EasyMotion2D.SpriteAnimationClip.Duplicate(def_stand), "stand");

        EquipAsset def_asset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipBodyPath(Client.ClientRole.occupation)) as EquipAsset;

        // Fetched again so that index 0 is the newly added stand clip.
        pAnimClips = tagetAnim.GetClips();
        ReplaceEquip(equipId, pAnimClips[0], def_asset, cb);    
    }

    /// <summary>
    /// Resolves the id to its equipment model name, then defers to the string overload.
    /// </summary>
    public static void ReplaceEquip(int equipId, EasyMotion2D.SpriteAnimationClip renderClip, EquipAsset oldAsset, ReturnReplacedAnimationClipAndEquipAsset cb)
    {
        CEquipItem equipItem = new CEquipItem(equipId);
        string equipModel = equipItem.Const.GetEquipModel();
        ReplaceEquip(equipModel, renderClip, oldAsset, cb);
    }

    public static void ReplaceEquip(string equip, EasyMotion2D.SpriteAnimationClip renderClip, EquipAsset oldAsset, ReturnReplacedAnimationClipAndEquipAsset cb)
    {
        // For these inputs the callback runs at once, with the clip unchanged and a null asset.
        if (string.IsNullOrEmpty(equip) || oldAsset == null || renderClip == null)
        {
            cb(renderClip, null);
            return;
        }

        string path = BundleManager.GetDownLoadAssetPath(equip);
        // The replacement runs only once the bundle and its dependencies are downloaded, so cb
        // fires asynchronously.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(path, delegate(object userCb)
        {
            EquipAsset ass = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path) as EquipAsset;

            // renderClip itself is modified, and it is handed back to cb together with the loaded
            // asset.
            ReplaceSpriteInClipKeyframe(renderClip, ass.m_Sprites, oldAsset);
            if (cb != null)
            {
                cb(renderClip, ass);
            }
        });
    }

    public delegate void ReturnAttacheParticleContainerCB(EasyMotion2D.ParticleContainer particleContainer);
    /// <summary>
    /// With an empty container name this returns without calling cb.
    /// </summary>
    public static void AttacheSpriteAnimationParticle(EasyMotion2D.SpriteAnimation spriteAnimation, string containerName, string boneName, int layer, ReturnAttacheParticleContainerCB cb)
    {
        if (string.IsNullOrEmpty(containerName))
        {
            return;
        }
        // Example: "fire" becomes "fire.prefab" and loads from
        // Assets/Particle/container/fire.prefab.
        if (!containerName.Contains(".prefab"))
        {
            containerName += ".prefab";
        }

        string containerFullPath = "Assets/Particle/container/" + containerName;
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(containerFullPath, delegate(object particleStruct)
        {
            // The animation may be gone by the time the download finishes, and the callback then
            // gets null.
            if (spriteAnimation == null)
            {
                if (cb != null)
                {
                    cb(null);
                }
                return;
            }

            UnityEngine.Object container = Singleton<Client>.Instance.BundleManager.GetAsset(containerFullPath);
            // Only a warning is logged here; the attach below still runs.
            if (container == null)
            {
                UnityEngine.Debug.LogWarning(containerFullPath + " No This Asset!");
            }

            // CalculateData and Update are called straight after attaching, before the callback
            // receives the container.
            EasyMotion2D.ParticleContainer particlecontainer = spriteAnimation.AttachParticle(container as UnityEngine.GameObject, boneName, layer, true);
            spriteAnimation.CalculateData();
            spriteAnimation.Update();

            if (cb != null)
            {
                cb(particlecontainer);
            }
        });
    }

    /// <summary>
    /// An invalid fashion gets cb(null) without any download.
    /// </summary>
    public static void DownloadFashionAsset(FashionData fashionData, BundleManager.DownLoadCallBack cb)
    {
        if (!fashionData.IsValid)
        {
            cb(null);
            return;
        }

        List<string> pathList = new List<string>();

        // The actor's run and stand animation paths are always included.
        int actor = fashionData.Actor;
        string runPath = CDataMgr.Actor.GetData(actor, "Run") as string;
        pathList.Add(BundleManager.GetDownLoadAssetPath(runPath));
        string standPath = CDataMgr.Actor.GetData(actor, "Stand") as string;
        pathList.Add(BundleManager.GetDownLoadAssetPath(standPath));

        // Weapon and body model bundles are added only when the fashion changes equipment.
        if (fashionData.IsChangeEquip)
        {
            pathList.Add(BundleManager.GetDownLoadAssetPath(fashionData.WeaponModel));
            pathList.Add(BundleManager.GetDownLoadAssetPath(fashionData.BodyModel));
        }

        // All paths are downloaded through a single call that invokes cb.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(pathList, cb);
    }
}
