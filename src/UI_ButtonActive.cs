/*
 * Enables or disables a Button while tinting its child Text components. Awake captures the texts'
 * original colours. They are restored when the button is interactable and replaced by the button's
 * disabled colour otherwise. Reset reruns Awake so the cached arrays are also filled in the
 * editor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UI_ButtonActive : MonoBehaviour
{
    [HideInInspector]
    public Text[] texts;

    [HideInInspector]
    public Color[] colors;

    [HideInInspector]
    public Button button;

    public virtual void Reset()
    {
        Awake();
    }

    public virtual void Awake()
    {
        // texts and colors are filled in the same order, so index i in one matches index i in the
        // other.
        Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(Text));
        texts = new Text[componentsInChildren.Length];
        colors = new Color[componentsInChildren.Length];
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            texts[i] = (Text)componentsInChildren[i];
            colors[i] = texts[i].color;
        }
        if (!button)
        {
            button = (Button)GetComponent(typeof(Button));
        }
        if (!button)
        {
            Debug.Log("请添加Button组件");
        }
        else
        {
            // Applies the current interactable state once so the texts match it from the start.
            SetActive(button.interactable);
        }
    }

    public virtual void SetActive(bool interactable)
    {
        if (button)
        {
            button.interactable = interactable;
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].color = (interactable ? colors[i] : button.colors.disabledColor);
            }
        }
    }
}
