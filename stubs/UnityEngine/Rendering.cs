// Stands in for the Unity engine: textures, materials, shaders, fonts and renderers keep their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public TextureFormat format { get; private set; }

        Color[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color[Math.Max(0, width * height)]); } }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
        /// <summary>
        /// Does nothing here, while Unity's Apply uploads the pixels set so far to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int width, int height) { this.width = width; this.height = height; m_Pixels = null; return true; }

        // Reads the size from a PNG or JPEG header; the pixels themselves are not decoded.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
                return true;
            }
            for (int i = 2; i + 8 < data.Length && data[0] == 0xFF && data[1] == 0xD8;)
            {
                if (data[i] != 0xFF) return false;
                int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xC2) { Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]); return true; }
                i += 2 + len;
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public void Release() { }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // Any name yields a shader here, made and cached the first time it is asked, while
            // Unity returns null for a shader it cannot find.
            if (!s_Shaders.TryGetValue(name, out Shader s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = string.Empty; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return m_Properties.TryGetValue(propertyName, out object v) ? (float)v : 0f; }
        public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
        public Color GetColor(string propertyName) { return m_Properties.TryGetValue(propertyName, out object v) ? (Color)v : Color.white; }
        public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return m_Properties.TryGetValue(propertyName, out object v) ? (Texture)v : null; }
        /// <summary>
        /// Readies no pass here and always returns true, while in Unity it sets up the pass for the
        /// draw calls that follow.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public struct CharacterInfo
    {
        public int index;
        public Rect uv;
        public Rect vert;
        public float width;
        public int size;
        public FontStyle style;
        public bool flipped;
    }

    public sealed class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        public Font() { }
        public Font(string name) { this.name = name; }

        public FontTextureRebuildCallback textureRebuildCallback { get; set; }
        public Material material { get; set; } = new Material((Shader)null);

        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        // Glyph metrics of a plain monospaced face: half the size wide below U+0080, the full size above.
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : 16;
            float w = ch < 0x80 ? s / 2 : s;
            info = new CharacterInfo { index = ch, size = size, style = style, width = w, vert = new Rect(0f, 0f, w, -s), uv = new Rect(0f, 0f, 0f, 0f) };
            // Always true here, while Unity returns false for a character not yet requested into
            // the font texture.
            return true;
        }
    }

    public sealed class Mesh : Object { }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Built from enabled and active state here, while Unity's isVisible is true only when some
        /// camera renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Returns the shared material itself, while Unity's renderer.material gives the renderer
        /// its own copy on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
        /// <summary>
        /// Always a zero-size box at the transform's position, while Unity's bounds enclose the
        /// drawn geometry in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class MeshRenderer : Renderer { }

    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        // Names that the project gives its own layers get the next free layer, from 8 on, the first time they are asked.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name no layer has, while this stub does so only once 32
            // entries exist.
            int i = s_Names.IndexOf(layerName);
            if (i >= 0) return i;
            while (s_Names.Count < 8) s_Names.Add(null);
            if (s_Names.Count >= 32) return -1;
            s_Names.Add(layerName);
            return s_Names.Count - 1;
        }

    }

    public sealed class Profiler
    {
        /// <summary>
        /// Always 0 here, while Unity reports the object's memory use in bytes.
        /// </summary>
        public static int GetRuntimeMemorySize(Object o) { return 0; }
    }
}
