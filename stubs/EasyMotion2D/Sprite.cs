// Stand-in for the EasyMotion2D plug-in's Sprite: a textured quad asset; nothing is drawn.
using UnityEngine;

namespace EasyMotion2D
{
    public class Sprite : ScriptableObject
    {
        public Texture2D image;
        public Texture2D atlas;
        public string linkedTexturePath = string.Empty;
        public Vector2[] vertices = new Vector2[4];
        public Vector2[] uvs = new Vector2[4];

        public void Init()
        {
            if (vertices == null || vertices.Length < 4) vertices = new Vector2[4];
            if (uvs == null || uvs.Length < 4) uvs = new Vector2[4];
        }
    }
}
