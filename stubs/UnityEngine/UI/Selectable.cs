// Stand-in for Unity's Selectable and ColorBlock: whether a control takes clicks (interactable) and its disabled tint.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        // Unity's IsActive() && IsInteractable(): the object is active, the control enabled and interactable,
        // and no enabled CanvasGroup above it lets pointer rays through instead of hitting it.
        internal bool TakesPointer()
        {
            if (!this || !gameObject.activeInHierarchy || !enabled || !m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents(typeof(CanvasGroup)))
                    if (g.enabled && !g.blocksRaycasts) return false;
            return true;
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        [SerializeField] Color m_DisabledColor;

        public Color disabledColor
        {
            get { return m_DisabledColor; }
            set { m_DisabledColor = value; }
        }

        // Unity's ColorBlock.defaultColorBlock: disabled is Color32(200, 200, 200, 128).
        internal static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { m_DisabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f) }; }
        }
    }
}
