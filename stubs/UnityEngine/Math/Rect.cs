// Stand-in for Unity's Rect: a 2D rectangle value (x, y, width, height), e.g. for GUI positions.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        float m_XMin;
        float m_YMin;
        float m_Width;
        float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x; m_YMin = y; m_Width = width; m_Height = height;
        }

        public float x { get { return m_XMin; } set { m_XMin = value; } }
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        internal float xMin { get { return Math.Min(m_XMin, m_XMin + m_Width); } }
        internal float yMin { get { return Math.Min(m_YMin, m_YMin + m_Height); } }
        internal float xMax { get { return Math.Max(m_XMin, m_XMin + m_Width); } }
        internal float yMax { get { return Math.Max(m_YMin, m_YMin + m_Height); } }
        internal Vector2 center { get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); } }

        internal bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public override bool Equals(object other)
        {
            if (!(other is Rect)) return false;
            Rect o = (Rect)other;
            return m_XMin.Equals(o.m_XMin) && m_YMin.Equals(o.m_YMin) && m_Width.Equals(o.m_Width) && m_Height.Equals(o.m_Height);
        }

        public override int GetHashCode() { return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }

        public override string ToString()
        {
            return "(x:" + Mathf.Fmt(x, 2) + ", y:" + Mathf.Fmt(y, 2) + ", width:" + Mathf.Fmt(width, 2) + ", height:" + Mathf.Fmt(height, 2) + ")";
        }
    }
}
