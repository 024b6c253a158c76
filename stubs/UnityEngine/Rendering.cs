// Stand-in of the Unity engine, written for this game: renderers, materials, shaders and meshes.
// Nothing is drawn; each keeps the values set on it and answers from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Find here gives a new shader for any name, unlike Unity, whose Shader.Find gives null for a
    /// name it has no shader for.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>A shader of that name (no shader file is read).</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name, T defaultValue)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
        }

        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_ST.offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { m_Properties[name + "_ST.scale"] = value; }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
        /// <summary>Three vertex indices a triangle.</summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
        public int vertexCount { get { return m_Vertices.Length; } }

        /// <summary>The box round the vertices.</summary>
        public Bounds bounds
        {
            get
            {
                if (m_Vertices.Length == 0) return default(Bounds);
                var box = new Bounds(m_Vertices[0], Vector3.zero);
                foreach (var v in m_Vertices) box.Encapsulate(v);
                return box;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        bool m_OwnMaterials;   // the materials were copied for this renderer alone

        public Material sharedMaterial
        {
            get { return m_Materials.FirstOrDefault(); }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); m_OwnMaterials = false; }
        }

        /// <summary>The renderer's own copy of its first material (a blank one when it has none).</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) };
                return materials[0];
            }
            set { sharedMaterial = value; m_OwnMaterials = true; }
        }

        /// <summary>A new array of the renderer's own copies of its materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_OwnMaterials)
                {
                    m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    m_OwnMaterials = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_OwnMaterials = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [field: SerializeField] public Mesh sharedMesh { get; set; }

        /// <summary>The mesh as it stands now (it never moves here): a copy of the shared mesh.</summary>
        public void BakeMesh(Mesh mesh)
        {
            Mesh source = sharedMesh ?? new Mesh();
            mesh.vertices = source.vertices;
            mesh.uv = source.uv;
            mesh.triangles = source.triangles;
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, count); }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }
}
