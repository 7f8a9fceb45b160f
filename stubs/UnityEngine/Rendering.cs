// Stand-in for the game engine: textures, materials, renderers and the GUI elements, drawn into state the host can print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Row by row from the bottom row.</summary>
        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            pixels = (Color32[])colors.Clone();
        }

        /// <summary>
        /// Apply does nothing in this stub, unlike Unity, where it uploads the pixels set on the
        /// texture to the graphics card; here the pixels are only the array that SetPixels32
        /// stored.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Texture mainTexture
        {
            get { Texture t; textures.TryGetValue("_MainTex", out t); return t; }
            set { textures["_MainTex"] = value; }
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            scales[propertyName] = scale;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            offsets.TryGetValue(propertyName, out v);
            return v;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(1, 1, 1, 1);
        }
    }

    /// <summary>One material a renderer; material and sharedMaterial are the same one here.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();

        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    /// <summary>Labels drawn in the last OnGUI pass, and the text the host typed into the text field.</summary>
    public static class GUILayout
    {
        public static readonly List<string> drawn = new List<string>();
        public static string typed;

        public static void Label(string text)
        {
            drawn.Add(text);
        }

        public static string TextField(string text, int maxLength)
        {
            if (typed != null)
            {
                text = typed;
                typed = null;
            }
            drawn.Add("[" + text + "]");
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }

        /// <summary>
        /// Each component is scaled and rounded without clamping in this stub, unlike Unity, which
        /// first clamps it to the 0 to 1 range.
        /// </summary>
        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Mathf.Round(c.r * 255), (byte)Mathf.Round(c.g * 255), (byte)Mathf.Round(c.b * 255), (byte)Mathf.Round(c.a * 255));
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
