// Stand-in for the EasyMotion2D plug-in's ParticleContainer: the particle prefabs attached to an animation.
using UnityEngine;

namespace EasyMotion2D
{
    public class ParticleContainer : MonoBehaviour
    {
        public GameObject[] mParticleRes = new GameObject[0];
    }
}
