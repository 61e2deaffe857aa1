/*
 * Pulses a Graphic's alpha between 0 and 1 at Smooth per second while playing with Fade set,
 * reversing direction at each end. Play starts the pulse, either from Start when PlayAutomatically
 * is on or from the context menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("UI/CALMEVIO/Effects/UI_ColorPingpong")]
public class UI_ColorPingpong : MonoBehaviour
{
    public bool PlayAutomatically;

    private bool play;

    public Graphic graphic;

    [Header("淡入淡出")]
    public bool Fade;

    private bool In;

    public float Smooth;

    private float time;

    public UI_ColorPingpong()
    {
        PlayAutomatically = true;
        Smooth = 1f;
    }

    public virtual void Reset()
    {
        graphic = (Graphic)GetComponent(typeof(Graphic));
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
        if (play && Fade)
        {
            // In means fading up. Reaching 1 clears In, and the check below then runs in the same
            // frame, so the alpha immediately starts back down.
            if (In && time < 1f)
            {
                time += Time.deltaTime * Smooth;
                if (time >= 1f)
                {
                    In = false;
                }
            }
            if (!In && time > 0f)
            {
                time -= Time.deltaTime * Smooth;
                if (time <= 0f)
                {
                    In = true;
                }
            }
            // Clamping keeps the last step's overshoot inside the alpha range.
            time = Mathf.Clamp01(time);
            if (graphic)
            {
                Color color = graphic.color;
                color.a = time;
                graphic.color = color;
            }
        }
    }

    [ContextMenu("Play")]
    public virtual void Play()
    {
        // In starts false, so the first Play begins at full alpha and fades down.
        play = true;
        if (In)
        {
            time = 0;
        }
        else
        {
            time = 1;
        }
    }
}
