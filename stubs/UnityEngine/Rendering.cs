// Stand-in for the Unity engine's Renderer, SpriteRenderer, MeshRenderer, Material and Sprite: what they hold (colours, sorting, sprite); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material m_Material;
        [NonSerialized] bool m_Own;

        /// <summary>This renderer's own copy of the material it was given (a copy of an instantiated prefab's shares it), made on first use, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (!m_Own) m_Material = m_Material == null ? new Material() : new Material(m_Material);
                m_Own = true;
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_Own = true;
            }
        }

        public Material[] materials => new[] { material };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's box in world units at the transform's position and scale (rotation ignored).</summary>
        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 s = transform.lossyScale;
                var size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * s.x, sprite.rect.height / sprite.pixelsPerUnit * s.y, 0);
                Vector3 center = transform.position + new Vector3((0.5f - sprite.m_Pivot.x) * size.x, (0.5f - sprite.m_Pivot.y) * size.y, 0);
                return new Bounds(center, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0));
            }
        }
    }

    public class Material : Object
    {
        readonly HashSet<string> properties;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;

        /// <summary>For the host: a material whose shader has these colour properties (`_Color` when none are given) and `_MainTex`.</summary>
        public Material(params string[] colorProperties)
        {
            properties = new HashSet<string>(colorProperties.Length == 0 ? new[] { "_Color" } : colorProperties) { "_MainTex" };
            foreach (string p in properties) colors[p] = Color.white;
        }

        internal Material(Material source)
        {
            name = source.name;
            properties = source.properties;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            mainTexture = source.mainTexture;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Vector2 mainTextureOffset
        {
            get => offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero;
            set => SetTextureOffset("_MainTex", value);
        }

        public bool HasProperty(string name) => properties.Contains(name);
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : new Color(0, 0, 0, 0);
        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Sprite : Object
    {
        internal Vector2 m_Pivot;

        Sprite() { }

        /// <summary>For the host: a blank sprite of the given size in pixels, pivot at its centre.</summary>
        public Sprite(string name, int width = 100, int height = 100)
        {
            this.name = name;
            texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            rect = new Rect(0, 0, width, height);
            m_Pivot = new Vector2(0.5f, 0.5f);
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit => 100f;

        /// <summary>A sprite over part of the texture; the pivot is relative to the rect (0 to 1).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, m_Pivot = pivot };
    }
}
