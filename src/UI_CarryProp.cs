/*
 * Builds the carried-items grid from MainPropControl.PropsSet, with one clone of the PropTemp
 * template per entry, and sorts the clones into four category arrays by each entry's Class string.
 * RefreshPropData copies the counts into the cells and hides the count and icon of items the
 * player has none of. It indexes AllUI_Props at the same positions as PropsSet, so it must run
 * after Start has built that array. SetPropState shows only the cells of the category named in
 * PropState. Update turns a pressed cell into a detail panel through uiGameObject and
 * Carry_Prop_Data.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_CarryProp : MonoBehaviour
{
     MainPropControl mainPropControl;
    public GameObject UIObj;//UI
    [Header("商品以及分类")]
    public GameObject PropTemp;//商品预制体
    string PropState = "全部";
    public GameObject[] AllProps;
    /// <summary>
    /// Parallel to AllProps and PropsSet: index i in each array refers to the same item, and both
    /// Update and RefreshPropData rely on this.
    /// </summary>
    UI_Data[] AllUI_Props;
    UI_Toggle[] AllPropsSelect;
    /// <summary>
    /// Filled in Start from the clones whose Class is "Use", "Weapon", "Character" or "Update". An
    /// entry with any other Class appears only under the "全部" filter.
    /// </summary>
    public GameObject[] Uses;
    public GameObject[] Weapons;
    public GameObject[] Characters;
    public GameObject[] Updates;

    [Header("物品面板")]
    public Text RMB;
    public Text Money;
    [Header("物品信息面板")]
    public UI_Data Carry_Prop_Data;//随身物品
    public UIGameObject uiGameObject;//打开选中
    public virtual void Start()
    {
        mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
        AllProps = new GameObject[mainPropControl.PropsSet.Length];
        AllUI_Props = new UI_Data[mainPropControl.PropsSet.Length];
        AllPropsSelect = new UI_Toggle[mainPropControl.PropsSet.Length];
        // Growable lists collect each category while its size is still unknown; they are copied
        // into fixed arrays after the loop.
        var AllUse = new UnityScript.Lang.Array();
        var AllWeapon = new UnityScript.Lang.Array();
        var AllCharacter = new UnityScript.Lang.Array();
        var AllUpdate = new UnityScript.Lang.Array();
        for (int i = 0; i < mainPropControl.PropsSet.Length; i++)
        {
            // Clones share the template's parent, so they land in the same layout. The template is
            // destroyed after the loop, so the grid can be built only once.
            AllProps[i] = (GameObject)Instantiate(PropTemp);
            AllProps[i].transform.SetParent(PropTemp.transform.parent);
            Underworld.TransformReset(AllProps[i].transform);
            AllProps[i].name = "背包_" + mainPropControl.PropsSet[i].Name;
            AllUI_Props[i] = (UI_Data)AllProps[i].GetComponent(typeof(UI_Data));
            AllUI_Props[i].Name = mainPropControl.PropsSet[i].PropName;
            // ID keeps the PropsSet index so that a cell can be mapped back to its item.
            AllUI_Props[i].ID = i;
            AllUI_Props[i].Value_String[0] = mainPropControl.PropsSet[i].Class;//获取商品类型
            AllUI_Props[i].Value_String[1] = mainPropControl.PropsSet[i].Info;//获取商品信息
            if (AllUI_Props[i].Value_String[0] == "Use") AllUse.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[0] == "Weapon") AllWeapon.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[0] == "Character") AllCharacter.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[0] == "Update") AllUpdate.Add(AllProps[i]);
            AllUI_Props[i].UI_Image[0].sprite = mainPropControl.PropsSet[i].Icon;//获取商品图标
            AllPropsSelect[i] = (UI_Toggle)AllProps[i].gameObject.GetComponent(typeof(UI_Toggle));
        }
        Destroy(PropTemp);

        Uses = new GameObject[AllUse.length];
        for (int i = 0; i < AllUse.length; i++) Uses[i] = (GameObject)AllUse[i];
        Weapons = new GameObject[AllWeapon.length];
        for (int i = 0; i < AllWeapon.length; i++) Weapons[i] = (GameObject)AllWeapon[i];
        Characters = new GameObject[AllCharacter.length];
        for (int i = 0; i < AllCharacter.length; i++) Characters[i] = (GameObject)AllCharacter[i];
        Updates = new GameObject[AllUpdate.length];
        for (int i = 0; i < AllUpdate.length; i++) Updates[i] = (GameObject)AllUpdate[i];

        // Counts are written and the grid is reordered before the panel is hidden, so it is ready
        // when opened.
        RefreshPropData();
        UIObj.SetActive(false);
    }
    public virtual void SetPropState()
    {
        // Every cell is hidden first, so a PropState value that matches none of the five branches
        // leaves the grid empty.
        for (int i = 0; i < AllProps.Length; i++) AllProps[i].SetActive(false);
        if (PropState == "全部")
        {
            for (int i = 0; i < AllProps.Length; i++) AllProps[i].SetActive(true);
            return;
        }
        if (PropState == "消耗")
        {
            for (int i = 0; i < Uses.Length; i++) Uses[i].SetActive(true);
            return;
        }

        if (PropState == "武器")
        {
            for (int i = 0; i < Weapons.Length; i++) Weapons[i].SetActive(true);
            return;
        }
        if (PropState == "角色")
        {
            for (int i = 0; i < Characters.Length; i++) Characters[i].SetActive(true);
            return;
        }
        if (PropState == "升级")
        {
            for (int i = 0; i < Updates.Length; i++) Updates[i].SetActive(true);
            return;
        }
    }
    public virtual void UI_PropState(string id)
    {
        PropState = id;
        SetPropState();
    }
    public virtual void RefreshPropData()
    {
        for (int i = 0; i < mainPropControl.PropsSet.Length; i++)
        {
            AllUI_Props[i].UI_Text[0].text = mainPropControl.PropsSet[i].Num.ToString();
            // With a positive MaxNum the text becomes count/max. For example, Num 3 and MaxNum 5
            // show 3 followed by /5 in gold. A MaxNum of zero or less shows the count alone.
            if (mainPropControl.PropsSet[i].MaxNum > 0)AllUI_Props[i].UI_Text[0].text = mainPropControl.PropsSet[i].Num.ToString() +"<color=#FFD700ff>/" + mainPropControl.PropsSet[i].MaxNum.ToString()+"</color>";
            AllUI_Props[i].UI_Text[0].gameObject.SetActive(false);
            AllUI_Props[i].UI_Image[0].gameObject.SetActive(false);
            if (mainPropControl.PropsSet[i].Num > 0)
            {
                AllUI_Props[i].UI_Text[0].gameObject.SetActive(true);
                AllUI_Props[i].UI_Image[0].gameObject.SetActive(true);
            }
            
            AllUI_Props[i].Value_int[0] = mainPropControl.PropsSet[i].Num;
        }
        // Each item with a zero count is moved to the last sibling slot in turn, so held items end
        // up ahead of empty ones in the layout.
        foreach (UI_Data ua in AllUI_Props)
        {
            if (ua.Value_int[0] == 0)ua.transform.SetSiblingIndex(AllProps.Length-1);
        }
        RMB.text = mainPropControl.RMB.ToString();
        Money.text = mainPropControl.Money.ToString();
    }
    
    /// <summary>
    /// Polls every toggle each frame and clears its Pressed flag, so one press is handled only
    /// once.
    /// </summary>
    public virtual void Update()
    {
        for (int i = 0; i < AllPropsSelect.Length; i++)
        {
            if (AllPropsSelect[i].Pressed)
            {
                AllPropsSelect[i].Pressed = false;
                // An empty item closes the detail panel. The break skips any later toggle pressed
                // in the same frame until the next Update.
                if (AllUI_Props[i].Value_int[0] == 0)
                {
                    uiGameObject.Close();
                    break;
                }
                uiGameObject.Open();
                Carry_Prop_Data.UI_Image[0].sprite = AllUI_Props[i].UI_Image[0].sprite;
                Carry_Prop_Data.UI_Text[0].text = AllUI_Props[i].Name;
                Carry_Prop_Data.UI_Text[1].text = AllUI_Props[i].Value_String[1];
                Carry_Prop_Data.UI_Text[2].text = "持有数量: <color=yellow>" + AllUI_Props[i].Value_int[0] + "</color>";
            }
        }
    }
}
