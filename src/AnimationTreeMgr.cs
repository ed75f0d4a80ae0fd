/*
 * Loads animation trees from XML text assets by name and caches each parsed tree, so repeat
 * requests share one AnimationTree. Load wraps that shared tree in a new AnimationTreeIns for each
 * call.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class AnimationTreeMgr : Singleton<AnimationTreeMgr>
{
    private Dictionary<string, AnimationTree> mAllTrees = new Dictionary<string, AnimationTree>();

    public AnimationTree LoadTree(string name)
    {
        AnimationTree tree = null;

        if (!mAllTrees.ContainsKey(name))
        {
            // A name that doesn't resolve to a TextAsset leaves textAsset null, and reading its
            // text then throws.
            UnityEngine.TextAsset textAsset = Singleton<DataLoader>.Instance.LoadCommonData(name) as UnityEngine.TextAsset;
            XmlReader textReader = XmlReader.Create(new StringReader(textAsset.text));

            tree = new AnimationTree();
            tree.LoadXML(textReader);
            textReader.Close();
            // Set after LoadXML, which empties the name as its last step.
            tree.m_Name = name;
            mAllTrees.Add(name, tree);
        }
        else
        {
            tree = mAllTrees[name];
        }

        return tree;
    }

    public AnimationTreeIns Load(string name)
    {
        return new AnimationTreeIns(LoadTree(name)); ;
    }
}
