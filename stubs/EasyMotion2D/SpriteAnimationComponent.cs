// Stand-in for the EasyMotion2D plug-in's SpriteAnimationComponent: one animated bone of a clip.
namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteAnimationComponent
    {
        public string name = string.Empty;
        public SpriteAnimationKeyFrame[] keyFrames = new SpriteAnimationKeyFrame[0];

        public SpriteAnimationComponent Copy()
        {
            SpriteAnimationComponent com = new SpriteAnimationComponent();
            com.name = name;
            com.keyFrames = new SpriteAnimationKeyFrame[keyFrames.Length];
            for (int i = 0; i < keyFrames.Length; i++)
            {
                com.keyFrames[i] = keyFrames[i].Copy();
            }
            return com;
        }

        // Frame in effect at time t: the last one that has started, blended into the next when smooth.
        public void Sample(float t, bool smooth, SpriteTransform target)
        {
            if (keyFrames.Length == 0)
            {
                return;
            }
            int i = 0;
            while (i + 1 < keyFrames.Length && keyFrames[i + 1].time <= t)
            {
                i++;
            }
            SpriteAnimationKeyFrame a = keyFrames[i];
            target.sprite = a.sprite;
            target.layer = a.layer;
            target.position = a.position;
            target.rotation = a.rotation;
            target.scale = a.scale;
            target.color = a.color;
            if (smooth && i + 1 < keyFrames.Length && t > a.time)
            {
                SpriteAnimationKeyFrame b = keyFrames[i + 1];
                float f = (t - a.time) / (b.time - a.time);
                target.position = UnityEngine.Vector2.Lerp(a.position, b.position, f);
                target.rotation = UnityEngine.Mathf.Lerp(a.rotation, b.rotation, f);
                target.scale = UnityEngine.Vector2.Lerp(a.scale, b.scale, f);
                target.color = UnityEngine.Color.Lerp(a.color, b.color, f);
            }
        }
    }
}
