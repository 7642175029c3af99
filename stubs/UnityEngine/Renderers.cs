// Stand-in for UnityEngine: renderers, meshes, sprites, textures, cameras, lights and the other drawing parts (state holders, nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        MaterialPropertyBlock block;
        // The first use of .material gives this renderer its own copy, as Unity does.
        readonly HashSet<Material> owned = new HashSet<Material>();

        public bool enabled { get; set; } = true;
        /// <summary>
        /// This is only enabled and active in this stub, while in Unity isVisible is true only when
        /// some camera actually sees the renderer.
        /// </summary>
        public bool isVisible => enabled && go != null && go.activeInHierarchy;
        public int sortingOrder { get; set; }
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        /// <summary>A unit box around the object (no mesh data here), in world space.</summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value != null ? (Material[])value.Clone() : new Material[0]; } }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) mats[i] = Own(mats[i]); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; }
        }
        public Material material { get { if (mats.Length == 0) mats = new Material[1]; return mats[0] = Own(mats[0]); } set { sharedMaterial = value; } }

        Material Own(Material m)
        {
            if (m != null && owned.Contains(m)) return m;
            var c = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material((Shader)null);
            owned.Add(c);
            return c;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties?.Copy(); }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.Clear(); if (block != null) dest.CopyFrom(block); }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// This copies the shared mesh as it stands, while Unity bakes the current skinned pose.
        /// Tangents and colours are also dropped, because CopyFrom skips them.
        /// </summary>
        public void BakeMesh(Mesh mesh) { if (sharedMesh != null) mesh.CopyFrom(sharedMesh); else mesh.Clear(); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, Math.Max(0, value)); } }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// This is never raised above 0 in this stub, while in Unity the count grows as the trail
        /// emits points.
        /// </summary>
        public int positionCount { get; private set; }
        public void Clear() => positionCount = 0;
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        internal MaterialPropertyBlock Copy() { var b = new MaterialPropertyBlock(); b.CopyFrom(this); return b; }
        internal void CopyFrom(MaterialPropertyBlock o) { foreach (var kv in o.props) props[kv.Key] = kv.Value; }
        public void Clear() => props.Clear();
        T Get<T>(int id, T fallback) => props.TryGetValue(id, out var v) && v is T t ? t : fallback;
        public void SetFloat(int id, float v) => props[id] = v;
        public float GetFloat(int id) => Get(id, 0f);
        public void SetColor(int id, Color v) => props[id] = v;
        public void SetColor(string name, Color v) => props[Shader.PropertyToID(name)] = v;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.clear);
        public void SetVector(string name, Vector4 v) => props[Shader.PropertyToID(name)] = v;
        public void SetVector(int id, Vector4 v) => props[id] = v;
        public void SetTexture(int id, Texture v) => props[id] = v;
        public void SetMatrix(int id, Matrix4x4 v) => props[id] = v;
    }

    public class Mesh : Object
    {
        /// <summary>
        /// The getter hands back the stored array itself, so editing the returned array changes the
        /// mesh. Unity's getter returns a copy.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get { return colors.Select(c => (Color32)c).ToArray(); } set { colors = value.Select(c => (Color)c).ToArray(); } }
        /// <summary>
        /// Assigning triangles here leaves bounds untouched, while Unity recalculates the bounding
        /// volume on this assignment.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
        public Bounds bounds { get; set; }

        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void MarkDynamic() { }
        /// <summary>
        /// Tangents and colours are not copied, so instanced meshes made by MeshFilter.mesh lose
        /// them. Unity's copy keeps all of a mesh's data.
        /// </summary>
        internal void CopyFrom(Mesh m) { vertices = (Vector3[])m.vertices.Clone(); normals = (Vector3[])m.normals.Clone(); uv = (Vector2[])m.uv.Clone(); triangles = (int[])m.triangles.Clone(); bounds = m.bounds; }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool own;
        public Mesh sharedMesh { get { return shared; } set { shared = value; own = false; } }
        public Mesh mesh
        {
            get
            {
                if (!own) { var m = new Mesh { name = (shared != null ? shared.name : "") + " Instance" }; if (shared != null) m.CopyFrom(shared); shared = m; own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4 }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
        public Texture2D texture { get; set; }
        public Vector4 border { get; set; }
        public float pixelsPerUnit { get; set; } = 100f;
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public void Release() { }
    }

    /// <summary>A movie that plays over game time (no frames are decoded).</summary>
    public class MovieTexture : Texture
    {
        float startTime, pausedAt;
        bool playing;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isReadyToPlay => true;
        public AudioClip audioClip { get; set; }
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Time.unscaledTime - startTime >= duration) playing = false;
                return playing;
            }
        }
        public void Play() { if (playing) return; startTime = Time.unscaledTime - pausedAt; pausedAt = 0f; playing = true; }
        public void Pause() { if (!isPlaying) return; pausedAt = Time.unscaledTime - startTime; playing = false; }
        public void Stop() { playing = false; pausedAt = 0f; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Nothing = 4 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> enabledCameras = new List<Camera>();
        readonly Dictionary<CameraEvent, List<CommandBuffer>> buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();
        float? aspectSet;

        void OnEnable() { if (!enabledCameras.Contains(this)) enabledCameras.Add(this); }
        void OnDisable() => enabledCameras.Remove(this);

        public static Camera main => enabledCameras.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        /// <summary>The camera that renders now: none, outside of rendering.</summary>
        public static Camera current => null;
        public static Camera[] allCameras => enabledCameras.Where(c => c != null && c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
        public float aspect { get { return aspectSet ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { aspectSet = value; } }
        public void ResetAspect() => aspectSet = null;
        public void Render() { }

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            if (!buffers.TryGetValue(evt, out var l)) buffers[evt] = l = new List<CommandBuffer>();
            l.Add(buffer);
        }
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { if (buffers.TryGetValue(evt, out var l)) l.Remove(buffer); }

        // Viewport: (0,0) bottom left to (1,1) top right, z the distance along the view direction.
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            var local = new Vector3((p.x * 2f - 1f) * h * aspect, (p.y * 2f - 1f) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 p = ViewportToWorldPoint(new Vector3(pos.x / pixelWidth, pos.y / pixelHeight, 1f));
            // In both branches the ray starts on the camera's own plane: at the camera position
            // for perspective, and at local z 0 for orthographic. Unity starts the ray on the near
            // clip plane.
            return orthographic ? new Ray(p - transform.forward, transform.forward) : new Ray(transform.position, p - transform.position);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            if (Mathf.Abs(h) < 1e-6f) h = 1e-6f;
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
    }

    public enum LightType { Spot = 0, Point = 2 }
    public enum LightRenderMode { Auto = 0, ForceVertex = 2 }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public float cookieSize { get; set; } = 10f;
        public float shadowStrength { get; set; } = 1f;
        public LightRenderMode renderMode { get; set; }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix, int materialIndex) { }
    }

    /// <summary>Editor drawing: keeps the colour and matrix, draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class RenderSettings
    {
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f);
        public static float ambientIntensity { get; set; } = 1f;
        public static float reflectionIntensity { get; set; } = 1f;
        public static int reflectionBounces { get; set; } = 1;
        public static Material skybox { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Trilight = 1 }
    public enum ShadowCastingMode { Off = 0, On = 1 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1 }
    public enum CameraEvent { BeforeLighting = 6 }
    public enum BuiltinRenderTextureType { CameraTarget = 2, GBuffer0 = 10, GBuffer2 = 12 }

    public struct RenderTargetIdentifier
    {
        readonly BuiltinRenderTextureType type;
        readonly int nameId;
        public RenderTargetIdentifier(BuiltinRenderTextureType type) { this.type = type; nameId = -1; }
        public RenderTargetIdentifier(int nameId) { type = 0; this.nameId = nameId; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
        public static implicit operator RenderTargetIdentifier(int nameId) => new RenderTargetIdentifier(nameId);
    }

    /// <summary>A list of drawing commands kept for a camera (counted, never run).</summary>
    public class CommandBuffer
    {
        public string name { get; set; }
        public int commandCount { get; private set; }
        public void Clear() => commandCount = 0;
        public void GetTemporaryRT(int nameID, int width, int height) => commandCount++;
        public void ReleaseTemporaryRT(int nameID) => commandCount++;
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => commandCount++;
        public void SetRenderTarget(RenderTargetIdentifier[] colors, RenderTargetIdentifier depth) => commandCount++;
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) => commandCount++;
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) => commandCount++;
    }
}
