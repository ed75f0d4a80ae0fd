/*
 * Defines a graph of animation nodes, where each named input on a node links to a target node, and
 * converts it to and from XML and Unity-serializable fields. AnimationTree owns the node list and
 * writes each node inside a Node element; the node writes its own attributes and its Connect
 * children. A link's target is saved as its index in the tree's node list. On load, every node is
 * read first and EndLoadXML then turns the stored indexes back into node references. OnSave and
 * OnLoad copy the editor rectangle and fade color into plain float fields, because the Rect and
 * Color fields are marked NonSerialized.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;
using Object = UnityEngine.Object;



[Serializable]
public class AnimationConnect
{
    /// <summary>
    /// Index of the target node as read from XML; -1 means no target. Only LoadXML sets it and only
    /// EndLoadXML reads it.
    /// </summary>
    public int mConnectNodeIdx = -1;
    /// <summary>
    /// Target node reference; null when unlinked, and SaveXML then writes id -1.
    /// </summary>
    public AnimationNode m_ConnectNode;
    public float m_fAcceptTime;

    public float m_fFadeTime;

    // 是否可以从打断点的节点继续播放下一个动作
    // 使用场景：不是立即切换，而是到达某个节点后切换
    public bool m_bChangeImmediate = true;

    public void OnSave()
    {
    }

    public void OnLoad()
    {
    }
}

[Serializable]
public class AnimationNode
{
    public string m_Name { get; set; }

    /// <summary>
    /// Keyed by input name, so each input can hold at most one link; m_Inputs is meant to list the
    /// same keys in the same order.
    /// </summary>
    public Dictionary<string, AnimationConnect> m_Connects = new Dictionary<string, AnimationConnect>();
    [NonSerialized]
    public List<string> m_Inputs = new List<string>();
    [NonSerialized]
    public Rect m_Rect = new Rect(0, 0, 100, 50);
    /// <summary>
    /// Plain copies of m_Rect, which is not serialized itself; OnSave fills them, and OnLoad and
    /// SaveXML read them.
    /// </summary>
    float x;
    float y;
    /// <summary>
    /// If OnLoad runs before any OnSave or LoadXML, m_Rect becomes 0,0,10,10 rather than keeping
    /// its 100x50 default.
    /// </summary>
    float width = 10;
    float height = 10;
    public string m_strOutput;

    /// <summary>
    /// Appends every key to m_Inputs without clearing it first, then restores the rectangle from
    /// the saved floats.
    /// </summary>
    public virtual void OnLoad()
    {
        foreach (var str in m_Connects.Keys)
        {
            m_Inputs.Add(str);
        }
        m_Rect.x = x;
        m_Rect.y = y;
        m_Rect.width = width;
        m_Rect.height = height;

        foreach (var connect in m_Connects.Values)
        {
            connect.OnLoad();
        }
    }
    public virtual void OnSave()
    {
        x = m_Rect.x;
        y = m_Rect.y;
        width = m_Rect.width;
        height = m_Rect.height;

        foreach (var connect in m_Connects.Values)
        {
            connect.OnSave();
        }
    }
    /// <summary>
    /// Writes attributes onto the element the caller has already opened, then adds one Connect
    /// child per link. x, y, w and h come from the float fields, so OnSave must run first or stale
    /// values are written.
    /// </summary>
    public virtual void SaveXML(XmlWriter textWriter, List<AnimationNode> nodes)
    {
        textWriter.WriteAttributeString("name", m_Name);
        textWriter.WriteAttributeString("x", x.ToString());
        textWriter.WriteAttributeString("y", y.ToString());
        textWriter.WriteAttributeString("w", width.ToString());
        textWriter.WriteAttributeString("h", height.ToString());
        if (m_strOutput != null)
            textWriter.WriteAttributeString("output", m_strOutput);

        foreach (KeyValuePair<string, AnimationConnect> pair in m_Connects)
        {
            AnimationConnect connect = pair.Value;
            textWriter.WriteStartElement("Connect");
            textWriter.WriteAttributeString("name", pair.Key);
            // Finds the target by reference in the tree's list; if the target is nodes[2] the id
            // is "2", and a null or missing target stays -1.
            int idx = -1;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (connect.m_ConnectNode == nodes[i])
                {
                    idx = i;
                    break;
                }
            }
            textWriter.WriteAttributeString("id", idx.ToString());
            textWriter.WriteAttributeString("acctime", connect.m_fAcceptTime.ToString());
            textWriter.WriteAttributeString("immediate", connect.m_bChangeImmediate ? "1" : "0");
            textWriter.WriteAttributeString("fadetime", connect.m_fFadeTime.ToString());
            textWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Expects the reader on a Node start element, and float.Parse throws if x, y, w or h is
    /// missing. A missing output attribute leaves m_strOutput null, which matches SaveXML leaving
    /// it out.
    /// </summary>
    public virtual void LoadXML(XmlReader reader)
    {
        m_Name = reader.GetAttribute("name");
        x = float.Parse(reader.GetAttribute("x"));
        y = float.Parse(reader.GetAttribute("y"));
        width = float.Parse(reader.GetAttribute("w"));
        height = float.Parse(reader.GetAttribute("h"));
        m_strOutput = reader.GetAttribute("output");
        m_Connects.Clear();
        // A self-closing Node has no children and no end tag, so reading on would eat the elements
        // that follow it.
        if (reader.IsEmptyElement)
            return;
        while (reader.Read())
        {
            // Two Connect elements with the same name make Dictionary.Add throw.
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "Connect")
            {
                string inout_name = reader.GetAttribute("name");
                AnimationConnect connect = new AnimationConnect();
                // Only the index is kept here, since nodes later in the file don't exist yet.
                connect.mConnectNodeIdx = int.Parse(reader.GetAttribute("id"));
                connect.m_fAcceptTime = float.Parse(reader.GetAttribute("acctime"));
                connect.m_bChangeImmediate = reader.GetAttribute("immediate") == "1" ? true : false;
                connect.m_fFadeTime = float.Parse(reader.GetAttribute("fadetime"));
                m_Connects.Add(inout_name, connect);
            }
            // Stops on this node's end tag so the tree's loop resumes at the next sibling.
            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Node")
            {
                break;
            }
        }
    }

    /// <summary>
    /// Must run only after every node is loaded; an id outside the list throws.
    /// </summary>
    public virtual void EndLoadXML(List<AnimationNode> nodes)
    {
        foreach (AnimationConnect connect in m_Connects.Values)
        {
            if (connect.mConnectNodeIdx != -1)
            {
                connect.m_ConnectNode = nodes[connect.mConnectNodeIdx];
            }
        }
    }

    public virtual void Init(AnimationTree aniTree, int index)
    {
    }
    public virtual void Init(AnimationTree aniTree, int index, EasyMotion2D.SpriteAnimationClip clip, List<EasyMotion2D.SpriteAnimationClip> effectClips)
    {
    }
    public virtual void ChangeClip()
    {
    }
    public virtual bool IsState()
    {
        return false;
    }
    public virtual void Update()
    {
    }
    public virtual void Start(string strInput)
    {

    }
    public virtual AnimationStatusIns InstanceNode()
    {
        return new AnimationStatusIns(this);
    }
    /// <summary>
    /// Returns the existing link for a name that is already present, so the same input is never
    /// added twice; a new name also goes into m_Inputs.
    /// </summary>
    public virtual AnimationConnect AddConnect(string strInput)
    {
        if (m_Connects.ContainsKey(strInput))
        {
            return m_Connects[strInput];
        }
        AnimationConnect connect = new AnimationConnect();
        m_Connects.Add(strInput, connect);
        m_Inputs.Add(strInput);
        return connect;
    }
    /// <summary>
    /// accept is a position in the dictionary's enumeration order and is used as the same index
    /// into m_Inputs. The break right after Remove matters, because changing the dictionary
    /// invalidates the running enumerator. An accept that is out of range removes nothing.
    /// </summary>
    public virtual void RemoveConnect(int accept)
    {
        int i = 0;
        foreach (var pair in m_Connects)
        {
            if (i == accept)
            {
                m_Connects.Remove(pair.Key);
                m_Inputs.RemoveAt(i);
                m_Rect.height = 0;
                break;
            }
            ++i;
        }
    }
    /// <summary>
    /// Keeps the input entry but drops its target, so it is saved with id -1.
    /// </summary>
    public virtual void DisConnect(int accept)
    {
        int i = 0;
        foreach (var pair in m_Connects)
        {
            if (i == accept)
            {
                pair.Value.m_ConnectNode = null;
                break;
            }
            ++i;
        }
    }
}

public class EffectClip
{
    public string m_strName;
    public float m_fTime;
    public EasyMotion2D.SpriteRenderMode m_RenderMode;

    public int EffectId = 0;
    public string m_strBone;
    public float m_fOffsetX = 0.0f;
    public float m_fOffsetY = 0.0f;

    public string ChangeColor;

    public float Zoom;
}

[Serializable]
public class AnimationStatus : AnimationNode
{
    /// <summary>
    /// Not serialized; the four channel floats below carry it through OnSave and OnLoad.
    /// </summary>
    [NonSerialized]
    public Color m_FadeColor = Color.white;
    public float m_FadeColorA;
    public float m_FadeColorR;
    public float m_FadeColorG;
    public float m_FadeColorB;

    public string m_AnimationName { get; set; }
    public bool m_bLoop;
    public float m_fCustomTime;
    public float m_fBeforeWaitTime;
    public float m_fWaitTime;
    public FadeColorMode m_eFadeColorMode;
    public bool m_bSmooth = true;
    public bool NeedConditionalUsed = false;

    public override void OnLoad()
    {
        base.OnLoad();
        m_FadeColor.a = m_FadeColorA;
        m_FadeColor.r = m_FadeColorR;
        m_FadeColor.g = m_FadeColorG;
        m_FadeColor.b = m_FadeColorB;
    }
    public override void OnSave() 
    {
        base.OnSave();
        m_FadeColorA = m_FadeColor.a;
        m_FadeColorR = m_FadeColor.r;
        m_FadeColorG = m_FadeColor.g;
        m_FadeColorB = m_FadeColor.b;
    }

    /// <summary>
    /// Writes its own attributes before calling base, because base ends by writing Connect child
    /// elements and no attributes can be added to the element after that.
    /// </summary>
    public override void SaveXML(XmlWriter textWriter, List<AnimationNode> nodes)
    {
        textWriter.WriteAttributeString("loop", m_bLoop ? "1" : "0");
        textWriter.WriteAttributeString("custime", m_fCustomTime.ToString());
        if (m_AnimationName != null)
            textWriter.WriteAttributeString("anim", m_AnimationName);
        textWriter.WriteAttributeString("beforewait", m_fBeforeWaitTime.ToString());
        textWriter.WriteAttributeString("waittime", m_fWaitTime.ToString());
        textWriter.WriteAttributeString("fade", ((int)m_eFadeColorMode).ToString());
        textWriter.WriteAttributeString("smooth", m_bSmooth ? "1" : "0");
        textWriter.WriteAttributeString("ca", m_FadeColorA.ToString());
        textWriter.WriteAttributeString("cr", m_FadeColorR.ToString());
        textWriter.WriteAttributeString("cg", m_FadeColorG.ToString());
        textWriter.WriteAttributeString("cb", m_FadeColorB.ToString());
        textWriter.WriteAttributeString("NeedConditionalUsed", NeedConditionalUsed ? "1" : "0");
        base.SaveXML(textWriter, nodes);
    }

    /// <summary>
    /// Reads its own attributes first, because base.LoadXML moves the reader forward into the
    /// children.
    /// </summary>
    public override void LoadXML(XmlReader reader)
    {
        // Only "1" gives true, so a missing or different value reads as false, and the same holds
        // for smooth and NeedConditionalUsed.
        m_bLoop = reader.GetAttribute("loop") == "1" ? true : false;
        m_fCustomTime = float.Parse(reader.GetAttribute("custime"));
        m_AnimationName = reader.GetAttribute("anim");
        m_fBeforeWaitTime = float.Parse(reader.GetAttribute("beforewait"));
        m_fWaitTime = float.Parse(reader.GetAttribute("waittime"));
        // The number is cast to the enum without a range check.
        m_eFadeColorMode = (FadeColorMode)(int.Parse(reader.GetAttribute("fade")));
        m_bSmooth = reader.GetAttribute("smooth") == "1" ? true : false;
        m_FadeColorA = float.Parse(reader.GetAttribute("ca"));
        m_FadeColorR = float.Parse(reader.GetAttribute("cr"));
        m_FadeColorG = float.Parse(reader.GetAttribute("cg"));
        m_FadeColorB = float.Parse(reader.GetAttribute("cb"));
        NeedConditionalUsed = reader.GetAttribute("NeedConditionalUsed") == "1" ? true : false;
        base.LoadXML(reader);
    }

    public override void Init(AnimationTree aniTree, int index)
    {
    }
    public override void ChangeClip()
    {
    }

    void CreateEffectClip(int index, string str, int depthoffset)
    {
    }

    public override bool IsState()
    {
        return true;
    }
    public override void Update()
    {
    }

    public override AnimationStatusIns InstanceNode()
    {
        return new AnimationStatusIns(this);
    }

    public override void Start(string strInput)
    {

    }
    public bool Contain(string strMessage)
    {
        return m_Connects.ContainsKey(strMessage);
    }

    public void ChangeState(string strMessage, bool bForce, AnimationTrigger animationStart)
    {
    }
}

[Serializable]
public class AnimationTree
{
    public string m_Name { get; set; }

    /// <summary>
    /// A node's position in this list is the id written for links to it, so inserting or removing a
    /// node changes the saved ids.
    /// </summary>
    public List<AnimationNode> m_AnimationNodes = new List<AnimationNode>();
    public List<string> m_Inputs = new List<string>();


    /// <summary>
    /// Starts with a "none" input; LoadXML clears the list, so after loading it holds only the
    /// inputs read from the file.
    /// </summary>
    public AnimationTree()
    {
        m_Inputs.Add("none");
    }
    private void OnLoad()
    {
        if (m_AnimationNodes != null)
            foreach (var node in m_AnimationNodes)
            {
                node.OnLoad();
            }
    }
    public void OnSave()
    {
        if (m_AnimationNodes != null)
            foreach (var node in m_AnimationNodes)
            {
                node.OnSave();
            }
    }
    /// <summary>
    /// Nodes are written in list order so that the ids in their Connect elements match their
    /// positions on reload.
    /// </summary>
    public void SaveXML(XmlWriter textWriter)
    {
        textWriter.WriteStartDocument(true);
        textWriter.WriteStartElement("AniTree");
        textWriter.WriteAttributeString("name", m_Name);
        for (int i = 0; i < m_AnimationNodes.Count; i++)
        {
            textWriter.WriteStartElement("Node");
            m_AnimationNodes[i].SaveXML(textWriter, m_AnimationNodes);
            textWriter.WriteEndElement();
        }

        for (int i = 0; i < m_Inputs.Count; i++)
        {
            textWriter.WriteStartElement("Input");
            textWriter.WriteAttributeString("name", m_Inputs[i]);
            textWriter.WriteEndElement();
        }
        textWriter.WriteEndElement();
    }
    /// <summary>
    /// Every Node element becomes an AnimationStatus whatever was saved. Links are resolved only
    /// after the whole document has been read.
    /// </summary>
    public void LoadXML(XmlReader reader)
    {
        m_AnimationNodes.Clear();
        m_Inputs.Clear();
        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == "AniTree")
                {
                    m_Name = reader.GetAttribute("name");
                }
                else if (reader.Name == "Node")
                {
                    AnimationNode node = new AnimationStatus();
                    node.LoadXML(reader);
                    m_AnimationNodes.Add(node);
                }
                else if (reader.Name == "Input")
                {
                    string strInput = reader.GetAttribute("name");
                    m_Inputs.Add(strInput);
                }
            }
        }
        foreach (var node in m_AnimationNodes)
        {
            node.EndLoadXML(m_AnimationNodes);
        }

        // Drops the name read from the AniTree element; callers such as AnimationTreeMgr.LoadTree
        // set the name afterwards.
        m_Name = string.Empty;
    }
    /// <summary>
    /// Clears every link that points to the removed node so nothing refers to it, and later nodes
    /// move down one index.
    /// </summary>
    public void Remove(AnimationNode removenode)
    {
        m_AnimationNodes.Remove(removenode);

        foreach (var node in m_AnimationNodes)
        {
            foreach (var value in node.m_Connects)
            {
                if (value.Value.m_ConnectNode == removenode)
                {
                    value.Value.m_ConnectNode = null;
                }
            }
        }
    }
    public void Remove(int index)
    {
        Remove(m_AnimationNodes[index]);
    }

    public static AnimationTree Load( string strName)
    {
        // The as cast yields null when the resource is missing or is not an AnimationTreeAsset,
        // and the next line would then throw.
        var asset = UnityEngine.Resources.Load(strName, typeof(AnimationTreeAsset)) as AnimationTreeAsset;
        var tree =  asset.DeSerialize();
        tree.m_Name = strName;
        return tree;
    }
}

public class AnimationTreeAsset : UnityEngine.ScriptableObject
{
    /// <summary>
    /// Unity keeps this byte array in the asset.
    /// </summary>
    [UnityEngine.SerializeField]
    private byte[] m_Data;
    public void Serialize(AnimationTree aniTree)
    {
    }
    public AnimationTree DeSerialize()
    {
        return null;
    }
}
