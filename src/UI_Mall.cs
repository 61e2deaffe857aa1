/*
 * Runs the shop screen. Start creates one item card per TextAsset under UI_MallProps, fills each
 * from the PropsSet entry with the same index, sorts the cards into categories and hooks up the
 * buy button. Pressing a card in Update sets ReadyBuyID and calls ReadyBuySet, which resets the
 * quantity to 1 and refreshes the detail panel. The quantity num, the unit price money and
 * ReadyBuyID are shared state read by every later step. PropNumSet and MoneySet clamp num to the
 * room left under MaxNum, and each purchase passes a confirmation before coins or diamonds are
 * deducted and Save is called.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_Mall : MonoBehaviour
{
    MainPropControl mainPropControl;
    string PropState = "全部";
    public GameObject UIObj;//UI
    [Header("根据菜单分配钱币图标")]
    public Sprite Money_I_Icon;
    public Sprite Money_II_Icon;
    [Header("商品以及分类")]
    GameObject[] AllProps;
    UI_Data[] AllUI_Props;
    UI_Toggle[] AllPropsBuy;
    GameObject[] Uses;
    GameObject[] Weapons;
    GameObject[] Characters;
    GameObject[] Updates;
    public GameObject ButtonStates;
    public GameObject PropTemp;//商品预制体
    public RectTransform PropsParent;//添加位置
    [Header("准备购买的面板")]
    public UI_Data ReadyBuyData;//购买物品分支面板
    public Button Mall_Buy;//购买按钮
    public Text Mall_Money;//需要钱数
    
    public int ReadyBuyID;//目录ID
    [HideInInspector]
    public int num = 1;//购买数量
    [HideInInspector]
    public int money;//购买单个需要金钱
    public UIGameObject uiGameObject;//打开选中
    public UIGameObject RechargeUIGameObject;//打开充值
    public Text Money_Text;
    public Text RMB_Text;
    public virtual void Start()
    {
        mainPropControl = (MainPropControl) FindObjectOfType(typeof(MainPropControl));

        //生成商品
        object[] files = Resources.LoadAll("UI_MallProps", typeof(TextAsset));
        // The number of TextAssets under UI_MallProps sets how many cards exist. Card i still
        // reads PropsSet[i], so PropsSet must be at least that long.
        AllProps = new GameObject[files.Length];
        var AllUse = new UnityScript.Lang.Array();
        var AllWeapon = new UnityScript.Lang.Array();
        var AllCharacter = new UnityScript.Lang.Array();
        var AllUpdate = new UnityScript.Lang.Array();
        AllUI_Props = new UI_Data[files.Length];

        AllPropsBuy = new UI_Toggle[files.Length];

        // The template is activated so that its clones start active; it is destroyed after the
        // loop.
        PropTemp.SetActive(true);
        for (int i = 0; i < files.Length; i++)
        {
            AllProps[i] = (GameObject)Instantiate(PropTemp);
            AllProps[i].transform.SetParent(PropsParent);
            Underworld.TransformReset(AllProps[i].transform);
            AllProps[i].name = mainPropControl.PropsSet[i].Name;
            AllUI_Props[i] = (UI_Data) AllProps[i].GetComponent(typeof(UI_Data));
            AllUI_Props[i].Name = mainPropControl.PropsSet[i].PropName;
            AllUI_Props[i].UI_Text[0].text = mainPropControl.PropsSet[i].PropName;//获取商品名字
            AllUI_Props[i].Value_String[0] = mainPropControl.PropsSet[i].MoneyClass;//获取商品价格类型  
            AllUI_Props[i].Value_String[1] = mainPropControl.PropsSet[i].Class;//获取商品类型
            AllUI_Props[i].Value_String[2] = mainPropControl.PropsSet[i].Info;//获取商品信息
            AllUI_Props[i].Value_int[0] = mainPropControl.PropsSet[i].Money;//获取商品价格
            AllUI_Props[i].UI_Text[1].text = mainPropControl.PropsSet[i].Money.ToString();//获取商品价格
            // The price currency string picks the coin icon. A value that matches neither keeps
            // the template's icon.
            if (AllUI_Props[i].Value_String[0] == "金币")
                AllUI_Props[i].UI_Image[1].sprite = Money_I_Icon;//获取商品价格类型 图标
            if (AllUI_Props[i].Value_String[0] == "银币")
                AllUI_Props[i].UI_Image[1].sprite = Money_II_Icon;//获取商品价格类型 图标
            AllUI_Props[i].UI_Image[0].sprite = mainPropControl.PropsSet[i].Icon;//获取商品图标
            if (AllUI_Props[i].Value_String[1] == "Use") AllUse.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[1] == "Weapon") AllWeapon.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[1] == "Character") AllCharacter.Add(AllProps[i]);
            if (AllUI_Props[i].Value_String[1] == "Update") AllUpdate.Add(AllProps[i]);
            AllPropsBuy[i] = (UI_Toggle) AllProps[i].gameObject.GetComponent(typeof(UI_Toggle));
            AllPropsBuy[i].gameObject.name = "购买按钮_" + AllProps[i].name;
        }
        Destroy(PropTemp);

        //分配商品分类
        Uses = new GameObject[AllUse.length];
        for (int i = 0; i < AllUse.length; i++) Uses[i] = (GameObject)AllUse[i];
        Weapons = new GameObject[AllWeapon.length];
        for (int i = 0; i < AllWeapon.length; i++) Weapons[i] = (GameObject)AllWeapon[i];
        Characters = new GameObject[AllCharacter.length];
        for (int i = 0; i < AllCharacter.length; i++) Characters[i] = (GameObject)AllCharacter[i];
        Updates = new GameObject[AllUpdate.length];
        for (int i = 0; i < AllUpdate.length; i++) Updates[i] = (GameObject)AllUpdate[i];

        //给购买按钮添加事件
        Mall_Buy.onClick.AddListener(IfSure_Buy);
        SetPropState();
        UIObj.SetActive(false);
    }
    public virtual void SetPropState()
    {
        for (int i = 0; i < AllProps.Length; i++) AllProps[i].SetActive(false);
        if (PropState == "全部")
        {
            for (int i=0;i< AllProps.Length;i++)AllProps[i].SetActive(true);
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
    public virtual void UI_PropNum(string id)
    {
        // Raising num can overshoot the cap; PropNumSet below pulls it back and updates the price.
        if (id == "加") {num++; ReadyBuyData.UI_Text[3].text = num.ToString();BuyButtonSet();}
        if (id == "减") if (num > 1) {num--; ReadyBuyData.UI_Text[3].text = num.ToString();BuyButtonSet();}
        PropNumSet();
    }
    public virtual void ReadyBuySet()
    {
        num = 1;
        ReadyBuyData.UI_Text[0].text = AllUI_Props[ReadyBuyID].Name;
        ReadyBuyData.UI_Text[1].text = AllUI_Props[ReadyBuyID].Value_String[2];
        // Shows the held count, followed by /MaxNum when a positive cap exists.
        ReadyBuyData.UI_Text[2].text = ("持有个数: " + mainPropControl.PropsSet[ReadyBuyID].Num) + (mainPropControl.PropsSet[ReadyBuyID].MaxNum <= 0 ? "" : "/" + mainPropControl.PropsSet[ReadyBuyID].MaxNum);
        ReadyBuyData.UI_Text[3].text = num.ToString();
        money = AllUI_Props[ReadyBuyID].Value_int[0];
        ReadyBuyData.UI_Text[4].text = AllUI_Props[ReadyBuyID].Value_int[0].ToString();
        ReadyBuyData.UI_Image[0].sprite = AllUI_Props[ReadyBuyID].UI_Image[0].sprite;
        ReadyBuyData.UI_Image[1].sprite = AllUI_Props[ReadyBuyID].UI_Image[1].sprite;
        // Order matters here. money is set above before BuyButtonSet compares it, and PropNumSet
        // clamps num before MoneySet and PropNumObjSet read it.
        BuyButtonSet();//添加保险，防止非法读写
        PropNumSet();//道具设置
        MoneySet();//货币设置
        PropNumObjSet();//道具极限设置
    }

    public virtual void BuyButtonSet()
    {
        // A full item returns early and leaves interactable as it was.
        if (mainPropControl.PropsSet[ReadyBuyID].MaxNum > 0 && mainPropControl.PropsSet[ReadyBuyID].Num == mainPropControl.PropsSet[ReadyBuyID].MaxNum) return;
        Mall_Buy.interactable = true;
        // Cost is unit price times quantity, for example 150 * 3 = 450 coins. When coins fall
        // short, the button is disabled and a prompt offers to pay with diamonds through RMBToBuy.
        if (mainPropControl.Money < money * num)
        {
            Mall_Buy.interactable = false;
            Underworld.DebugText("对不起，游戏币不够", 2);
            Underworld.DebugIfSure("游戏币不够\n是否用 <color=yellow>" + MoneyToRMB(money * num) + "</color> 个钻石来购买?",RMBToBuy);
        }
    }
    /// <summary>
    /// One diamond per started 100 coins, rounded up: 450 becomes 5 and 400 becomes 4.
    /// </summary>
    public virtual int MoneyToRMB(int _M) { return (int)Mathf.Ceil(_M / 100f); }
    public virtual void RMBToBuy()
    {
        int NeedRMB=MoneyToRMB(money * num);
        if (NeedRMB <= mainPropControl.RMB)
        {
            mainPropControl.RMB -= NeedRMB;
            // A diamond purchase adds num without touching coins.
            mainPropControl.PropsSet[ReadyBuyID].Num += num;
            Underworld.DebugText("购买成功!", 2);
            mainPropControl.Save(); 
            MoneySet();
        }
        else
        {
            Underworld.DebugText("钻石数不够", 2);
            RechargeUIGameObject.Open();
        }
    }
    public virtual void IfSure_Buy()
    {
        Underworld.DebugIfSure("是否确定购买？", HaveBuy);
    }
    public virtual void HaveBuy()
    {
        mainPropControl.PropsSet[ReadyBuyID].Num += num;
        Underworld.DebugText("购买成功!", 2);
        // Deducts the total that PropNumSet last wrote into Mall_Money, so that text must hold
        // money * num for the current selection.
        mainPropControl.Money -= int.Parse(Mall_Money.text);
        mainPropControl.Save(); 
        MoneySet();
        PropNumObjSet();
    }
    public virtual void MoneySet()
    {
        // If less room remains than num, num drops to the remaining room. For example, MaxNum 5,
        // Num 3 and num 4 give 2.
        if (mainPropControl.PropsSet[ReadyBuyID].MaxNum > 0 && mainPropControl.PropsSet[ReadyBuyID].MaxNum - mainPropControl.PropsSet[ReadyBuyID].Num < num) 
        { num = (mainPropControl.PropsSet[ReadyBuyID].MaxNum - mainPropControl.PropsSet[ReadyBuyID].Num); PropNumSet(); }
        
        Money_Text.text = mainPropControl.Money.ToString();
        RMB_Text.text = mainPropControl.RMB.ToString();
        ReadyBuyData.UI_Text[2].text = ("持有个数: " + mainPropControl.PropsSet[ReadyBuyID].Num) + (mainPropControl.PropsSet[ReadyBuyID].MaxNum <= 0 ? "" : "/" + mainPropControl.PropsSet[ReadyBuyID].MaxNum);
    }
    public virtual void PropNumSet()
    {
        // Reaching or passing the cap sets num to MaxNum - Num. For example, MaxNum 10, Num 7 and
        // num 5 give 3. A full item yields 0 and a cost of 0.
        if (mainPropControl.PropsSet[ReadyBuyID].MaxNum > 0 && (mainPropControl.PropsSet[ReadyBuyID].Num + num) >= mainPropControl.PropsSet[ReadyBuyID].MaxNum) { num = (mainPropControl.PropsSet[ReadyBuyID].MaxNum - mainPropControl.PropsSet[ReadyBuyID].Num);ReadyBuyData.UI_Text[3].text = num.ToString(); }
        Mall_Money.text = (money * num).ToString();
    }
    public virtual void PropNumObjSet()
    {
        // The quantity controls are shown by default. GameObjects[2] replaces them once Num equals
        // a positive MaxNum.
        ReadyBuyData.GameObjects[0].SetActive(true);//显示还没到上限
        ReadyBuyData.GameObjects[1].SetActive(true);
        ReadyBuyData.GameObjects[2].SetActive(false);//显示买完了
        if (mainPropControl.PropsSet[ReadyBuyID].MaxNum > 0 && mainPropControl.PropsSet[ReadyBuyID].Num == mainPropControl.PropsSet[ReadyBuyID].MaxNum)
        {
            ReadyBuyData.GameObjects[0].SetActive(false);//显示还没到上限
            ReadyBuyData.GameObjects[1].SetActive(false);
            ReadyBuyData.GameObjects[2].SetActive(true);//显示买完了
        }
        
    }
    /// <summary>
    /// Each pressed card selects its own index and opens the panel. Clearing Pressed stops one
    /// press from firing again.
    /// </summary>
    public virtual void Update()
    {
        for (int i = 0; i < AllPropsBuy.Length; i++)
        {
            if (AllPropsBuy[i].Pressed)
            {
                AllPropsBuy[i].Pressed = false;
                uiGameObject.Open();
                ReadyBuyID = i;
                ReadyBuySet();
            }
        }
    }
}
