// Stand-in for the EasyMotion2D plug-in's SpriteAnimationKeyFrame: a component's pose at a time.
using UnityEngine;

namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteAnimationKeyFrame
    {
        public float time;
        public Vector2 position = Vector2.zero;
        public float rotation;
        public Vector2 scale = Vector2.one;
        public Color color = Color.white;
        public int layer;
        public Sprite sprite;
        public SpriteAnimationClip refClip;

        public void SetSprite(Sprite spr)
        {
            sprite = spr;
        }

        public void SetClip(SpriteAnimationClip clip)
        {
            refClip = clip;
        }

        public SpriteAnimationKeyFrame Copy()
        {
            return (SpriteAnimationKeyFrame)MemberwiseClone();
        }
    }
}
