// Stand-in for the EasyMotion2D plug-in's SpriteRenderer: holds the posed sprites and their bounds; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteRenderer : MonoBehaviour
    {
        public Color color = Color.white;
        public int depth;
        public Vector2 localPosition = Vector2.zero;
        public Vector2 localScale = Vector2.one;
        public float scaleFactor = 1f;
        public bool visible = true;
        public SpriteRenderModeSetting renderMode;
        public SpriteRendererUpdateMode updateMode = SpriteRendererUpdateMode.Auto;
        public SpriteRendererAABB boundingAABB = new SpriteRendererAABB();

        protected Color __colorLT = Color.white;
        protected Color __colorRT = Color.white;
        protected Color __colorLB = Color.white;
        protected Color __colorRB = Color.white;

        [SerializeField]
        private List<SpriteTransform> mTransforms = new List<SpriteTransform>();

        public bool IsCulled
        {
            get { return !visible || !enabled; }
        }

        protected void OnEnable()
        {
        }

        protected void OnDestroy()
        {
        }

        public void Init()
        {
            Apply();
        }

        public void Clear()
        {
            mTransforms.Clear();
        }

        public void Resize(int count)
        {
            if (mTransforms.Capacity < count)
            {
                mTransforms.Capacity = count;
            }
        }

        public int AttachSprite(Sprite sprite)
        {
            SpriteTransform st = new SpriteTransform();
            st.sprite = sprite;
            if (sprite != null)
            {
                st.name = sprite.name;
            }
            mTransforms.Add(st);
            return mTransforms.Count - 1;
        }

        public int GetAttachSpriteCount()
        {
            return mTransforms.Count;
        }

        public Sprite GetAttachSprite(int index)
        {
            return mTransforms[index].sprite;
        }

        public SpriteTransform GetSpriteTransform(int index)
        {
            return index >= 0 && index < mTransforms.Count ? mTransforms[index] : null;
        }

        public SpriteTransform GetSpriteTransform(string name)
        {
            return mTransforms.Find(t => t.name == name);
        }

        public List<SpriteTransform> GetSpriteTransformsContainName(string name)
        {
            return mTransforms.FindAll(t => t.name.Contains(name));
        }

        // Works out the bounds of the sprites as placed; there is no mesh to build.
        public void Apply()
        {
            bool any = false;
            float xMin = 0, yMin = 0, xMax = 0, yMax = 0;
            foreach (SpriteTransform st in mTransforms)
            {
                if (st.sprite == null || st.sprite.vertices == null)
                {
                    continue;
                }
                foreach (Vector2 v in st.sprite.vertices)
                {
                    Vector2 p = Vector2.Scale(st.position + Vector2.Scale(v, st.scale), localScale) * scaleFactor;
                    xMin = any ? Mathf.Min(xMin, p.x) : p.x;
                    yMin = any ? Mathf.Min(yMin, p.y) : p.y;
                    xMax = any ? Mathf.Max(xMax, p.x) : p.x;
                    yMax = any ? Mathf.Max(yMax, p.y) : p.y;
                    any = true;
                }
            }
            boundingAABB.position = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
        }

        public void DoApply()
        {
            Apply();
        }

        public void drawBoundingBox(Vector3[] corners, Color lineColor)
        {
        }
    }
}
