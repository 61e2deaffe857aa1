// Stand-in for Unity's Canvas and CanvasGroup: the UI root (found with FindObjectOfType) and a group that can let pointer rays through.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        bool m_BlocksRaycasts = true;

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }
}
