/*
 * Builds a recharge list from the RechargeData text resource by cloning one template row per
 * entry, then turns row button presses into payment calls. Start fills the arrays that Update
 * reads, so it must run first. Update polls a result code shared through ResultUnity and, on
 * success, credits the saved currency for the last pressed row and saves.
 */
#pragma warning disable 109, 1591

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;
using boolean = System.Boolean;
using single = System.Single;
using SString = System.String;

[System.Serializable]
public class UI_Recharge : MonoBehaviour
{
    public GameObject rechargeData_Temp;
    UI_Data[] rechargeDatas;
    UI_Button[] rechargeButtons;
    public Sprite[] icons = new Sprite[6];


    SaveAndLoad saveAndLoad;
    /// <summary>
    /// Index of the last pressed row; a press made before the result arrives changes which row gets
    /// credited.
    /// </summary>
    int rechargeID;


    public virtual void Start()
    {
        saveAndLoad = ((SaveAndLoad)(UnityEngine.Object.FindObjectOfType(typeof(SaveAndLoad))));
        TextAsset _RechargeDataText = ((TextAsset)(((TextAsset)(UnityEngine.Resources.Load("RechargeData", typeof(TextAsset))))));
        // The row count comes from the '{' count in the text, and it must not exceed the six icons
        // because each row indexes icons by its position.
        int _length = Underworld.GetTextLength(_RechargeDataText.text, "{");
        rechargeDatas = new UI_Data[_length];
        rechargeButtons = new UI_Button[_length];

        for (int i = 0; i < _length; i++)
        {
            SString RechargeDataText = Underworld.GetTextInfos(_RechargeDataText.text, "{", "}", i);

            GameObject rechargeData = ((GameObject)(UnityEngine.Object.Instantiate(rechargeData_Temp)));
            (rechargeData.transform).SetParent((rechargeData_Temp.transform.parent));
            Underworld.TransformReset(rechargeData.transform);
            rechargeDatas[i] = ((UI_Data)(rechargeData.GetComponent(typeof(UI_Data))));
            rechargeDatas[i].UI_Image[0].sprite = icons[i];
            rechargeDatas[i].UI_Text[0].text = ((SString)(SString.Concat("", ((System.Object)(Underworld.GetTextInfos(RechargeDataText, "@", "#", 0))), "元")));
            rechargeDatas[i].UI_Text[1].text = ((SString)(SString.Concat("", ((System.Object)(Underworld.GetTextInfos(RechargeDataText, "@", "#", 1))), "个")));
            rechargeDatas[i].UI_Text[2].text = ((SString)(SString.Concat("买就送 <color=yellow>", ((System.Object)(Underworld.GetTextInfos(RechargeDataText, "@", "#", 2))), "</color>")));

            // Field 0 is the amount sent to UnityPay, and fields 1 and 2 are credited together;
            // each must be an integer string or Int32.Parse throws.
            rechargeDatas[i].Value_int[0] = Int32.Parse(Underworld.GetTextInfos(RechargeDataText, "@", "#", 0));
            rechargeDatas[i].Value_int[1] = Int32.Parse(Underworld.GetTextInfos(RechargeDataText, "@", "#", 1));
            rechargeDatas[i].Value_int[2] = Int32.Parse(Underworld.GetTextInfos(RechargeDataText, "@", "#", 2));
            rechargeButtons[i] = ((UI_Button)(rechargeData.GetComponent(typeof(UI_Button))));
        }

        // The template is destroyed only after every clone has been made from it and placed under
        // its parent.
        UnityEngine.Object.Destroy(rechargeData_Temp);
    }

    public virtual void Update()
    {
        for (int i = 0; i < rechargeDatas.Length; i++)
        {
            if (rechargeButtons[i].Pressed)
            {
                rechargeButtons[i].Pressed = false;
                rechargeID = i;
                ResultUnity.jaro.Call(((SString)("UnityPay")), ((System.Object[])(new System.Object[] { ((System.Object)(rechargeDatas[rechargeID].Value_int[0])) + ((SString)("")) })));
            }
        }

        if (ResultUnity.Resultcode == "Success")
        {
            // Clearing the code before crediting stops the same credit from repeating on the next
            // frame.
            ResultUnity.Resultcode = string.Empty;
            // For example, a row with fields 6, 60 and 10 adds 70 to RMB before saving.
            saveAndLoad.gameData.RMB += rechargeDatas[rechargeID].Value_int[1];
            saveAndLoad.gameData.RMB += rechargeDatas[rechargeID].Value_int[2];
            saveAndLoad.Save();
            Underworld.DebugText("充值成功！", 2);
        }
    }

    public virtual void Main()
    {
    }
}
