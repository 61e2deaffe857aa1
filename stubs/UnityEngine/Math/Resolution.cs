// Stand-in for Unity's Resolution: a screen size (width, height in pixels).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Resolution
    {
        int m_Width;
        int m_Height;

        public int width { get { return m_Width; } set { m_Width = value; } }
        public int height { get { return m_Height; } set { m_Height = value; } }
    }
}
