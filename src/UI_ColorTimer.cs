/*
 * Fades an Image and a Text together once, in or out depending on FadeIn, at Smooth per second,
 * and then stops. Play resets the alpha to the starting end, 0 for a fade-in and 1 for a fade-out,
 * and starts the fade. Start calls Play when PlayAutomatically is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("UI/CALMEVIO/Effects/UI_ColorTimer")]
public class UI_ColorTimer : MonoBehaviour
{
    public bool PlayAutomatically;

    private bool play;

    public Image image;

    public Text text;

    [Header("淡入(默认为淡出)")]
    public bool FadeIn;

    public float Smooth;

    private float time;

    public UI_ColorTimer()
    {
        Smooth = 1f;
    }

    public virtual void Start()
    {
        if (PlayAutomatically)
        {
            Play();
        }
    }

    public virtual void Update()
    {
        if (play)
        {
            if (FadeIn && time < 1f)
            {
                time += Time.deltaTime * Smooth;
                if (time >= 1f)
                {
                    // For example, Smooth 2 reaches full alpha in about half a second. play then
                    // stops, and the clamp below leaves alpha at exactly 1.
                    play = false;
                }
            }
            if (!FadeIn && time > 0f)
            {
                time -= Time.deltaTime * Smooth;
                if (time <= 0f)
                {
                    play = false;
                }
            }
            // Clamping makes the last step land exactly on 0 or 1.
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
    }

    [ContextMenu("Play")]
    public virtual void Play()
    {
        play = true;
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
