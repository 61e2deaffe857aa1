using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("UI/CALMEVIO/Effects/UI_Debug")]
public class UI_Debug : MonoBehaviour
{
    private bool colorPlay;

    public Image image;

    public Text text;

    [Header("淡入(默认为淡出)")]
    public bool FadeIn;

    public float Smooth;

    private float time;

    private RectTransform self;

    public float Speed;

    public float Timer;

    private float timer;

    private bool colorPlayed;

    public UI_Debug()
    {
        Smooth = 1f;
        Speed = 50f;
    }

    public virtual void Awake()
    {
        self = (((Component)this).transform as RectTransform);
    }

    public virtual void Update()
    {
        if (colorPlay)
        {
            if (FadeIn && !(time >= 1f))
            {
                time += Time.deltaTime * Smooth;
                if (!(time < 1f))
                {
                    colorPlay = false;
                }
            }
            if (!FadeIn && !(time <= 0f))
            {
                time -= Time.deltaTime * Smooth;
                if (!(time > 0f))
                {
                    colorPlay = false;
                }
            }
            time = Mathf.Clamp01(time);
            if ((bool)image)
            {
                float num = time;
                Color color = image.color;
                float num2 = color.a = num;
                Color color2 = image.color = color;
            }
            if ((bool)text)
            {
                float num3 = time;
                Color color3 = text.color;
                float num4 = color3.a = num3;
                Color color4 = text.color = color3;
            }
        }
        float num5 = self.anchoredPosition.y + Time.deltaTime * Speed;
        Vector2 vector = self.anchoredPosition;
        float num6 = vector.y = num5;
        Vector2 vector2 = self.anchoredPosition = vector;
        timer += Time.deltaTime;
        if (!(timer < Timer - 1f) && !colorPlay && !colorPlayed)
        {
            colorPlayed = true;
            ColorPlay();
        }
        if (!(timer < Timer))
        {
            UnityEngine.Object.Destroy(((Component)this).gameObject);
        }
    }

    [ContextMenu("ColorPlay")]
    public virtual void ColorPlay()
    {
        colorPlay = true;
        UI_Debug target = this;
        int num;
        if (FadeIn)
        {
            num = 0;
        }
        else
        {
            int num2 = 1;
            num = num2;
        }
        float num3 = target.time = num;
    }
}
