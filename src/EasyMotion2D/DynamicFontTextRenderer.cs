using UnityEngine;
using System.Collections.Generic;

namespace EasyMotion2D
{
    [ExecuteInEditMode]
    public class DynamicFontTextRenderer : SpriteRenderer
    {
        [SerializeField] private string _text;
        [SerializeField] private Font _font;
        [SerializeField] private int _fontSize;
        [SerializeField] private FontStyle _fontStyle;
        [SerializeField] protected Color _colorLT = Color.white;
        [SerializeField] protected Color _colorRT = Color.white;
        [SerializeField] protected Color _colorLB = Color.white;
        [SerializeField] protected Color _colorRB = Color.white;
        [SerializeField] protected Vector2 _spacing = Vector2.zero;

        public TextAlignment textAlignment;
        public bool textArea;
        public Vector2 textAreaSize = new Vector2(100, 50);

        public string text 
        { 
            get {return _text;}
            set
            {
                // Copies the serialized corner colors into the values used for drawing.
                __colorLT = _colorLT;
                __colorRT = _colorRT;
                __colorLB = _colorLB;
                __colorRB = _colorRB;

                if (_fontWrapper != null)
                {
                    // Requests the glyphs before the new text is stored and laid out.
                    _fontWrapper.AddString(value, fontSize, fontStyle);
                }
                _text = value;
                updateText(text);
            }
        }

        public Font font 
        { 
            get {return _font;}
            set
            {
                _font = value;
                if (_font != null)
                {
                    // A null font leaves the previous wrapper in place.
                    _fontWrapper = DynamicFontManager.instance.GetFont(_font);
                }
                SetFont(text, fontSize, fontStyle);
                updateText(text);
            }
        }

        public int fontSize 
        { 
            get {return _fontSize;}
            set
            {
                // Requests glyphs at the new size before it is stored, since layout reads
                // fontSize.
                SetFont(text, value, _fontStyle);
                _fontSize = value;
                updateText(text);
            }
        }

        public FontStyle fontStyle 
        { 
            get {return _fontStyle;}
            set
            {
                SetFont(text, _fontSize, value);
                _fontStyle = value;
                updateText(text);
            }
        }
        public Color colorLT { get { return __colorLT; } set { __colorLT = _colorLT = value; } }
        public Color colorRT { get { return __colorRT; } set { __colorRT = _colorRT = value; } }
        public Color colorLB { get { return __colorLB; } set { __colorLB = _colorLB = value; } }
        public Color colorRB { get { return __colorRB; } set { __colorRB = _colorRB = value; } }

        public Vector2 spacing { get { return _spacing; } set { _spacing = value; updateText(text); } }

        bool _isInit;
        DynamicFontWrapper _fontWrapper;

        void OnEnable()
        {
            base.OnEnable();

            // Runs once per instance. Reassigning font fetches the wrapper, and reassigning text
            // requests glyphs and builds the quads.
            if (_isInit == false)
            {
                font = _font;
                text = text;
                _isInit = true;
            }
        }

        void OnDestroy()
        {
            // The setter leaves _fontWrapper as it is, and updateText returns early because font
            // is null.
            font = null;

            base.OnDestroy();
        }

        void SetFont(string newStr, int newSize, FontStyle newStyle)
        {
            if (_fontWrapper != null)
            {
                _fontWrapper.AddString(newStr, newSize, newStyle);
            }
        }

        List<SpriteTransform> textSpriteTransforms = new List<SpriteTransform>();

        private static Vector3[] vecBuf = new Vector3[4];
        void updateText(string text)
        {
            // Picks up a font that was assigned through serialization rather than through the font
            // setter.
            if (_fontWrapper == null && font != null)
            {
                _fontWrapper = DynamicFontManager.instance.GetFont(font);
                this.SetFont(text, fontSize, fontStyle);
            }

            if (font == null || _fontWrapper == null || enabled == false || renderMode == null || gameObject.active == false)
            {
                return;
            }

            float xOffset = 0;
            float yOffset = 0;

            // Cleared before the empty check so that empty text draws nothing.
            Clear();
            __colorLT = _colorLT;
            __colorRT = _colorRT;
            __colorLB = _colorLB;
            __colorRB = _colorRB;
            if (text.Length == 0)
            {
                return;
            }
            Resize(text.Length * 2);
            textSpriteTransforms.Clear();
            float time = Time.realtimeSinceStartup;
            int len = text.Length;
            for (int i = 0; i < len; i++)
            {
                char c = text[i];
                // && binds tighter than ||, so '\r' always starts a new line while '\n' does so
                // only in a text area.
                if (textArea && c == '\n' || c == '\r')
                {
                    alignText(xOffset);
                    xOffset = 0;
                    yOffset -= fontSize + spacing.y;
                }

                // Characters past the bottom of the box are dropped.
                if (textArea && yOffset < -textAreaSize.y)
                {
                    break;
                }

                FontChar ch = _fontWrapper.GetChar(c, fontSize, fontStyle, time);
                if (ch == null) continue;

                int spaceMultiply = 0;
                //space control
                if (textArea &&
                        xOffset + ch.xOffset + spaceMultiply >= textAreaSize.x)
                {
                    alignText(xOffset);
                    xOffset = 0;
                    yOffset -= fontSize + spacing.y;
                }

                int index = AttachSprite(ch.sprite);
                SpriteTransform charTransform = GetSpriteTransform(index);
                textSpriteTransforms.Add(charTransform);

                charTransform.position = new Vector2(xOffset + ch.xOffset + spaceMultiply, yOffset - ch.yOffset);
                // Layer cycles through 0 to 15 and is higher for earlier characters. With 20
                // characters the first gets 4 and the fifth gets 0.
                charTransform.layer = (len - i) & 15; 
                //特殊处理，一个Unity的Bug
                //字体修改后文本不会刷新，导致字体尺寸参数被默认为0.
                if (ch.xAdvance == 0)
                {
                    ch.id = c;
                    _fontWrapper.RefreshChar(ch, fontSize, fontStyle);
                }

                // xAdvance has already been refreshed above if it read as 0.
                xOffset += ch.xAdvance + spacing.x;

            }

            alignText(xOffset);
            // In other update modes the caller applies the changes.
            if (updateMode == SpriteRendererUpdateMode.Auto)
            {
                Apply();
            }
        }

        /// <summary>
        /// Shifts the glyphs of the finished line and starts a new one; does nothing outside a text
        /// area. With a box 100 wide and a line 60 wide, Center shifts by 20 and Right by 40.
        /// </summary>
        void alignText(float xOffset)
        {
            if (textArea == false) return;

            float alignXOffset = 0;

            if (textAlignment == TextAlignment.Center)
            {
                alignXOffset = (textAreaSize.x - xOffset) * 0.5f;
            }
            if (textAlignment == TextAlignment.Right)
            {
                alignXOffset = (textAreaSize.x - xOffset);
            }

            foreach (SpriteTransform t in textSpriteTransforms)
            {
                t.position.x += alignXOffset;
            }
            textSpriteTransforms.Clear();
        }

        void OnDrawGizmosSelected()
        {
            if (textArea)
            {
                // The box grows right and down from the origin, matching yOffset decreasing line
                // by line.
                vecBuf[0] = transform.TransformPoint(new Vector3(0, 0, 0));
                vecBuf[1] = transform.TransformPoint(new Vector3(textAreaSize.x, 0, 0));
                vecBuf[2] = transform.TransformPoint(new Vector3(textAreaSize.x, -textAreaSize.y, 0));
                vecBuf[3] = transform.TransformPoint(new Vector3(0, -textAreaSize.y, 0));

                drawBoundingBox(vecBuf, Color.blue);
            }
        }
    }
}
