using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

[System.Serializable]
public class UI_TextLerp : MonoBehaviour
{

    public bool PlayAutomatically = false;
    public float Smooth = 10;
    private Text UIText;
    private string text;
    private bool play;
    private int Length;
    private int l = -1;
    private float time;

    public UnityEvent Over;

    [Header("字体出现特效")]
    public bool TextEffect = true;
    public UnityScript.Lang.Array TextTemp = new UnityScript.Lang.Array(new object[] { "丨", "亅", "丿", "乛", "一", "乙", "丶", "八", "勹", "匕", "冫", "卜", "厂", "刀", "刂", "儿", "二", "匚", "丷", "几", "卩", "冂", "力", "冖", "凵", "人", "亻", "入", "十", "厶", "亠", "讠", "廴", "又" });
    int i;
    string NewT;

    public virtual void Awake()
    {
        UIText = GetComponent<Text>();
        text = UIText.text;
        Length = text.Length;
        UIText.text = string.Empty;
        if (PlayAutomatically) Play();
        i = Random.Range(0, TextTemp.length);
    }

    public virtual void OnEnable()
    {
        if (UIText && PlayAutomatically) Play();
    }

    public virtual string Replace(string T, int id, string S)
    {
        string newString = null;
        List<char> old = new List<char>();
        for (int i = 0; i < T.Length; i++)
            old.Add(T[i]);
        old[id] = S[0];
        for (int i = 0; i < T.Length; i++)
            newString += old[i];
        return newString;
    }

    public virtual void Update()
    {
        if (play && l < Length - 1)
        {
            time += Time.deltaTime * Smooth;
            if (time % 0.4f < 0.2f)
            {
                if (i < TextTemp.length - 1)
                    i++;
                else
                    i = 0;

                if (UIText.text.Length > 0)
                    UIText.text = Replace(UIText.text, l, TextTemp[i].ToString());
            }

            if (time > 1)
            {
                UIText.text = NewT;
                l++;
                UIText.text += text[l];
                NewT = UIText.text;
                time = 0f;
                if (l == Length - 1)
                    Over.Invoke ();
            }
        }
    }
    [ContextMenu("Play")]
    /// <summary>
    /// 从头开始播放
    /// </summary>
    public virtual void Play()
    {
        play = true;
        UIText.text = string.Empty;
        NewT = string.Empty;
        l = -1;
        time = 0f;
    }

    /// <summary>
    /// 改变目标文本并播放
    /// </summary>
    public virtual void Play(string s)
    {
        text = s;
        Length = text.Length;
        play = true;
        UIText.text = string.Empty;
        NewT = string.Empty;
        l = -1;
        time = 0f;
    }
}
