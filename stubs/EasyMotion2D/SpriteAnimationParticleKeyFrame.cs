// Stand-in for the EasyMotion2D plug-in's particle key frame: a particle prefab a clip shows.
using UnityEngine;

namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteAnimationParticleKeyFrame
    {
        public float time;
        public string mParticleResPath = string.Empty;
        public GameObject mParticleRes;
    }
}
