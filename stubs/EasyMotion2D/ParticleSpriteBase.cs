// Stand-in for the EasyMotion2D plug-in's ParticleSpriteBase: the sprites a particle shows.
using UnityEngine;

namespace EasyMotion2D
{
    public class ParticleSpriteBase : MonoBehaviour
    {
        public Sprite mSprite;
        public Sprite[] Animations = new Sprite[0];
    }
}
