/*
 * Turns a Button click into a Pressed flag that other scripts poll each frame and clear
 * themselves, as Game_UI_Control and Pause do.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("UI/CALMEVIO/Effects/UI_Button")]
public class UI_Button : MonoBehaviour
{
    [HideInInspector]
    public bool Pressed;

    [HideInInspector]
    public Button button;

    /// <summary>
    /// Runs when the component is added or reset in the editor. It caches the Button and logs an
    /// error if there is none.
    /// </summary>
    public virtual void Reset()
    {
        button = (Button)GetComponent(typeof(Button));
        if (!button)
        {
            Debug.LogError("没有获取到Button");
        }
    }

    public virtual void Awake()
    {
        // Falls back to looking up the Button at runtime if it was not cached in the editor.
        if (!button)
        {
            button = (Button)GetComponent(typeof(Button));
        }
        button.onClick.AddListener(Click);
    }

    public virtual void Click()
    {
        Pressed = true;
    }
}
