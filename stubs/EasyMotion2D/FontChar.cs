// Stand-in for the EasyMotion2D plug-in's FontChar: one glyph of a font and its sprite.
namespace EasyMotion2D
{
    [System.Serializable]
    public class FontChar
    {
        public int id;
        public int width;
        public int height;
        public int xOffset;
        public int yOffset;
        public int xAdvance;
        public Sprite sprite;
    }
}
