/*
 * Makes a Text element pop to double scale whenever its text changes, then shrinks it back to
 * normal size at Smooth units per second.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_TextValueChange : MonoBehaviour
{
    public bool PlayAutomatically = true;
    public float Smooth = 7;
    private bool Play;
    private Text text;
    private string info;

    public virtual void Start()
    {
        text = GetComponent<Text>();
        info = text.text;
        Play = false;
    }

    public virtual void Update()
    {
        // The comparison runs every frame, so any assignment to the Text from elsewhere starts the
        // pop.
        if (info != text.text)
        {
            info = text.text;
            Play = true;
            NewScale();
        }

        if (Play)
        {
            transform.localScale -= Time.deltaTime * Smooth * Vector3.one;
            // With Smooth 7, the scale falls from 2 to below 1 after about 0.14 seconds, then
            // snaps exactly to one.
            if (transform.localScale.x < 1)
            {
                transform.localScale = Vector3.one;
                Play = false;
            }
        }
    }
    public virtual void NewScale()
    {
        transform.localScale = Vector3.one * 2;
    }
}
