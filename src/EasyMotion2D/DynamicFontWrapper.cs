using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    /// <summary>
    /// Caches one glyph quad per character, size and style for a dynamic Font, and re-reads every
    /// cached glyph when the font texture is rebuilt.
    /// </summary>
    class DynamicFontWrapper
    {
        Font font;

        public class DynamicChar
        {
            public char ch;
            public int size;
            public FontStyle style;
            /// <summary>
            /// Realtime seconds of the last lookup; the rebuild handler re-requests only glyphs
            /// used within the last 10 seconds.
            /// </summary>
            public float lastUseTime;
            public FontChar chr = new FontChar();

            public DynamicChar(char ch, int size, FontStyle style, float time)
            {
                this.ch = ch;
                this.size = size;
                this.style = style;
                this.lastUseTime = time;
            }
        }

        /// <summary>
        /// Keyed by character | size &lt;&lt; 24 | style &lt;&lt; 16; see GetChar.
        /// </summary>
        Dictionary<int, DynamicChar> chars = new Dictionary<int, DynamicChar>();
        /// <summary>
        /// Keyed by size &lt;&lt; 16 | style; each list holds the characters to re-request at that
        /// size and style after a rebuild.
        /// </summary>
        Dictionary<int, List<System.WeakReference>> styleGroup = new Dictionary<int, List<System.WeakReference>>();

        public DynamicFontWrapper(Font font)
        {
            this.font = font;
            // Combined with the existing callback so other listeners on the same font still run.
            font.textureRebuildCallback = (Font.FontTextureRebuildCallback)System.Delegate.Combine(font.textureRebuildCallback, new Font.FontTextureRebuildCallback(OnTextureRebuild));
        }

        /// <summary>
        /// Shared scratch space for building request strings, sized 8192 characters.
        /// </summary>
        static char[] buf = new char[1024 * 8];
        void OnTextureRebuild()
        {

            float time = Time.realtimeSinceStartup;
            foreach (int key in styleGroup.Keys)
            {
                // Unpacks the key built in GetChar, so 786433 gives size 12 and style 1.
                int size = key >> 16;
                FontStyle style = (FontStyle)(key & 0xffff);
                List<System.WeakReference> group = styleGroup[key];
                int len = group.Count;
                if (len > 0)
                {
                    int bufLen = 0;
                    int i = 0;
                    while (i < len)
                    {
                        if (group[i].IsAlive)
                        {
                            DynamicChar dynamicChar = group[i].Target as DynamicChar;
                            // A stale entry is swapped with the last element and removed, so group
                            // order is not kept. It stays in chars and is still refreshed below.
                            if (time - dynamicChar.lastUseTime < 10)
                            {
                                buf[bufLen] = dynamicChar.ch;
                                bufLen++;
                                i++;
                            }
                            else
                            {
                                int endIndex = group.Count - 1;
                                group[i] = group[endIndex];
                                group.RemoveAt(endIndex);
                                len--;
                            }
                        }
                    }
                    // Puts the recent glyphs back into the rebuilt texture before their info is
                    // read below.
                    font.RequestCharactersInTexture(new string(buf, 0, bufLen), size, style);
                }
            }

            // A rebuild moves glyphs in the texture, so the metrics and UVs of every cached glyph
            // are read again.
            foreach (DynamicChar dynamicChar in chars.Values)
            {
                CharacterInfo ci = new CharacterInfo();
                font.GetCharacterInfo(dynamicChar.ch, out ci, dynamicChar.size, dynamicChar.style);

                dynamicChar.chr.width = (int)ci.vert.width;
                dynamicChar.chr.height = (int)ci.vert.height;
                dynamicChar.chr.xAdvance = (int)ci.width;
                if (dynamicChar.chr.sprite == null)
                {
                    Sprite spr = ScriptableObject.CreateInstance<Sprite>();
                    spr.image = font.material.mainTexture as Texture2D;
                    spr.Init();
                    dynamicChar.chr.sprite = spr;
                }
                SetCharSprite(ci, dynamicChar.chr.sprite);
            }

            {//update material
                Object[] objs = Object.FindObjectsOfType(typeof(DynamicFontTextRenderer));
                foreach (DynamicFontTextRenderer tr in objs)
                {
                    // Reassigning text makes each renderer request its glyphs again and rebuild
                    // its quads.
                    tr.text = tr.text;
                }
            }
        }

        /// <summary>
        /// 预缓存
        /// </summary>
        public void AddString(string str, int size, FontStyle style)
        {
            // Touches or creates the cache entries first, then asks the font to put the whole
            // string in the texture.
            float time = Time.realtimeSinceStartup;
            for (int i = 0; i < str.Length; i++)
            {
                GetChar(str[i], size, style, time);
            }
            font.RequestCharactersInTexture(str, size, style);
        }


        /// <summary>
        /// Re-reads the metrics and quad for a glyph whose cached data is stale; ch.id must already
        /// hold the character.
        /// </summary>
        public void RefreshChar(FontChar ch, int size, FontStyle style)
        {
            CharacterInfo ci = new CharacterInfo();

            //必须判断一下是否已cache住了，如果没有则强制cache一下
            //Failed on iPhone when Run device Directly，但是在editor上无法重现
            if (!font.GetCharacterInfo((char)ch.id, out ci, size, style))
            {
                buf[0] = (char)ch.id;
                font.RequestCharactersInTexture(new string(buf[0], 1), size, style);
                font.GetCharacterInfo((char)ch.id, out ci, size, style);
            }

            ch.width = (int)ci.vert.width;
            ch.height = (int)ci.vert.height;
            ch.xAdvance = (int)ci.width;

            if (ch.sprite == null)
            {
                Sprite spr = ScriptableObject.CreateInstance<Sprite>();
                spr.image = font.material.mainTexture as Texture2D;
                spr.Init();
                ch.sprite = spr;
            }
            SetCharSprite(ci, ch.sprite);
        }

        public FontChar GetChar(char ch, int size, FontStyle style, float time)
        {
            DynamicChar dynamicChar = null;

            // 'A' (65) at size 12 and style 1 gives 65 | 201326592 | 65536 = 201392193.
            int key = ch
                | (size << 24)
                | (((int)style) << 16);

            if (!chars.TryGetValue(key, out dynamicChar))
            {
                // A new entry reads its metrics, builds its sprite and is registered for
                // re-request after a rebuild.
                dynamicChar = new DynamicChar(ch, size, style, time);
                chars.Add(key, dynamicChar);

                CharacterInfo ci = new CharacterInfo();
                font.GetCharacterInfo(ch, out ci, size, style);

                dynamicChar.chr.id = ch;
                dynamicChar.chr.width = (int)ci.vert.width;
                dynamicChar.chr.height = (int)ci.vert.height;
                dynamicChar.chr.xAdvance = (int)ci.width;

                Sprite spr = ScriptableObject.CreateInstance<Sprite>();
                spr.image = font.material.mainTexture as Texture2D;
                spr.Init();
                SetCharSprite(ci, spr);
                dynamicChar.chr.sprite = spr;

                int styleKey = (size << 16) | ((int)style);
                List<System.WeakReference> group = null;
                if (styleGroup.TryGetValue(styleKey, out group) == false)
                {
                    group = new List<System.WeakReference>();
                    styleGroup.Add(styleKey, group);
                }
                // The group holds weak references, and chars keeps the strong one.
                group.Add(new System.WeakReference(dynamicChar));
            }
            else
            {
                dynamicChar.lastUseTime = Time.realtimeSinceStartup;
                // Rebuilds a cleared sprite and reads fresh metrics with it.
                if (dynamicChar.chr.sprite == null)
                {
                    Sprite spr = ScriptableObject.CreateInstance<Sprite>();
                    spr.image = font.material.mainTexture as Texture2D;
                    spr.Init();
                    CharacterInfo ci = new CharacterInfo();
                    font.GetCharacterInfo(ch, out ci, size, style);
                    SetCharSprite(ci, spr);

                    dynamicChar.chr.width = (int)ci.vert.width;
                    dynamicChar.chr.height = (int)ci.vert.height;
                    dynamicChar.chr.xAdvance = (int)ci.width;

                    dynamicChar.chr.sprite = spr;
                }
            }


            return dynamicChar.chr;
        }

        /// <summary>
        /// Builds the quad in the order top-left, top-right, bottom-right, bottom-left from the
        /// glyph's vert rect.
        /// </summary>
        static void SetCharSprite(CharacterInfo ci, Sprite spr)
        {
            Vector2 lt = new Vector2(ci.vert.x, ci.vert.y);
            Vector2 rt = lt + new Vector2(ci.vert.width, 0);
            Vector2 lb = lt + new Vector2(0, ci.vert.height);
            Vector2 rb = lt + new Vector2(ci.vert.width, ci.vert.height);

            spr.vertices[0] = lt;
            spr.vertices[1] = rt;
            spr.vertices[2] = rb;
            spr.vertices[3] = lb;

            // For flipped glyphs the top-right and bottom-left corners keep their UV corners while
            // top-left and bottom-right swap, mirroring across that diagonal.
            if (ci.flipped)
            {
                float left = ci.uv.x;
                float top = ci.uv.y + ci.uv.height;
                float right = ci.uv.xMax;
                float bottom = ci.uv.y;

                spr.uvs[0] = new Vector2(right, bottom);
                spr.uvs[1] = new Vector2(right, top);
                spr.uvs[2] = new Vector2(left, top);
                spr.uvs[3] = new Vector2(left, bottom);
            }
            else
            {
                // The UV rect is inverted vertically so the quad's top edge samples uv.y +
                // uv.height.
                Rect uv = ci.uv;
                uv.y = ci.uv.y + ci.uv.height;
                uv.height = -ci.uv.height;

                float left = uv.x;
                float bottom = uv.y + uv.height;
                float right = uv.xMax;
                float top = uv.y;

                spr.uvs[0] = new Vector2(left, top);
                spr.uvs[1] = new Vector2(right, top);
                spr.uvs[2] = new Vector2(right, bottom);
                spr.uvs[3] = new Vector2(left, bottom);
            }
        }
    }
}
