// Stand-in for UnityEngine: Material, Shader, Texture, LayerMask (state holders: Set* then Get* returns the value).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, where Shader.Find returns null
        /// when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
        }

        static readonly Dictionary<int, object> globals = new Dictionary<int, object>();
        public static void SetGlobalFloat(string name, float value) => SetGlobalFloat(PropertyToID(name), value);
        public static void SetGlobalFloat(int id, float value) { lock (globals) globals[id] = value; }
        public static void SetGlobalVector(string name, Vector4 value) => SetGlobalVector(PropertyToID(name), value);
        public static void SetGlobalVector(int id, Vector4 value) { lock (globals) globals[id] = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(int id, T fallback) => props.TryGetValue(id, out var v) && v is T t ? t : fallback;
        /// <summary>
        /// This stub always answers true, unlike Unity, which returns false when the material's
        /// shader lacks the property.
        /// </summary>
        public bool HasProperty(string name) => true;
        public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.props) props[kv.Key] = kv.Value; }

        public void SetFloat(string name, float v) => props[Shader.PropertyToID(name)] = v;
        public void SetFloat(int id, float v) => props[id] = v;
        public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
        public float GetFloat(int id) => Get(id, 0f);
        public void SetColor(string name, Color v) => props[Shader.PropertyToID(name)] = v;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.white);
        public void SetVector(string name, Vector4 v) => props[Shader.PropertyToID(name)] = v;
        public void SetTexture(string name, Texture v) => props[Shader.PropertyToID(name)] = v;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
        public void SetTextureOffset(string name, Vector2 v) => props[Shader.PropertyToID(name + "_ST_Offset")] = v;
        public Vector2 GetTextureOffset(string name) => Get(Shader.PropertyToID(name + "_ST_Offset"), Vector2.zero);
        public void SetTextureScale(string name, Vector2 v) => props[Shader.PropertyToID(name + "_ST_Scale")] = v;
        public Vector2 GetTextureScale(string name) => Get(Shader.PropertyToID(name + "_ST_Scale"), Vector2.one);

        /// <summary>Blends the floats, colours and vectors of two materials into this one.</summary>
        public void Lerp(Material start, Material end, float t)
        {
            foreach (var kv in start.props)
            {
                if (!end.props.TryGetValue(kv.Key, out var b)) { props[kv.Key] = kv.Value; continue; }
                if (kv.Value is float fa && b is float fb) props[kv.Key] = Mathf.Lerp(fa, fb, t);
                else if (kv.Value is Color ca && b is Color cb) props[kv.Key] = Color.Lerp(ca, cb, t);
                else if (kv.Value is Vector4 va && b is Vector4 vb) props[kv.Key] = Vector4.Lerp(va, vb, t);
                else props[kv.Key] = t < 0.5f ? kv.Value : b;
            }
        }
        /// <summary>
        /// This does nothing here, whereas in Unity SetPass activates the given shader pass for
        /// immediate rendering and reports whether it could.
        /// </summary>
        public void SetPass(int pass) { }
    }

    [System.Serializable]
    public struct LayerMask
    {
        static readonly List<string> layerNames = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI"
        };

        [SerializeField] int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };

        /// <summary>The layer of a name; a name not met before gets the next free user layer (8 and up), as the project's tag manager had it.</summary>
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            lock (layerNames)
            {
                // A name not yet known is added as a new user layer below, unlike Unity, where
                // NameToLayer returns -1 for a layer that is not defined.
                int i = layerNames.IndexOf(name);
                if (i >= 0) return i;
                while (layerNames.Count < 8) layerNames.Add("");
                if (layerNames.Count >= 32) return -1;
                layerNames.Add(name);
                return layerNames.Count - 1;
            }
        }


        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
