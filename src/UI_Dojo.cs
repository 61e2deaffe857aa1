/*
 * Loads dojo entries from the Dojo text resource into dojoDatas and shows the entry whose button
 * is pressed in the InfoObj panel. Each entry is a brace-delimited block, and its name and info
 * come from its first and second @...# fields. Opening the panel records which ButtonParents were
 * active and then hides them all. UI_Back restores exactly those states and hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class dojoData
{
    public string name;
    public string info;
    public dojoData()
    {
        name = "名字";
        info = "详情";
    }
}

[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_Dojo")]
[System.Serializable]
public class UI_Dojo : MonoBehaviour
{
    //获取UI Buttons
    public UI_Button[] Buttons;
    public GameObject[] ButtonParents;
    bool[] ButtonParentsBol;
    public GameObject InfoObj;
    UI_Data InfoData;
    [ContextMenu("GetUIButtons")]
    public virtual void GetUIButtons()
    {
        // Run from the component's context menu to fill Buttons in hierarchy order. Update pairs
        // Buttons[i] with dojoDatas[i], so this order must match the order of entries in the
        // resource.
        object[] uis = GetComponentsInChildren(typeof(UI_Button));
        Buttons = new UI_Button[uis.Length];
        for (int i = 0; i < uis.Length; ++i)
            Buttons[i] = uis[i] as UI_Button;
    }
    public dojoData[] dojoDatas;
    public virtual void Start()
    {
        InfoData = (UI_Data) InfoObj.GetComponent(typeof(UI_Data));
        TextAsset dojoText = Resources.Load("Dojo", typeof(TextAsset)) as TextAsset;//文本
        int dojoCount = Underworld.GetTextLength(dojoText.text, "{");
        dojoDatas = new dojoData[dojoCount];
        for (int i = 0; i < dojoCount; i++)
        {
            dojoDatas[i] = new dojoData();
            string entry = Underworld.GetTextInfos(dojoText.text, "{", "}", i);
            dojoDatas[i].name = Underworld.GetTextInfos(entry, "@", "#", 0);
            dojoDatas[i].info = Underworld.GetTextInfos(entry, "@", "#", 1);
        }
        ButtonParentsBol = new bool[ButtonParents.Length];
    }
    public virtual void Update()
    {
        // Loops over the entry count, so Buttons must hold at least as many elements as there are
        // entries.
        for (int i = 0; i < dojoDatas.Length; i++)
        {
            if (Buttons[i].Pressed)
            {
                Buttons[i].Pressed = false;
                InfoData.UI_Text[0].text = dojoDatas[i].name;
                InfoData.UI_Text[1].text = dojoDatas[i].info;
                for (int j = 0; j < ButtonParents.Length; j++)
                {
                    ButtonParentsBol[j] = ButtonParents[j].activeSelf;
                    ButtonParents[j].SetActive(false);
                }
                InfoObj.SetActive(true);
            }
        }
    }
    public virtual void UI_Back()
    {
        for (int j = 0; j < ButtonParents.Length; j++)
        {
            ButtonParents[j].SetActive(ButtonParentsBol[j]);
        }
        InfoObj.SetActive(false);
    }
}
