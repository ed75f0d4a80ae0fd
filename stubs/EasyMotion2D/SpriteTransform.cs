// Stand-in for the EasyMotion2D plug-in's SpriteTransform: one posed sprite (bone) of a renderer.
using UnityEngine;

namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteTransform
    {
        public string name = string.Empty;
        public Vector2 position = Vector2.zero;
        public float rotation;
        public Vector2 scale = Vector2.one;
        public Color color = Color.white;
        public int layer;
        public Sprite sprite;
        public SpriteRenderMode renderMode;
        public SpriteAnimationComponent component;
    }
}
