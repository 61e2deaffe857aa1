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

    public UI_ButtonActive()
    {
    }

    public virtual void Reset()
    {
        Awake();
    }

    public virtual void Awake()
    {
        Component[] componentsInChildren = ((Component)this).gameObject.GetComponentsInChildren(typeof(Text));
        texts = new Text[componentsInChildren.Length];
        colors = new Color[componentsInChildren.Length];
        for (int num = default(int); num < componentsInChildren.Length; num++)
        {
            texts[num] = (Text)componentsInChildren[num];
            colors[num] = texts[num].color;
        }
        if (!button)
        {
            button = (Button)((Component)this).GetComponent(typeof(Button));
        }
        if (!button)
        {
            Debug.Log("请添加Button组件");
        }
        else
        {
            SetActive(button.interactable);
        }
    }

    public virtual void SetActive(bool e)
    {
        if ((bool)button)
        {
            button.interactable = e;
            for (int i = default(int); i < texts.Length; i++)
            {
                texts[i].color = ((!e) ? button.colors.disabledColor : colors[i]);
            }
        }
    }
}
