/*
 * Shows an NPC's name label, an optional delete marker and soul stars, all following a target
 * object. SetName reparents the label while keeping its local scale and rotation, stores the
 * target, text, colour and height, and switches it on through Visible. Update then moves the label
 * above the target each frame, sets its draw depth from its height, and places the delete marker
 * 40 units above it when ShowDelFlag is set. AddDeleteFlag creates that marker under the label's
 * parent, so OnDestroy destroys it explicitly.
 */
using UnityEngine;
using System;


public class NpcName : MonoBehaviour
{
    private GameObject m_gTarget;
    private int m_iProfession;
    public UILabel UIName;
    private float mHeight;
    GameObject DeleFlag;
    bool m_bShowDelFlag;

    GameObject m_SoulStar = null;

    public float Height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    // 是否显示删除标记
    public bool ShowDelFlag
    {
        get { return m_bShowDelFlag; }
        set { m_bShowDelFlag = value; }
    }

    public bool Working = true;


    void Start()
    {
        // When Start runs, it replaces any UILabel assigned earlier with the one on this object.
        UIName = GetComponent<UILabel>();
    }

    /// <summary>
    /// This toggles only the label's object, leaving Working and the delete marker as they are,
    /// unlike Visible.
    /// </summary>
    public bool visiable
    {
        set {
            if (UIName != null) {
                UIName.gameObject.SetActive(value);
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        if (Working)
        {
            if (m_gTarget != null)
            {
                Vector3 pos = m_gTarget.transform.position;
                pos.y += mHeight;
                pos.z = 0f;
                transform.position = pos;
                // The depth is the truncated world height, e.g. y 123.7 gives 123, so higher
                // labels get larger depths.
                UIName.depth = (int)pos.y;

                if (DeleFlag != null)
                {
                    // The marker is switched off every frame and back on only while the flag is
                    // set, so clearing the flag hides it on the next Update.
                    DeleFlag.SetActive(false);
                    if (m_bShowDelFlag)
                    {
                        DeleFlag.SetActive(true);
                        DeleFlag.transform.localPosition = new Vector3(
                            transform.localPosition.x,
                            transform.localPosition.y + 40,
                            transform.localPosition.z);
                        UISprite sprite = DeleFlag.GetComponent<UISprite>();
                        if (sprite != null)
                        {
                            sprite.depth = UIName.depth;
                            sprite.material = sprite.atlas.spriteMaterial;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces any earlier star object and activates the first starCount children of its layout,
    /// so starCount must not exceed the number of children.
    /// </summary>
    public void SetSoulStar(int starCount)
    {
        if (m_SoulStar != null)
        {
            GameObject.Destroy(m_SoulStar);
        }
        m_SoulStar = NGUITools.AddChildByPath("Ghost/Stars", gameObject);
        float originalScale = gameObject.transform.localScale.x;
        // Each axis is divided by the square of the x scale; with a uniform scale of 2 this gives
        // 2/4 = 0.5, the inverse of the parent scale.
        m_SoulStar.transform.localScale = gameObject.transform.localScale / (originalScale * originalScale);
        UILineFlowLayout script = m_SoulStar.GetComponent<UILineFlowLayout>();
        for (int i = 0; i < starCount; ++i)
        {
            GameObjectOperator.SetGameObjectActive(script.childrens[i].tran);
        }

        // Centres the row of stars horizontally, e.g. 3 stars start at x = -1.
        script.transform.localPosition = new Vector3(-(starCount - 1) * 0.5f, -0.65f, 0f);
    }

    public void SetName(GameObject target, Color color, float height, Transform parent, String strName)
    {
        if (UIName != null && target != null)
        {
            Vector3 scale = transform.localScale;
            Quaternion rote = transform.localRotation;
            transform.parent = parent;
            transform.localScale = scale;
            transform.localRotation = rote;

            m_gTarget = target;
            UIName.text = strName;
            UIName.color = color;
            Working = true;
            Visible = true;
            mHeight = height;
        }
    }

    public void AddDeleteFlag(GameObject DelPrefab)
    {
        // The marker goes under this label's parent rather than under the label, so it is not
        // destroyed along with this object.
        DeleFlag = (GameObject)GameObject.Instantiate(DelPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        Quaternion rote = transform.localRotation;
        DeleFlag.transform.parent = transform.parent;
        DeleFlag.transform.localScale = new Vector3
            (38.0f, 34.0f, 1.0f);
        DeleFlag.transform.localRotation = rote;
    }

    // 是否显示删除符号
    public void ShowDeleteFlag(bool bShow)
    {
        m_bShowDelFlag = bShow;
    }

    // 是否显示
    public bool Visible
    {
        // Hiding also hides the delete marker. The getter reports activeSelf, which can differ
        // from Working.
        set
        {
            Working = value;
            if (!value && DeleFlag != null)
                DeleFlag.SetActive(false);
            gameObject.SetActive(value);
        }
        get
        {
            return gameObject.activeSelf;
        }
    }

    void OnDestroy()
    {
        if (DeleFlag != null)
        {
            GameObject.Destroy(DeleFlag);
            DeleFlag = null;
        }
    }
}
