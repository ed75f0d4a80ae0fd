// Stand-in for the EasyMotion2D plug-in's BitmapFontTextRenderer: a text in a bitmap font; draws nothing.
using UnityEngine;

namespace EasyMotion2D
{
    public class BitmapFontTextRenderer : SpriteRenderer
    {
        public string text = string.Empty;
        public Vector2 textAreaSize = new Vector2(100, 50);

        public Color colorLT { get { return __colorLT; } set { __colorLT = value; } }
        public Color colorRT { get { return __colorRT; } set { __colorRT = value; } }
        public Color colorLB { get { return __colorLB; } set { __colorLB = value; } }
        public Color colorRB { get { return __colorRB; } set { __colorRB = value; } }
    }
}
