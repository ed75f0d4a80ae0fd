/*
 * Loads, saves and queries a map from bundle name to the bundles it depends on, and uses that map
 * to re-link loaded assets to their textures, clips and particle objects. Start fills the map from
 * an XML file or string; each "Node" element opens a new entry, and the child elements after it
 * are attached to that entry. End writes the map back to the same file path and then empties it.
 * The lookup and attach methods only read the map, so Start must run before them. The texture
 * helpers match sprites to textures by name.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// bundle依赖关系解析类
/// </summary>
public class BundleDependencyManager : Singleton<BundleDependencyManager>
{
    private const string DirectName = "Assets/VersionData/";
    private const string FileName = "Assets/VersionData/bundleDepend.xml";
    /// <summary>
    /// Key is the name of a top-level "Node" bundle. Each value keeps its own bdList of child
    /// entries, keyed by child name.
    /// </summary>
    Dictionary<string, BundleDepend> bdList = new Dictionary<string, BundleDepend>();

    /// <summary>
    /// Clears the map and reads from the local file when isStarFromLocal is true, otherwise from
    /// the xml string. If the local file is missing, the method logs the path and returns, which
    /// leaves the map empty.
    /// </summary>
    public void Start(bool isStarFromLocal, string xml = "")
    {
        bdList.Clear();
        XmlReader reader = null;
        if (isStarFromLocal)
        {
            if (File.Exists(FileName))
            {
                reader = XmlReader.Create(FileName);
            }
            else
            {
                Debug.Log(FileName);
                return;
            }
        }
        else
        {
            reader = XmlReader.Create(new StringReader(xml));
        }

        // Holds the most recent Node entry, so each child element that follows is added to that
        // entry's bdList.
        BundleDepend bd = null;
        try
        {
        while (reader.Read())
        {
            // The reader walks every FileName element in document order, however deeply it is
            // nested. The Type attribute alone decides whether an element is a top-level entry or
            // a child.
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "FileName")
            {
                string bundleTypeStr = reader.GetAttribute("Type");
                if (bundleTypeStr == "Node")
                {
                    string bundleName = reader.GetAttribute("Name");
                    bd = null;
                    bd = new BundleDepend(bundleName);
                    bd.bundleDependType = AssetBundleDependDataType.Node;
                    // A second Node with the same Name makes Dictionary.Add throw, and the finally
                    // block still closes the reader.
                    bdList.Add(bundleName, bd);

                    string assetTypeStr = reader.GetAttribute("AssetType");
                    // AssetType is stored as the enum's integer value. A missing or non-numeric
                    // attribute makes int.Parse throw.
                    bd.AssetType = (E_DependAssetType)(int.Parse(assetTypeStr));
                    string refClipListStr = reader.GetAttribute("RefClip");
                    if (!string.IsNullOrEmpty(refClipListStr))
                    {
                        // RefClip holds "name,pos" pairs joined by ';'. For example,
                        // "walk,3;run,7" yields two RefClip entries, walk at position 3 and run at
                        // position 7.
                        string[] refClipArray = refClipListStr.Split(';');
                        foreach (string item in refClipArray)
                        {
                            string[] itemArray = item.Split(',');
                            RefClip refClip = new RefClip();
                            refClip.Name = itemArray[0];
                            refClip.Pos = int.Parse(itemArray[1]);
                            bd.refClipList.Add(refClip);
                        }
                    }
                }
                else if (bundleTypeStr == "Leaf")
                {
                    string bundleName = reader.GetAttribute("Name");
                    // A child whose name is already in the current entry's list is ignored, so the
                    // first occurrence keeps its type.
                    if (!bd.bdList.ContainsKey(bundleName))
                    {
                        BundleDepend leafBd = new BundleDepend(bundleName);
                        leafBd.bundleDependType = AssetBundleDependDataType.Leaf;
                        bd.bdList.Add(reader.GetAttribute("Name"), leafBd);
                    }
                }
                else if (bundleTypeStr == "Reference")
                {
                    string bundleName = reader.GetAttribute("Name");
                    if (!bd.bdList.ContainsKey(bundleName))
                    {
                        BundleDepend leafBd = new BundleDepend(bundleName);
                        leafBd.bundleDependType = AssetBundleDependDataType.Reference;
                        bd.bdList.Add(reader.GetAttribute("Name"), leafBd);
                    }
                }
                else if (bundleTypeStr == "ReferenceNode")
                {
                    string bundleName = reader.GetAttribute("Name");
                    if (!bd.bdList.ContainsKey(bundleName))
                    {
                        BundleDepend leafBd = new BundleDepend(bundleName);
                        leafBd.bundleDependType = AssetBundleDependDataType.ReferenceNode;
                        bd.bdList.Add(reader.GetAttribute("Name"), leafBd);
                    }
                }
            }
        }
        }
        finally
        {
            reader.Close();
        }
    }

    /// <summary>
    /// Each entry becomes a FileName element that holds its Name, Type, AssetType and RefClip
    /// attributes, with its children nested inside it as FileName elements that carry only Name and
    /// Type. Start reads the children back as children because they follow their parent in document
    /// order.
    /// </summary>
    public void End()
    {
        Debug.Log("BundleDependencyManager End");
        if (!Directory.Exists(DirectName))
        {
            Directory.CreateDirectory(DirectName);
        }
        // FileMode.Create overwrites any earlier file.
        FileStream fs = new FileStream(FileName, FileMode.Create);
        XmlWriter writer = XmlWriter.Create(fs);
        writer.WriteStartDocument(true);
        writer.WriteStartElement("Root");
        foreach (var value in bdList)
        {
            BundleDepend t = value.Value;
            writer.WriteStartElement("FileName");
            writer.WriteAttributeString("Name", value.Key);
            writer.WriteAttributeString("Type", t.AssetBundleDependDataTypeStr);
            writer.WriteAttributeString("AssetType", ((int)t.AssetType).ToString());
            string refClipStr = string.Empty;
            foreach (RefClip refClip in t.refClipList)
            {
                // Rebuilds the same "name,pos;name,pos" format that Start splits. A separator goes
                // in only before the second and later pairs.
                refClipStr += (refClipStr.Length > 0 ? ";" : "") + refClip.Name + "," + refClip.Pos;
            }
            writer.WriteAttributeString("RefClip", refClipStr);
            foreach (var item in t.bdList)
            {
                BundleDepend child = item.Value;
                writer.WriteStartElement("FileName");
                writer.WriteAttributeString("Name", item.Key);
                writer.WriteAttributeString("Type", child.AssetBundleDependDataTypeStr);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
        writer.WriteEndDocument();

        // The map is emptied here, after the document is fully written. Queries made after End
        // find nothing until Start runs again.
        bdList.Clear();

        writer.Close();
        fs.Close();
    }

    /// <summary>
    /// Returns the distinct clip names from the entry's RefClip list in their first-seen order. The
    /// list is empty for an unknown name.
    /// </summary>
    public List<string> GetRefClip(string name)
    {
        List<string> refClips = new List<string>();

        if (bdList.ContainsKey(name) && bdList[name].refClipList.Count > 0)
        {
            foreach (RefClip r in bdList[name].refClipList)
            {
                if (!refClips.Contains(r.Name))
                {
                    refClips.Add(r.Name);
                }

            }
        }
        return refClips;
    }

    /// <summary>
    /// Collects the distinct names of the entry's direct children whose type is ReferenceNode. The
    /// list is empty for an unknown name.
    /// </summary>
    public List<string> GetRefNode(string name)
    {
        List<string> refNodes = new List<string>();
        BundleDepend bundleDepend = null;
        if (bdList.TryGetValue(name, out bundleDepend))
        {
            foreach (var item in bundleDepend.bdList)
            {
                if (item.Value.bundleDependType == AssetBundleDependDataType.ReferenceNode)
                {
                    if (!refNodes.Contains(item.Key))
                    {
                        refNodes.Add(item.Key);
                    }
                }
            }
        }
        return refNodes;
    }

    /// <summary>
    /// Returns the stored list object itself when the name is known, so changes the caller makes to
    /// it alter the map's data. Otherwise it returns a new empty list.
    /// </summary>
    public List<RefClip> AttachRefAnimationClip(string name)
    {
        List<RefClip> refClips = new List<RefClip>();
        if (bdList.ContainsKey(name))
        {
            refClips = bdList[name].refClipList;
        }
        return refClips;
    }

    /// <summary>
    /// Returns null, not an empty list, when the name is unknown. Otherwise it returns the distinct
    /// Leaf names gathered by the recursive overload.
    /// </summary>
    public List<string> GetDependencyList(string name)
    {
        List<string> childList = null;
        if (bdList.ContainsKey(name))
        {
            childList = new List<string>();
            BundleDepend bd = bdList[name];
            GetDependencyList(bd, childList);
        }
        return childList;
    }

    /// <summary>
    /// Leaf children are added once each. ReferenceNode children are skipped. Any other child type
    /// is searched recursively through that child's own bdList.
    /// </summary>
    private void GetDependencyList(BundleDepend bd, List<string> bds)
    {
        foreach (var item in bd.bdList)
        {
            if (item.Value.bundleDependType == AssetBundleDependDataType.ReferenceNode)
            {
                // not download in match
            }
            else if (item.Value.bundleDependType == AssetBundleDependDataType.Leaf)
            {
                if (!bds.Contains(item.Key))
                {
                    bds.Add(item.Key);
                }
            }
            else
            {
                this.GetDependencyList(item.Value, bds);
            }
        }
    }

    /// <summary>
    /// Lists every direct child name whatever its type, with no removal of duplicates, or returns
    /// null for an unknown name.
    /// </summary>
    public List<string> GetSpriteAnimationTexture(string name)
    {
        List<string> childList = null;
        if (bdList.ContainsKey(name))
        {
            childList = new List<string>();
            BundleDepend bd = bdList[name];
            foreach (var item in bd.bdList)
            {
                childList.Add(item.Key);
            }
        }
        return childList;
    }

    /// <summary>
    /// pos[i] says where childList[i] goes. The type checks use exact types, so subclasses of
    /// SpriteAnimationClip or GameObject fall through to the warning.
    /// </summary>
    public Object SetRefClips(Object parent, List<Object> childList, List<int> pos)
    {
        if (parent.GetType() == typeof(SpriteAnimationClip))
        {
            SpriteAnimationClip parentClip = parent as SpriteAnimationClip;
            for (int i = 0; i < childList.Count; i++)
            {
                // index counts keyframes across every component that EnumComponent visits, and it
                // restarts for each child clip. For example, with two components of two keyframes
                // each, pos[i] = 3 selects the second keyframe of the second component.
                int index = 0;
                SpriteAnimationClip childClip = childList[i] as SpriteAnimationClip;
                SpriteAnimationClipUtility.EnumComponent(parentClip, (SpriteAnimationComponent com) =>
                {
                    foreach (SpriteAnimationKeyFrame keyFrame in com.keyFrames)
                    {
                        if (index == pos[i])
                        {
                            keyFrame.SetClip(childClip);
                        }
                        index++;
                    }
                    return true;
                }, false);
            }
            return parentClip;
        }

        if (parent.GetType() == typeof(GameObject))
        {
            GameObject parentObj = parent as GameObject;
            for (int i = 0; i < childList.Count; i++)
            {
                // Here index counts clips across all SpriteAnimation components under the object,
                // including inactive ones. The matching clip is removed, and the child clip is
                // added in its place.
                int index = 0;
                SpriteAnimationClip childClip = childList[i] as SpriteAnimationClip;
                SpriteAnimation[] animations = parentObj.GetComponentsInChildren<SpriteAnimation>(true);
                for (int j = 0; j < animations.Length; j++)
                {
                    SpriteAnimationClip[] clips = SpriteAnimationUtility.GetAnimationClips(animations[j]);
                    for (int k = 0; k < clips.Length; k++)
                    {
                        if (index == pos[i])
                        {
                            animations[j].RemoveClip(clips[k]);
                            animations[j].AddClip(childClip);
                            // This break only leaves the loop over the current animation's clips.
                            break;
                        }
                        index++;
                    }
                }
            }
            return parentObj;
        }

        Debug.LogWarning("AttachAnimation Error !!!" + parent.name);
        return parent;
    }

    /// <summary>
    /// Each sprite's mSprite comes first, followed by its non-null Animations entries. When mSprite
    /// is null, that particle's animations are skipped as well, and only a log line is written.
    /// </summary>
    public static List<EasyMotion2D.Sprite> GetParticleContainerSprites(ParticleContainer container)
    {
        List<EasyMotion2D.Sprite> sprites = new List<EasyMotion2D.Sprite>();
        ParticleSpriteBase[] particleSprites = new ParticleSpriteBase[container.mParticleRes.Length];
        for (int i = 0; i < particleSprites.Length; i++)
        {
            particleSprites[i] = container.mParticleRes[i].GetComponent<ParticleSpriteBase>();
        }

        for (int i = 0; i < particleSprites.Length; i++)
        {
            if (particleSprites[i].mSprite == null)
            {
                Debug.Log(particleSprites[i].name + "Null Animation!");
            }
            else
            {
                sprites.Add(particleSprites[i].mSprite);
                if (particleSprites[i].Animations != null && particleSprites[i].Animations.Length > 0)
                {
                    for (int j = 0; j < particleSprites[i].Animations.Length; j++)
                    {
                        if (particleSprites[i].Animations[j] == null)
                        {
                            Debug.Log(particleSprites[i].name + "Null Animation!");
                        }
                        else
                        {
                            sprites.Add(particleSprites[i].Animations[j]);
                        }
                    }
                }
            }
        }
        return sprites;
    }

    /// <summary>
    /// Chooses how to re-link textures by the AssetType recorded for assetName. An unknown name, or
    /// an asset that does not cast to the expected type, is returned unchanged.
    /// </summary>
    public Object GetAttachAsset(string assetName, Object asset, List<Texture2D> textures)
    {
        if (!bdList.ContainsKey(assetName))
        {
            Debug.LogWarning("the asset Is Not dependcy asset + " + assetName);
            return asset;
        }

        switch (bdList[assetName].AssetType)
        {
            case E_DependAssetType.E_Animation:
                SpriteAnimationClip clip = asset as SpriteAnimationClip;
                if (clip == null)
                {
                    return asset;
                }
                // Textures are linked first; then the clip's particle keyframes are pointed at the
                // ReferenceNode bundles listed under assetName.
                ReConnectSpriteAnimationTexture(clip, textures);
                ReConnectAnimationParticle(clip, textures, assetName);
                return clip;
            case E_DependAssetType.E_Equip:
                EquipAsset equip = asset as EquipAsset;
                if (equip == null)
                {
                    return asset;
                }
                EasyMotion2D.Sprite[] equipSprites = equip.m_Sprites;
                for (int i = 0; i < equipSprites.Length; i++)
                {
                    SetSpriteImg(equipSprites[i], textures);
                }
                return equip;
            case E_DependAssetType.E_Particle:
                GameObject particleObj = asset as GameObject;
                if (particleObj == null)
                {
                    return asset;
                }
                ParticleContainer container = particleObj.GetComponent<ParticleContainer>();
                List<EasyMotion2D.Sprite> particleSprites = GetParticleContainerSprites(container);
                for (int i = 0; i < particleSprites.Count; i++)
                {
                    for (int j = 0; j < textures.Count; j++)
                    {
                        // A particle sprite takes the first texture whose name appears anywhere in
                        // its linkedTexturePath. Unlike SetSpriteImg, this branch replaces an
                        // image that is already set and does not call Init.
                        if (particleSprites[i].linkedTexturePath.Contains(textures[j].name))
                        {
                            particleSprites[i].image = textures[j];
                            break;
                        }
                    }
                }
                return asset;
            case E_DependAssetType.E_Map:
                GameObject mapObj = asset as GameObject;
                if (mapObj == null)
                {
                    return asset;
                }
                EasyMotion2D.SpriteRenderer[] renderers = mapObj.GetComponentsInChildren<EasyMotion2D.SpriteRenderer>(true);
                for (int i = 0; i < renderers.Length; i++)
                {
                    // Renderers that also have a SpriteAnimation component are skipped, so only
                    // their attached static sprites are re-linked.
                    if (renderers[i].GetComponent<SpriteAnimation>() == null)
                    {
                        for (int j = 0; j < renderers[i].GetAttachSpriteCount(); j++)
                        {
                            EasyMotion2D.Sprite sprite = renderers[i].GetAttachSprite(j);
                            SetSpriteImg(sprite, textures);
                        }
                    }
                }
                return asset;
            default:
                Debug.LogWarning("Attach Animation Error !!! + " + assetName);
                return asset;
        }
    }

    private void ReConnectSpriteAnimationTexture(SpriteAnimationClip clip, List<Texture2D> textures)
    {
        SetSpriteComponentTexture(clip.root, textures);
        foreach (SpriteAnimationComponent component in clip.subComponents)
        {
            SetSpriteComponentTexture(component, textures);
        }
    }

    /// <summary>
    /// Runs only when the clip has particle keyframes and the asset has at least one ReferenceNode
    /// child.
    /// </summary>
    private void ReConnectAnimationParticle(SpriteAnimationClip clip, List<Texture2D> textures, string assetName)
    {
        if (clip.particleKeyFrames != null && clip.particleKeyFrames.Length > 0)
        {
            List<string> refNodes = new List<string>();
            foreach (string key in bdList[assetName].bdList.Keys)
            {
                if (bdList[assetName].bdList[key].bundleDependType == AssetBundleDependDataType.ReferenceNode)
                {
                    refNodes.Add(key);
                }
            }

            if (refNodes.Count > 0)
            {
                for (int i = 0; i < clip.particleKeyFrames.Length; i++)
                {
                    string resPath = clip.particleKeyFrames[i].mParticleResPath;
                    for (int j = 0; j < refNodes.Count; j++)
                    {
                        // The match uses the part of the path from the last '/' onward, slash
                        // included. For example, "fx/hit/spark" gives "/spark", which matches a
                        // node named "bundles/fx/spark". The first matching node wins.
                        if (refNodes[j].Contains(resPath.Substring(resPath.LastIndexOf('/'))))
                        {
                            GameObject particleObj = Client.Instance.BundleManager.GetAsset(refNodes[j]) as GameObject;
                            if (clip.particleKeyFrames[i].mParticleRes != null && clip.particleKeyFrames[i].mParticleRes != particleObj)
                            {
                                Debug.LogWarning("Still Not Null!");
                                // A different object already in the keyframe is destroyed before
                                // being replaced. The second argument allows assets, not only
                                // scene objects, to be destroyed.
                                Object.DestroyImmediate(clip.particleKeyFrames[i].mParticleRes, true);
                            }
                            clip.particleKeyFrames[i].mParticleRes = particleObj;
                            break;
                        }
                    }
                }
            }
        }
    }

    private void SetSpriteComponentTexture(SpriteAnimationComponent component, List<Texture2D> textures)
    {
        foreach (SpriteAnimationKeyFrame keyFrame in component.keyFrames)
        {
            SetSpriteImg(keyFrame.sprite, textures);
        }
    }

    /// <summary>
    /// Sprites that are null or already have an image are left alone. With exactly one texture,
    /// that texture is used without any name check.
    /// </summary>
    private void SetSpriteImg(EasyMotion2D.Sprite sprite, List<Texture2D> textures)
    {
        if (sprite == null || sprite.image != null)
        {
            return;
        }

        if (textures.Count == 1)
        {
            sprite.image = textures[0];
            sprite.Init();
        }
        else
        {
            // The name to match is the atlas name when there is one, otherwise linkedTexturePath.
            // If both are empty, the sprite gets no image.
            string textureName = string.Empty;
            if (sprite.atlas != null)
            {
                textureName = sprite.atlas.name;
            }
            if (string.IsNullOrEmpty(textureName))
            {
                textureName = sprite.linkedTexturePath;
            }
            if (!string.IsNullOrEmpty(textureName))
            {
                // Names are compared by their string hash codes, and the first texture whose hash
                // equals the sprite's wins. Init runs only after an image has been assigned.
                int nameHash = textureName.GetHashCode();
                for (int i = 0; i < textures.Count; i++)
                {
                    if (textures[i].name.GetHashCode() == nameHash)
                    {
                        sprite.image = textures[i];
                        sprite.Init();
                        break;
                    }
                }
            }
        }
    }
}
