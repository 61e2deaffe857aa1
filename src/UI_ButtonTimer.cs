/*
 * Delays a button's action. A click starts a countdown of time seconds, and an optional Image
 * fills from 0 to 1 as it runs. When the countdown reaches zero, OnClick fires after a further
 * delay seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("UI/CALMEVIO/Effects/UI_ButtonTimer")]
public class UI_ButtonTimer : MonoBehaviour
{
    private Button button;

    public float time;

    private float _time;

    public UnityEvent OnClick;

    public Image image;

    public float delay;

    public bool Clamp;

    public UI_ButtonTimer()
    {
        time = 1f;
        OnClick = new UnityEvent();
    }

    public virtual void Awake()
    {
        button = (Button)GetComponent(typeof(Button));
        button.onClick.AddListener(Timer);
    }

    public virtual void OnDisable()
    {
        // Disabling the component cancels a running countdown and empties the fill.
        _time = 0f;
        if (image)
        {
            image.fillAmount = 0f;
        }
    }

    public virtual void Timer()
    {
        // Clicking again during a countdown restarts it from the full time.
        _time = time;
    }

    public virtual void Update()
    {
        if (_time > 0f)
        {
            _time -= Time.deltaTime;
            if (image)
            {
                // For example, time 2 with 0.5 seconds left gives a fill of 0.75.
                image.fillAmount = 1f - _time / time;
            }
            // This fires once, because _time is now at or below zero and the next frame takes the
            // else branch.
            if (_time <= 0f)
            {
                StartCoroutine(Clicked(delay));
            }
        }
        else
        {
            _time = 0f;
        }
    }

    public virtual IEnumerator Clicked(float t)
    {
        yield return new WaitForSeconds(t);
        OnClick.Invoke();
        if (image)
        {
            // Clamp keeps the image full after firing; otherwise the fill resets to empty.
            image.fillAmount = (Clamp ? 1f : 0f);
        }
    }
}
