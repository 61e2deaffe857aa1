/*
 * Shows a floating message that drifts upward at Speed units per second. It fades its Image and
 * Text near the end of its lifetime and destroys its GameObject once Timer seconds have passed.
 * The fade is the same one-way alpha tween used by UI_ColorTimer, started once from Update through
 * ColorPlay.
 */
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
        self = transform as RectTransform;
    }

    public virtual void Update()
    {
        if (colorPlay)
        {
            if (FadeIn && time < 1f)
            {
                time += Time.deltaTime * Smooth;
                if (time >= 1f)
                {
                    colorPlay = false;
                }
            }
            if (!FadeIn && time > 0f)
            {
                time -= Time.deltaTime * Smooth;
                if (time <= 0f)
                {
                    colorPlay = false;
                }
            }
            time = Mathf.Clamp01(time);
            if (image)
            {
                Color color = image.color;
                color.a = time;
                image.color = color;
            }
            if (text)
            {
                Color color = text.color;
                color.a = time;
                text.color = color;
            }
        }
        // Movement and the lifetime clock run every frame, independent of the fade.
        Vector2 vector = self.anchoredPosition;
        vector.y += Time.deltaTime * Speed;
        self.anchoredPosition = vector;
        timer += Time.deltaTime;
        // For example, Timer 3 starts the fade at 2 seconds and destroys the object at 3, so with
        // Smooth 1 the fade just completes. colorPlayed stops the fade from restarting once it has
        // finished.
        if (timer >= Timer - 1f && !colorPlay && !colorPlayed)
        {
            colorPlayed = true;
            ColorPlay();
        }
        if (timer >= Timer)
        {
            Destroy(gameObject);
        }
    }

    [ContextMenu("ColorPlay")]
    public virtual void ColorPlay()
    {
        colorPlay = true;
        // With FadeIn false, the default, the alpha fades from full down to nothing.
        if (FadeIn)
        {
            time = 0;
        }
        else
        {
            time = 1;
        }
    }
}
