// Stand-in for Unity's EventSystem input delivery (host side, not Unity API): clicks on Buttons and Toggles, typing into InputFields, drag and drop and pointer enter / exit.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        // A tap on the button: delivered (onClick invoked) only when its object is active in the hierarchy and the
        // button is enabled and interactable. A listener's exception is logged as Unity's EventSystem does.
        public static bool Click(Button button)
        {
            if (button == null || !button.TakesPointer()) return false;
            Deliver("Button.onClick", () => button.onClick.Invoke());
            return true;
        }

        // A tap on the toggle: flips isOn (which fires onValueChanged), under the same conditions as a button.
        public static bool Click(Toggle toggle)
        {
            if (toggle == null || !toggle.TakesPointer()) return false;
            Deliver("Toggle.onValueChanged", () => toggle.isOn = !toggle.isOn);
            return true;
        }

        // The player types the text into the field and leaves it: text is set (onValueChange), then onEndEdit.
        public static bool Type(InputField field, string text)
        {
            if (field == null || !field.TakesPointer()) return false;
            Deliver("InputField.onValueChange", () => field.text = text);
            Deliver("InputField.onEndEdit", () => field.onEndEdit.Invoke(field.text));
            return true;
        }

        // A drag from one object, released over another, as Unity's EventSystem sends it: OnBeginDrag and OnDrag to
        // the drag handlers of `from`, OnDrop to the drop handlers of `onto`, then OnEndDrag to `from`. Nothing is
        // dragged unless `from` has an enabled IDragHandler. Returns whether a drop handler received the drop.
        public static bool Drag(GameObject from, GameObject onto)
        {
            if (!Handles<IDragHandler>(from)) return false;
            var data = new PointerEventData
            {
                pointerDrag = from,
                pointerEnter = onto,
                position = onto != null ? (Vector2)onto.transform.position : Vector2.zero
            };
            Send<IBeginDragHandler>(from, h => h.OnBeginDrag(data), "OnBeginDrag");
            Send<IDragHandler>(from, h => h.OnDrag(data), "OnDrag");
            bool dropped = Send<IDropHandler>(onto, h => h.OnDrop(data), "OnDrop");
            Send<IEndDragHandler>(from, h => h.OnEndDrag(data), "OnEndDrag");
            return dropped;
        }

        // The pointer moves onto / off an object, optionally while dragging another one.
        public static bool PointerEnter(GameObject target, GameObject dragging = null)
        {
            var data = PointerOver(target, dragging);
            return Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data), "OnPointerEnter");
        }

        public static bool PointerExit(GameObject target, GameObject dragging = null)
        {
            var data = PointerOver(target, dragging);
            return Send<IPointerExitHandler>(target, h => h.OnPointerExit(data), "OnPointerExit");
        }

        static PointerEventData PointerOver(GameObject target, GameObject dragging)
        {
            return new PointerEventData
            {
                pointerDrag = dragging,
                pointerEnter = target,
                position = target != null ? (Vector2)target.transform.position : Vector2.zero
            };
        }

        static void Deliver(string where, Action action)
        {
            try { action(); }
            catch (Exception e) { Engine.ScriptError(where, e); }
        }

        // Unity's ExecuteEvents: handlers on an active object, each an enabled component, each call's exception logged.
        static bool Handles<T>(GameObject go) where T : class
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (var c in go.GetComponents(typeof(T)))
            {
                var b = c as Behaviour;
                if (b == null || b.enabled) return true;
            }
            return false;
        }

        static bool Send<T>(GameObject go, Action<T> call, string method) where T : class
        {
            if (go == null) return false;
            bool any = false;
            foreach (var c in go.GetComponents(typeof(T)))
            {
                var b = c as Behaviour;
                if (!c || !go.activeInHierarchy || (b != null && !b.enabled)) continue;
                any = true;
                try { call(c as T); }
                catch (Exception e) { Engine.ScriptError(c.GetType().Name + "." + method, e); }
            }
            return any;
        }
    }
}
