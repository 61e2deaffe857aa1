using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
	// Pick a prop in the mall, buy two and confirm: the count goes up, the price is taken, the save written.
	[Fact]
	public void MallBuysPropsForGold()
	{
		// The lambda edits the save before the scene is built, so the shop opens with 1000 gold.
		var s = ShopScene.Open(gd => gd.Money = 1000);
		Assert.True(UnityHost.Click(s.OpenMall));
		Assert.True(UnityHost.Click(ShopScene.Tile<Toggle>("购买按钮_健康_小")));
		// One frame lets the picked tile's selection take effect before More is clicked.
		UnityHost.Frame();
		Assert.True(UnityHost.Click(s.More));
		// Two of this prop cost 200, so one costs 100.
		Assert.Equal("200", s.Mall.Mall_Money.text);
		Assert.True(UnityHost.Click(s.Mall.Mall_Buy));
		ShopScene.Confirm();

		Assert.Equal(2, s.Save.gameData.PropsNum[ShopScene.Prop("健康_小")]);
		// 1000 − 200 = 800 gold left.
		Assert.Equal(800, s.Save.gameData.Money);
		Assert.Equal("800", s.Mall.Money_Text.text);
		// The owned count is capped at 99.
		Assert.Equal("持有个数: 2/99", s.Mall.ReadyBuyData.UI_Text[2].text);
		NoScriptErrors();
	}

	// Short of gold: the diamond offer buys at 1 diamond per 100 gold; short of diamonds too, recharge opens.
	[Fact]
	public void MallOffersDiamondsThenRecharge()
	{
		// With only 50 gold the large health pack cannot be bought with gold.
		var s = ShopScene.Open(gd => { gd.Money = 50; gd.RMB = 4; });
		UnityHost.Click(s.OpenMall);
		UnityHost.Click(ShopScene.Tile<Toggle>("购买按钮_健康_大"));
		UnityHost.Frame();
		Assert.False(s.Mall.Mall_Buy.interactable);
		ShopScene.Confirm();
		// 4 − 1 = 3 diamonds were spent at 1 per 100 gold, and the gold was not touched.
		Assert.Equal(1, s.Save.gameData.RMB);
		Assert.Equal(1, s.Save.gameData.PropsNum[ShopScene.Prop("健康_大")]);
		Assert.Equal(50, s.Save.gameData.Money);

		// The single diamond left does not cover this weapon, so the confirm opens recharge
		// instead.
		UnityHost.Click(ShopScene.Tile<Toggle>("购买按钮_太刀"));
		UnityHost.Frame();
		ShopScene.Confirm();
		Assert.True(s.RechargePanel.activeSelf);
		Assert.Equal(0, s.Save.gameData.PropsNum[ShopScene.Prop("太刀")]);
		NoScriptErrors();
	}

	// An offer's click asks the billing stand-in for its price; it answers unpaid and nothing is added.
	[Fact]
	public void RechargeUnpaidAddsNothing()
	{
		var s = ShopScene.Open(gd => gd.RMB = 5);
		UnityHost.Click(s.OpenRecharge);
		UnityHost.Frame();
		var offers = s.RechargePanel.GetComponentsInChildren<Button>();
		// There are six offers; the second one is the 30 yuan offer.
		Assert.Equal(6, offers.Length);
		Assert.Equal("30元", offers[1].GetComponent<UI_Data>().UI_Text[0].text);
		UnityHost.Click(offers[1]);
		UnityHost.Frame(2);
		// Exactly one Java call is made, and it carries the offer's price.
		Assert.Equal("com.unity3d.player.UnityPlayer.UnityPay(30)", UnityHost.JavaCalls.Single().ToString());
		Assert.Equal(5, s.Save.gameData.RMB);
		Assert.Equal("5", s.CardData.UI_Text[3].text);
		NoScriptErrors();
	}

	// Paid (only a test's own call): diamonds and bonus go into the save, and the card shows them.
	[Fact]
	public void RechargePaidAddsDiamondsAndBonus()
	{
		var s = ShopScene.Open(gd => gd.RMB = 5);
		UnityHost.Click(s.OpenRecharge);
		UnityHost.Frame();
		// This must be set before the click, because the billing answer is given as the offer is
		// clicked.
		UnityHost.BillingAnswersPaid = true;
		UnityHost.Click(s.RechargePanel.GetComponentsInChildren<Button>()[1]);
		UnityHost.Frame(2);
		// 5 + 330 = 335: the 30 yuan offer adds 330 diamonds in all.
		Assert.Equal(335, s.Save.gameData.RMB);
		Assert.Equal("335", s.CardData.UI_Text[3].text);
		// The shared props copy gets the same total, not only the save and the card.
		Assert.Equal(335, s.Props.RMB);
		Assert.Contains("充值成功！", ShopScene.Shown());
		NoScriptErrors();
	}

	// A weapon just bought in the mall shows in the bag, with the money left, and in the weapons list; the bag
	// lists the props by class; picking an owned one shows its info, an unowned one closes it.
	[Fact]
	public void BagShowsOwnedPropsByClass()
	{
		var s = ShopScene.Open(gd => { gd.RMB = 12; gd.Money = 745; gd.PropsNum[ShopScene.Prop("匕首")] = 1; gd.PropsNum[ShopScene.Prop("健康_中")] = 3; });
		UnityHost.Click(s.OpenMall);
		UnityHost.Click(ShopScene.Tile<Toggle>("购买按钮_棒球棍"));
		UnityHost.Frame();
		UnityHost.Click(s.Mall.Mall_Buy);
		ShopScene.Confirm();
		UnityHost.Click(s.OpenBag);
		// 745 − 400 = 345 once the bat is bought; the 12 diamonds stay.
		Assert.Equal(new[] { "12", "345" }, new[] { s.Bag.RMB.text, s.Bag.Money.text });
		UnityHost.Click(s.BagWeapons);
		Assert.Equal("1<color=#FFD700ff>/1</color>", ShopScene.Tile<UI_Data>("背包_棒球棍").UI_Text[0].text);
		Assert.True(GameObject.Find("背包_匕首").activeSelf);
		// GameObject.Find skips inactive objects, so null means the health pack is not shown under
		// weapons.
		Assert.Null(GameObject.Find("背包_健康_中"));
		Assert.Equal("1<color=#FFD700ff>/1</color>", ShopScene.Tile<UI_Data>("背包_匕首").UI_Text[0].text);

		UnityHost.Click(ShopScene.Tile<Toggle>("背包_匕首"));
		UnityHost.Frame();
		Assert.True(s.Bag.uiGameObject.UIObj.activeSelf);
		Assert.Equal("匕首", s.BagInfo.UI_Text[0].text);
		Assert.Equal("短小锋利的匕首，出手快", s.BagInfo.UI_Text[1].text);
		Assert.Equal("持有数量: <color=yellow>1</color>", s.BagInfo.UI_Text[2].text);

		// This stick is not owned, so picking it closes the info panel.
		UnityHost.Click(ShopScene.Tile<Toggle>("背包_木棍"));
		UnityHost.Frame();
		Assert.False(s.Bag.uiGameObject.UIObj.activeSelf);
		UnityHost.Click(s.OpenWeapons);
		Assert.NotNull(GameObject.Find("棒球棍"));
		NoScriptErrors();
	}

	// Pick an owned weapon, upgrade it, socket a gem, repair 10% for 200 gold; all saved.
	[Fact]
	public void WeaponUpgradeGemAndRepair()
	{
		// The index is filled inside the setup and read by the asserts after it.
		int knife = 0;
		var s = ShopScene.Open(gd =>
		{
			knife = ShopScene.Prop("匕首");
			gd.PropsNum[knife] = 1;
			gd.PropsNum[ShopScene.Prop("武器镶嵌宝石")] = 1;
			gd.SaveData_PropDatas[knife].damage = 80;
			gd.Money = 300;
		});
		UnityHost.Click(s.OpenWeapons);
		UnityHost.Click(ShopScene.Tile<Toggle>("匕首"));
		UnityHost.Frame();
		// A damage value of 80 shows as 20% worn; wear is 100 − damage.
		Assert.Equal("破损度: 20%", s.WeaponInfo.UI_Text[4].text);

		UnityHost.Click(s.Upgrade);
		// The label reads 1 here while the saved level ends at 2.
		Assert.Equal("等级:<color=yellow>1</color>", s.WeaponInfo.UI_Text[1].text);
		UnityHost.Click(s.Gem);
		UnityHost.Frame();
		Assert.True(s.WeaponInfo.GameObjects[0].activeSelf);
		UnityHost.Click(s.Repair);
		ShopScene.Confirm();

		var saved = s.Save.gameData;
		// One repair raises damage from 80 to 90, which is 10%.
		Assert.Equal(new[] { 2, 1, 90 }, new[] { saved.SaveData_PropDatas[knife].lv, saved.SaveData_PropDatas[knife].setGewel, saved.SaveData_PropDatas[knife].damage });
		Assert.Equal(0, saved.PropsNum[ShopScene.Prop("武器镶嵌宝石")]);
		// 300 − 200 = 100 gold left after the repair.
		Assert.Equal(100, saved.Money);
		Assert.Equal("破损度: 10%", s.WeaponInfo.UI_Text[4].text);
		NoScriptErrors();
	}

	// Refusals: no gem to socket; no repair at full durability; none with less than 200 gold.
	[Fact]
	public void WeaponRefusesWithoutGemsOrGold()
	{
		int knife = 0, stick = 0;
		var s = ShopScene.Open(gd =>
		{
			knife = ShopScene.Prop("匕首");
			stick = ShopScene.Prop("木棍");
			// The knife keeps its default damage, so only the stick can be repaired.
			gd.PropsNum[knife] = gd.PropsNum[stick] = 1;
			gd.SaveData_PropDatas[stick].damage = 50;
			gd.Money = 150;
		});
		UnityHost.Click(s.OpenWeapons);
		UnityHost.Click(ShopScene.Tile<Toggle>("匕首"));
		UnityHost.Frame();
		UnityHost.Click(s.Gem);
		UnityHost.Frame();
		Assert.False(s.WeaponInfo.GameObjects[0].activeSelf);
		Assert.Equal("镶嵌宝石的个数不够!", ShopScene.Shown());
		UnityHost.Click(s.Repair);
		// No confirm dialog opens for the knife.
		Assert.Null(UnityEngine.Object.FindObjectOfType<UI_IfSure>());

		UnityHost.Click(ShopScene.Tile<Toggle>("木棍"));
		UnityHost.Frame();
		UnityHost.Click(s.Repair);
		ShopScene.Confirm();
		// 150 is less than the 200 a repair costs, so neither gold nor damage changes.
		Assert.Equal(new[] { 150, 50 }, new[] { s.Save.gameData.Money, s.Save.gameData.SaveData_PropDatas[stick].damage });
		Assert.Contains("金币数不够", ShopScene.Shown());
		NoScriptErrors();
	}

	// The card shows the saved name, level and money, hands the money on, and shows stamina refilled since the save.
	[Fact]
	public void CardShowsPlayerAndStamina()
	{
		var s = ShopScene.Open(gd =>
		{
			gd.PlayerName = "阿龙";
			gd.Lv = 5;
			gd.RMB = 20;
			gd.Money = 900;
			gd.PhysicalValue = 100;
			// The stored 100 is not what the card shows: with 15 s left to full, one point is
			// counted as missing.
			gd.PhysicalValueFullTime = DateTime.Now.AddSeconds(15).ToString("yyyy-MM-dd HH:mm:ss");
		});
		// Texts 1 to 4 on the card are name, level, diamonds and gold.
		Assert.Equal(new[] { "阿龙", "5级", "20", "900" }, s.CardData.UI_Text.Skip(1).Take(4).Select(t => t.text));
		Assert.Equal(900, s.Props.Money);
		Assert.Equal("900", s.EquipmentMoney.UI_Text[1].text);
		Assert.Equal("20", s.SkillMoney.UI_Text[0].text);
		Assert.Equal("119/120", s.CardData.UI_Text[6].text);
		NoScriptErrors();
	}

	// In real time: the missing stamina point comes back once its interval (BackTime, set in the inspector) has passed.
	// The full-stamina time goes into the loaded save as the menu is built: the card reads whole seconds, which leave
	// half a second of slack, and the loading before the menu (slow in a new process) must not use it up.
	[Fact]
	public void StaminaRefillsOverRealTime()
	{
		var s = ShopScene.Open(gd => { }, w =>
		{
			w.Card.BackTime = 2;
			w.Save.gameData.PhysicalValueFullTime = DateTime.Now.AddSeconds(2.5).ToString("yyyy-MM-dd HH:mm:ss");
		});
		Assert.Equal("119/120", s.CardData.UI_Text[6].text);
		// Frames run until stamina is full, for at most 5 s.
		for (var end = DateTime.Now.AddSeconds(5); s.Card.PhysicalValue < 120 && DateTime.Now < end; Thread.Sleep(50)) UnityHost.Frame();
		// One more frame so the label shows the value just reached.
		UnityHost.Frame();
		Assert.Equal("120/120", s.CardData.UI_Text[6].text);
		NoScriptErrors();
	}

	// In real time: a point just spent comes back after one interval, not two.
	[Fact]
	public void SpentStaminaComesBackAfterOneInterval()
	{
		var s = ShopScene.Open(gd => { }, w => w.Card.BackTime = 2);
		s.Card.PhysicalValue = 119;	// spent earlier: its refill starts now
		// 2.6 s is more than one 2 s interval but less than two.
		for (var end = DateTime.Now.AddSeconds(2.6); DateTime.Now < end; Thread.Sleep(50)) UnityHost.Frame();
		Assert.Equal("120/120", s.CardData.UI_Text[6].text);
		NoScriptErrors();
	}
}
