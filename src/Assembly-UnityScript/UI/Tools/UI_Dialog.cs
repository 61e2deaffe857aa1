/*
 * Steps through a scripted dialog, showing each line with a portrait in the lead or accessory
 * slot. When it ends, it hides itself, activates the GameReady object and raises DialogOvered.
 * UI_DiaLogControl advances DiaLogID and reads the line, state and icon arrays at the same index,
 * so those arrays must line up. Skipping and reaching the last line both finish through
 * DialogOver.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/UI/Tools/UI_Dialog")]
public class UI_Dialog : MonoBehaviour
{
    public string SceneID;

    private TextAsset Info;

    public TextAsset TextInfo;

    public string[] CharacterNames;

    private Sprite[] CharacterIcons;

    private string[] CharacterStates;

    public string[] DiaLogs;

    public int DiaLogID;

    public Image Lead;

    public Image Accessory;

    public Text DiaLog;

    public UnityEvent DialogOvered;

    public GameReady gameReady;

    public UI_Dialog()
    {
        SceneID = "Mission_1-I";
        DialogOvered = new UnityEvent();
    }

    public virtual void UI_DiaLogControl()
    {
        Lead.sprite = null;
        Accessory.sprite = null;
        // On the last line the dialog closes but DiaLogID stays put, so the steps below redraw
        // that same line.
        if (DiaLogID == DiaLogs.Length - 1)
        {
            DialogOver();
        }
        if (DiaLogID < DiaLogs.Length - 1)
        {
            DiaLogID++;
        }
        // The state value at this index picks the slot, lead or accessory. Both slots were cleared
        // above, so only one portrait shows.
        if (CharacterStates[DiaLogID] == "主")
        {
            Lead.sprite = CharacterIcons[DiaLogID];
        }
        if (CharacterStates[DiaLogID] == "配")
        {
            Accessory.sprite = CharacterIcons[DiaLogID];
        }
        DiaLog.text = DiaLogs[DiaLogID];
    }

    public virtual void UI_Skip()
    {
        DialogOver();
    }

    public virtual void DialogOver()
    {
        gameObject.SetActive(false);
        if (gameReady)
        {
            gameReady.gameObject.SetActive(true);
        }
        DialogOvered.Invoke();
    }
}
