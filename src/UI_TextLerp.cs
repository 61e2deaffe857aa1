/*
 * Reveals a Text component's string one character at a time, while the newest character flickers
 * through the glyphs in TextTemp. Awake captures and clears the text, and Play resets progress.
 * Update adds time scaled by Smooth and swaps the newest character for a cycling glyph during part
 * of each 0.4 interval. Once time exceeds 1, it restores NewT, appends the next character and
 * raises Over after the last one.
 */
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
    private int shownID = -1;
    private float time;

    public UnityEvent Over;

    [Header("字体出现特效")]
    public bool TextEffect = true;
    public UnityScript.Lang.Array TextTemp = new UnityScript.Lang.Array(new object[] { "丨", "亅", "丿", "乛", "一", "乙", "丶", "八", "勹", "匕", "冫", "卜", "厂", "刀", "刂", "儿", "二", "匚", "丷", "几", "卩", "冂", "力", "冖", "凵", "人", "亻", "入", "十", "厶", "亠", "讠", "廴", "又" });
    int effectID;
    string NewT;

    public virtual void Awake()
    {
        UIText = GetComponent<Text>();
        text = UIText.text;
        Length = text.Length;
        UIText.text = string.Empty;
        if (PlayAutomatically) Play();
        effectID = Random.Range(0, TextTemp.length);
    }

    public virtual void OnEnable()
    {
        // Restarts from the beginning on every enable, provided Awake has already found the Text.
        if (UIText && PlayAutomatically) Play();
    }

    /// <summary>
    /// Returns a copy of T with the character at id replaced by the first character of S, so id
    /// must be a valid index into T and S must be non-empty.
    /// </summary>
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
        if (play && shownID < Length - 1)
        {
            time += Time.deltaTime * Smooth;
            // True while time is in [0,0.2), [0.4,0.6) or [0.8,1.0), so the glyph changes several
            // times per character.
            if (time % 0.4f < 0.2f)
            {
                if (effectID < TextTemp.length - 1)
                    effectID++;
                else
                    effectID = 0;

                if (UIText.text.Length > 0)
                    UIText.text = Replace(UIText.text, shownID, TextTemp[effectID].ToString());
            }

            // With Smooth 10, time passes 1 after about 0.1 seconds, so roughly ten characters
            // appear per second.
            if (time > 1)
            {
                // Restores the unscrambled prefix first, since the visible text may still end in a
                // glyph.
                UIText.text = NewT;
                shownID++;
                UIText.text += text[shownID];
                NewT = UIText.text;
                time = 0f;
                if (shownID == Length - 1)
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
        // NewT holds the revealed prefix without any glyph substitution.
        NewT = string.Empty;
        shownID = -1;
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
        shownID = -1;
        time = 0f;
    }
}
