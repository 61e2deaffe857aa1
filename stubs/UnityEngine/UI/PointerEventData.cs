// Stand-in for Unity's PointerEventData: what the host's pointer and drag delivery tells the handlers (dragged object, object under the pointer, screen position).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        internal PointerEventData() { }

        public GameObject pointerDrag { get; set; }

        public GameObject pointerEnter { get; set; }

        public Vector2 position { get; set; }

        // The camera of the press; null for a screen-space overlay canvas, which is what the host delivers.
        public Camera pressEventCamera { get; internal set; }
    }
}
