/*
 * Fills a fixed 20-row leaderboard with generated entries. Start clones the row template twenty
 * times, and ChartsListData_Refresh then builds four independent lists, A to D, of random names
 * and random character icons. UI_StatesModeSet copies one list into the rows by mode id 0 to 3 and
 * stores the id, so the next refresh redraws the same mode. Names are drawn from the RandomName
 * text resource through Underworld helpers, and duplicate picks are rerolled.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UI_ChartsListControl : MonoBehaviour
{
    MainCharacterControl mainCharacterControl;
    public GameObject ChartsListData_Obj_Temp;//排行榜预制体
    GameObject[] ChartsListData_Objs;
    UI_Data[] ChartsListDatas;
    public ChartsListData[] ChartsListDatas_A;
    public ChartsListData[] ChartsListDatas_B;
    public ChartsListData[] ChartsListDatas_C;
    public ChartsListData[] ChartsListDatas_D;
    public Sprite Sprite_Frist;
    public Sprite Sprite_Second;
    public Sprite Sprite_Third;
    int modeID;
    
    
    public virtual void  Start()
    {
        mainCharacterControl = (MainCharacterControl) FindObjectOfType(typeof(MainCharacterControl));
        
        // The row count is fixed at 20 here and in each list below. ChartsListDatas_UIData_Set
        // writes row i from list entry i, so the two sizes must match.
        ChartsListData_Objs = new GameObject[20];
        ChartsListDatas = new UI_Data[20];
        for (int i = 0; i < ChartsListDatas.Length; i++)
        {
            ChartsListData_Objs[i] = (GameObject) Instantiate(ChartsListData_Obj_Temp);
            ChartsListData_Objs[i].transform.SetParent(ChartsListData_Obj_Temp.transform.parent);
            Underworld.RectTransformReset(ChartsListData_Objs[i].transform);
            ChartsListDatas[i] = (UI_Data) ChartsListData_Objs[i].GetComponentInChildren(typeof(UI_Data));
        }
        ChartsListData_Obj_Temp.SetActive(false);
        ChartsListDatas_A = new ChartsListData[20];
        ChartsListDatas_B = new ChartsListData[20];
        ChartsListDatas_C = new ChartsListData[20];
        ChartsListDatas_D = new ChartsListData[20];
        ChartsListData_Refresh();
    }

    public virtual string[] GetRandomName(int length)
    {
        // The resource is reloaded on every call, which means four loads per refresh.
        TextAsset nameText = Resources.Load("RandomName", typeof(TextAsset)) as TextAsset;//文本
        // nameCount is the name total reported by Underworld.GetTextLength with a space separator.
        // length must not exceed it, or no duplicate-free set exists and the reroll loop below
        // cannot finish.
        int nameCount = Underworld.GetTextLength(nameText.text, " ");
        int[] nameIDs = new int[length];
        for (int i = 0; i < length; i++)
            nameIDs[i] = Random.Range(0, nameCount);
        //去重随机数
        for (int i = 0; i < length; i++)
            for (int j = 0; j < i; j++)
                if (nameIDs[j] == nameIDs[i])
                {
                    // On a clash the earlier index is rerolled and i is set to -1, so the loop
                    // increment restarts the scan at 0 and every pair is checked again. For
                    // example, picks 4, 7, 4 reroll the first 4 and start over.
                    nameIDs[j] = Random.Range(0, nameCount);
                    i = -1;
                }
        string[] names = new string[length];
        for (int i = 0; i < length; i++)
            names[i] = Underworld.GetTextInfos(nameText.text, " ", " ", nameIDs[i]);
        return names;
    }
    public virtual ChartsListData[] ChartsListDatas_Set(ChartsListData[] chartsListDatas)
    {
        // Exactly twenty names are drawn, so the array passed in must hold at most 20 entries.
        string[] names = GetRandomName(20);
        for (int i = 0; i < chartsListDatas.Length; i++)
        {
            chartsListDatas[i] = new ChartsListData();
            chartsListDatas[i].name = names[i];
            chartsListDatas[i].school = "等级榜";
            // Each icon is picked independently, so the same character icon can appear in several
            // rows.
            chartsListDatas[i].icon = mainCharacterControl.CharactersSet[Random.Range(0, mainCharacterControl.CharactersSet.Length)].Icon;
        }
        return chartsListDatas;
    }
    public virtual ChartsListData[] ChartsListDatas_UIData_Set(ChartsListData[] chartsListDatas)
    {

        for (int i = 0; i < chartsListDatas.Length; i++)
        {
            // Rank text is the 1-based position; index 0 shows 1.
            ChartsListDatas[i].UI_Text[0].text = (i + 1).ToString();
            ChartsListDatas[i].UI_Text[1].text = chartsListDatas[i].name;
            ChartsListDatas[i].UI_Image[0].sprite = chartsListDatas[i].icon;
            // The badge is hidden on the current row, and rows 0, 1 and 2 are then given the
            // first, second and third sprites. When the loop ends, only the top three rows show a
            // badge.
            ChartsListDatas[i].UI_Image[1].gameObject.SetActive(false);
            ChartsListDatas[0].UI_Image[1].gameObject.SetActive(true);
            ChartsListDatas[0].UI_Image[1].sprite = Sprite_Frist;
            ChartsListDatas[1].UI_Image[1].gameObject.SetActive(true);
            ChartsListDatas[1].UI_Image[1].sprite = Sprite_Second;
            ChartsListDatas[2].UI_Image[1].gameObject.SetActive(true);
            ChartsListDatas[2].UI_Image[1].sprite = Sprite_Third;
        }

        return chartsListDatas;
    }
    public virtual void ChartsListData_Refresh()
    {
        ChartsListDatas_A = new ChartsListData[20];
        ChartsListDatas_A = ChartsListDatas_Set(ChartsListDatas_A);
        ChartsListDatas_B = new ChartsListData[20];
        ChartsListDatas_B = ChartsListDatas_Set(ChartsListDatas_B);
        ChartsListDatas_C = new ChartsListData[20];
        ChartsListDatas_C = ChartsListDatas_Set(ChartsListDatas_C);
        ChartsListDatas_D = new ChartsListData[20];
        ChartsListDatas_D = ChartsListDatas_Set(ChartsListDatas_D);
        // Redraws the last selected mode, which is 0 until UI_StatesModeSet is called.
        UI_StatesModeSet(modeID);
    }
    public virtual void UI_StatesModeSet(int id)
    {
        if (id == 0) ChartsListDatas_UIData_Set(ChartsListDatas_A);
        if (id == 1) ChartsListDatas_UIData_Set(ChartsListDatas_B);
        if (id == 2) ChartsListDatas_UIData_Set(ChartsListDatas_C);
        if (id == 3) ChartsListDatas_UIData_Set(ChartsListDatas_D);
        // An id outside 0 to 3 draws nothing, but it is still stored and reused by the next
        // refresh.
        modeID = id;
    }
}
