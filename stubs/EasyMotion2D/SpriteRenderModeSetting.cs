// Stand-in for the EasyMotion2D plug-in's SpriteRenderModeSetting: a renderer's blending asset.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteRenderModeSetting : ScriptableObject
    {
        public SpriteRenderMode renderMode;
    }
}
