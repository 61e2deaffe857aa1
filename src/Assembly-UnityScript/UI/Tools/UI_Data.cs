/*
 * A plain data holder with no behaviour of its own. It lets a UI element carry a name, an id,
 * typed value arrays and references to its images, buttons and texts for other scripts to read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/UI/Tools/UI_Data")]
public class UI_Data : MonoBehaviour
{
    [Header("基本属性")]
    public string Name;

    public int ID;

    [Header("附加属性")]
    public int[] Value_int;

    public float[] Value_float;

    public bool[] Value_boolean;

    public string[] Value_String;

    public Sprite[] Value_Sprite;

    public GameObject[] GameObjects;

    [Header("UI显示")]
    public Image[] UI_Image;

    public Button[] UI_Button;

    public Text[] UI_Text;

    public UI_Data()
    {
        Name = string.Empty;
    }
}
