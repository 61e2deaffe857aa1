using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static GameScenes;
using static SceneParts;

// The shop side of the main menu as the designer wired it: the objects kept from the start scene (save, props,
// fighters, the payment receiver), the player card, and the mall, recharge, bag and weapon panels with their buttons.
public class ShopScene
{
	public SaveAndLoad Save;
	public MainPropControl Props;
	public UI_Card Card;
	public UI_Data CardData, EquipmentMoney, SkillMoney;
	public Button OpenMall, OpenRecharge, OpenBag, OpenWeapons;
	public UI_Mall Mall;
	public GameObject BuyPanel, RechargePanel;
	public Button More;
	public UI_Recharge Recharge;
	public UI_CarryProp Bag;
	public UI_Data BagInfo;
	public Button BagWeapons;
	public UI_Weapon Weapons;
	public UI_Data WeaponInfo;
	public Button Upgrade, Repair, Gem;

	// Starts the game on a save the player left (edited by `saved`), then builds the menu and runs its first frames.
	public static ShopScene Open(Action<GameData> saved, Action<ShopScene> wire = null)
	{
		GameScenes.RegisterPrefabs();
		var s = new ShopScene();
		var kept = s.Kept();
		UnityHost.Frame();
		s.Save.gameData.PhysicalValue = 120;	// the earlier session's card saved full stamina
		s.Save.gameData.PhysicalValueFullTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		saved(s.Save.gameData);
		s.Save.Save();
		foreach (var go in kept) UnityEngine.Object.DestroyImmediate(go);
		s.Kept();
		UnityHost.Frame();
		UnityHost.Build(() => { s.Menu(); if (wire != null) wire(s); });
		UnityHost.Frame(2);
		return s;
	}

	// A prop's index in MainPropControl.PropsSet (and gd.PropsNum, gd.SaveData_PropDatas).
	public static int Prop(string name) { return Array.FindIndex(UnityEngine.Object.FindObjectOfType<MainPropControl>().PropsSet, p => p.Name == name); }

	public static T Tile<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	// Clicks "yes" on the dialog Underworld.DebugIfSure opened; it shrinks away.
	public static void Confirm()
	{
		Assert.True(UnityHost.Click(UnityEngine.Object.FindObjectOfType<UI_IfSure>().Enter));
		UnityHost.Seconds(2);
	}

	// The texts Underworld.DebugText is showing.
	public static string Shown() { return string.Join("|", ((UI_Debug[])UnityEngine.Object.FindObjectsOfType(typeof(UI_Debug))).Select(d => d.GetComponent<Text>().text)); }

	GameObject[] Kept()
	{
		var system = new GameObject("GameSystem");
		UnityHost.Build(() =>
		{
			Save = system.AddComponent<SaveAndLoad>();
			Props = system.AddComponent<MainPropControl>();
			system.AddComponent<MainCharacterControl>();
		});
		GameObject result = null;
		UnityHost.Build(() => result = Go("ResultUnity", null).AddComponent<ResultUnity>().gameObject);
		return new[] { system, result };
	}

	void Menu()
	{
		var canvas = Go("Canvas", null).AddComponent<Canvas>().transform;

		Card = Go("Card", canvas).AddComponent<UI_Card>();
		Card.cardDataSample = Data("CardSample", canvas, 5, 1);
		CardData = Card.cardData = Data("CardData", canvas, 9, 2, 1);
		Pressable(CardData.GameObjects[0]);
		var equipment = Go("Equipment", canvas).AddComponent<UI_EquipmentSet>();
		var skill = Go("Skill", canvas).AddComponent<UI_SkillSet>();
		equipment.enabled = skill.enabled = false;	// their own panels are not part of this scene piece
		EquipmentMoney = equipment.MoneyData = Data("EquipmentMoney", canvas, 2, 0);
		SkillMoney = skill.MoneyData = Data("SkillMoney", canvas, 2, 0);

		Mall = Go("Mall", canvas).AddComponent<UI_Mall>();
		OpenMall = Opener("商城", canvas, Panel("MallPanel", canvas, out Mall.UIObj));
		Mall.PropsParent = Go("Props", Mall.UIObj.transform).AddComponent<RectTransform>();
		Mall.PropTemp = Tile("PropTemp", Mall.PropsParent, 2, 2, 3);
		Mall.ReadyBuyData = Data("ReadyBuy", Mall.UIObj.transform, 5, 2, 3);
		Mall.uiGameObject = Panel("BuyPanel", Mall.UIObj.transform, out BuyPanel);
		Mall.Mall_Buy = Clickable(Go("购买", BuyPanel.transform));
		More = Clickable(Go("加", BuyPanel.transform), () => Mall.UI_PropNum("加"));
		Mall.Mall_Money = Go<Text>("MallMoney", BuyPanel.transform);
		Mall.Money_Text = Go<Text>("Money", Mall.UIObj.transform);
		Mall.RMB_Text = Go<Text>("RMB", Mall.UIObj.transform);

		Mall.RechargeUIGameObject = Panel("RechargePanel", canvas, out RechargePanel);
		OpenRecharge = Opener("充值", canvas, Mall.RechargeUIGameObject);
		Recharge = RechargePanel.AddComponent<UI_Recharge>();
		var offer = Data("RechargeTemp", RechargePanel.transform, 3, 1);
		offer.Value_int = new int[3];
		Recharge.rechargeData_Temp = Pressable(offer.gameObject).gameObject;
		RechargePanel.SetActive(false);

		Bag = Go("Bag", canvas).AddComponent<UI_CarryProp>();
		OpenBag = Opener("背包", canvas, Panel("BagPanel", canvas, out Bag.UIObj), Bag.RefreshPropData);
		Bag.PropTemp = Tile("BagTemp", Bag.UIObj.transform, 1, 1, 2);
		BagWeapons = Clickable(Go("武器", Bag.UIObj.transform), () => Bag.UI_PropState("武器"));
		Bag.RMB = Go<Text>("RMB", Bag.UIObj.transform);
		Bag.Money = Go<Text>("Money", Bag.UIObj.transform);
		GameObject info;
		Bag.uiGameObject = Panel("InfoPanel", Bag.UIObj.transform, out info);
		BagInfo = Bag.Carry_Prop_Data = Data("BagInfo", info.transform, 3, 1);

		Weapons = Go("Weapons", canvas).AddComponent<UI_Weapon>();
		OpenWeapons = Opener("武器库", canvas, Panel("WeaponPanel", canvas, out Weapons.UIObj), Weapons.UI_OpenRefresh);
		var panel = Weapons.UIObj.transform;
		Weapons.MoneyAndGewel = Data("MoneyAndGewel", panel, 3, 0);
		Weapons.MaterialExchange = Data("MaterialExchange", panel, 2, 0, 2);
		Weapons.weapon_Temp = Tile("WeaponTemp", panel, 1, 1, 0);
		WeaponInfo = Weapons.weapon_Data = Data("WeaponData", panel, 5, 3);
		Gem = Pressable(Go("宝石槽", panel)).GetComponent<Button>();
		WeaponInfo.GameObjects = new[] { Go("宝石", Gem.transform) };
		Upgrade = Clickable(Go("升级", panel), Weapons.UI_WeaponUpdate);
		Repair = Clickable(Go("修理", panel), Weapons.UI_RepairWeapon);
	}

	// A list entry the scripts copy: a Toggle (with UI_Toggle) holding a UI_Data.
	static GameObject Tile(string name, Transform parent, int texts, int images, int strings)
	{
		var data = Data(name, parent, texts, images);
		data.gameObject.AddComponent<Toggle>();
		data.gameObject.AddComponent<UI_Toggle>();
		data.Value_String = new string[strings];
		data.Value_int = new int[1];
		return data.gameObject;
	}

	// A button that opens `ui`; `onOpen` is the panel's refresh the designer added to its On Click.
	static Button Opener(string name, Transform parent, UIGameObject ui, UnityAction onOpen = null)
	{
		var open = Go(name, parent).AddComponent<UIButtonOpen>();
		Clickable(open.gameObject, onOpen);
		UnityHost.CallEditorMethod(open, "Reset");
		open.uiGameObject = ui;
		return open.button;
	}
}
