// Stand-in for Unity's Texture and RenderTexture: plain texture data (size, filter and wrap modes, format); nothing is rendered.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
        FilterMode m_FilterMode = FilterMode.Bilinear;
        TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        /// <summary>
        /// Unity's height is public, but here only code in this assembly can read or set it.
        /// </summary>
        internal virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public FilterMode filterMode
        {
            get { return m_FilterMode; }
            set { m_FilterMode = value; }
        }

        public TextureWrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }
    }

    public class RenderTexture : Texture
    {
        internal int depth;
        internal RenderTextureFormat format;
        internal bool created;
        bool m_UseMipMap;

        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public bool useMipMap
        {
            get { return m_UseMipMap; }
            set { m_UseMipMap = value; }
        }

        public bool Create()
        {
            created = true;
            return true;
        }
    }
}
