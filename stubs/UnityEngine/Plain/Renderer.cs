// Stand-in for Unity's Renderer, MeshRenderer and SkinnedMeshRenderer: hold enabled and the material (material gives the renderer its own copy on first use); nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public Material material
        {
            get
            {
                if (ReferenceEquals(m_Material, null)) return null;
                if (!ReferenceEquals(m_Material.owner, this))
                {
                    var copy = new Material(m_Material);
                    copy.name = m_Material.name + " (Instance)";
                    copy.owner = this;
                    m_Material = copy;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                if (!ReferenceEquals(value, null) && ReferenceEquals(value.owner, null)) value.owner = this;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
