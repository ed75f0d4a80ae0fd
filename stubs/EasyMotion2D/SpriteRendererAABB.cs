// Stand-in for the EasyMotion2D plug-in's renderer bounds: the rectangle its sprites cover.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteRendererAABB
    {
        public Rect position;
    }
}
