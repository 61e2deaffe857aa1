// Stand-in for Unity's UI ScrollRect: the vertical scroll position as a plain value, kept in 0..1 as clamped scrolling ends up.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        // 1 is the top: a scroll view starts with its content at the top.
        [SerializeField] float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}
