// Stand-in for Unity's Mesh, MeshFilter and CombineInstance: plain vertex data; CombineMeshes concatenates the meshes, moved by their matrices.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];
        // The filter whose own copy this is (MeshFilter.mesh), or null for a shared mesh.
        internal MeshFilter owner;

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name;
            m_Vertices = (Vector3[])source.m_Vertices.Clone();
            m_Normals = (Vector3[])source.m_Normals.Clone();
            m_Uv = (Vector2[])source.m_Uv.Clone();
            m_Triangles = (int[])source.m_Triangles.Clone();
        }

        // Unity hands out and takes copies of the mesh arrays.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public void CombineMeshes(CombineInstance[] combine)
        {
            CombineMeshes(combine, true, true);
        }

        /// <summary>
        /// mergeSubMeshes is ignored, so the result is always one triangle list; Unity keeps one
        /// submesh per instance when it is false.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var vertices = new List<Vector3>();
            var normals = new List<Vector3>();
            var uv = new List<Vector2>();
            var triangles = new List<int>();
            bool anyNormals = false, anyUv = false;
            if (combine != null)
                foreach (var instance in combine)
                {
                    var mesh = instance.mesh;
                    if (ReferenceEquals(mesh, null)) continue;
                    anyNormals |= mesh.m_Normals.Length > 0;
                    anyUv |= mesh.m_Uv.Length > 0;
                }
            if (combine != null)
                foreach (var instance in combine)
                {
                    var mesh = instance.mesh;
                    if (ReferenceEquals(mesh, null)) continue;
                    int offset = vertices.Count;
                    int count = mesh.m_Vertices.Length;
                    var matrix = instance.transform;
                    var origin = useMatrices ? matrix.MultiplyPoint(Vector3.zero) : Vector3.zero;
                    for (int i = 0; i < count; i++)
                    {
                        var v = mesh.m_Vertices[i];
                        vertices.Add(useMatrices ? matrix.MultiplyPoint(v) : v);
                        if (anyNormals)
                        {
                            var n = i < mesh.m_Normals.Length ? mesh.m_Normals[i] : Vector3.zero;
                            if (useMatrices) n = (matrix.MultiplyPoint(n) - origin).normalized;
                            normals.Add(n);
                        }
                        if (anyUv) uv.Add(i < mesh.m_Uv.Length ? mesh.m_Uv[i] : Vector2.zero);
                    }
                    foreach (var index in mesh.m_Triangles) triangles.Add(index + offset);
                }
            m_Vertices = vertices.ToArray();
            m_Normals = normals.ToArray();
            m_Uv = uv.ToArray();
            m_Triangles = triangles.ToArray();
        }
    }

    public struct CombineInstance
    {
        Mesh m_Mesh;
        Matrix4x4 m_Transform;

        public Mesh mesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Matrix4x4 transform
        {
            get { return m_Transform; }
            set { m_Transform = value; }
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        // Unity's `mesh` gives the filter its own copy of the shared mesh on first use (a new mesh when it has none).
        public Mesh mesh
        {
            get
            {
                if (ReferenceEquals(m_Mesh, null))
                    m_Mesh = new Mesh { owner = this };
                else if (!ReferenceEquals(m_Mesh.owner, this))
                    m_Mesh = new Mesh(m_Mesh) { name = m_Mesh.name + " Instance", owner = this };
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                if (!ReferenceEquals(value, null) && ReferenceEquals(value.owner, null)) value.owner = this;
            }
        }
    }
}
