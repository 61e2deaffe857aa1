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
        graphic = (Graphic)((Component)this).GetComponent(typeof(Graphic));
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
            if (In && !(time >= 1f))
            {
                time += Time.deltaTime * Smooth;
                if (!(time < 1f))
                {
                    In = false;
                }
            }
            if (!In && !(time <= 0f))
            {
                time -= Time.deltaTime * Smooth;
                if (!(time > 0f))
                {
                    In = true;
                }
            }
            time = Mathf.Clamp01(time);
            if ((bool)graphic)
            {
                float num = time;
                Color color = graphic.color;
                float num2 = color.a = num;
                Color color2 = graphic.color = color;
            }
        }
    }

    [ContextMenu("Play")]
    public virtual void Play()
    {
        play = true;
        UI_ColorPingpong target = this;
        int num;
        if (In)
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
