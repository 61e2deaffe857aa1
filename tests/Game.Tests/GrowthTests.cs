using System.Linq;
using UnityEngine;
using Xunit;

public class GrowthTests : HostTest
{
	// On a fresh save every part is at level 1; pick 手套, strengthen it for gold, then advance it with its cards;
	// a new start from the save shows it as it was left, its cards spent.
	[Fact]
	public void StrengthenAndAdvanceAPart()
	{
		// The cards are set in both the save and the live PropsSet so the two agree.
		var s = GrowthScene.Open(g => { g.Gd.Money = 3000; g.Gd.PropsNum[g.Prop("手套_卡牌1级")] = g.Props.PropsSet[g.Prop("手套_卡牌1级")].Num = 99; });
		// Six parts, all at level 1 on a fresh save.
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, s.Gd.SaveData_Equipment.Lv);
		int attack = s.World.PlayerValue.Attack;

		// Part 1 is 手套.
		Assert.True(UnityHost.Click(s.Equipment.EquipmentDatas[1].toggle));
		UnityHost.Frame();
		Assert.Equal("麻布手套", s.Equipment.SelectEquipment.UI_Text[0].text);
		Assert.True(UnityHost.Click(s.Strengthen));
		// Strengthening to level 2 costs 150 gold (3000 → 2850) and adds 5 attack.
		Assert.Equal(2850, s.Gd.Money);
		Assert.Equal(2, s.Gd.SaveData_Equipment.Lv[1]);
		Assert.Equal("2", s.Equipment.SelectEquipment.UI_Text[1].text);
		Assert.Equal(attack + 5, s.World.PlayerValue.Attack);
		Assert.Contains("强化成功", GrowthScene.Shown());

		Assert.True(UnityHost.Click(s.AdvanceTab));
		// The card count shows "held/needed", and all 99 are needed.
		Assert.Equal("99/99", s.Equipment.Makings.UI_Text[1].text);
		Assert.True(UnityHost.Click(s.Advance));
		// Advancing costs 1500 gold (2850 → 1350) and spends every card.
		Assert.Equal(1350, s.Gd.Money);
		Assert.Equal(0, s.Props.PropsSet[s.Prop("手套_卡牌1级")].Num);
		Assert.Equal(1, s.Gd.SaveData_Equipment.LvState[1]);
		Assert.Equal("拳击手套", s.Equipment.SelectEquipmentState.UI_Text[0].text);
		Assert.Equal("手套_卡牌2级", s.Equipment.Makings.UI_Text[0].text);
		Assert.True(s.World.PlayerValue.Attack > attack + 300);
		var seen = s.Equipment.SelectEquipmentState.UI_Text.Select(t => t.text).ToArray();
		attack = s.World.PlayerValue.Attack;

		// The checks below show that the advance and spent cards come back from the saved file.
		s = GrowthScene.Restart();
		Assert.True(UnityHost.Click(s.Equipment.EquipmentDatas[1].toggle));
		UnityHost.Frame();
		Assert.Equal(seen, s.Equipment.SelectEquipmentState.UI_Text.Select(t => t.text));
		Assert.Equal(attack, s.World.PlayerValue.Attack);
		Assert.Equal(0, s.Props.PropsSet[s.Prop("手套_卡牌1级")].Num);
		NoScriptErrors();
	}

	// Too little gold: diamonds at cost/100 are offered; too few diamonds opens recharge; too few cards refuses advancing.
	[Fact]
	public void StrengthenWithoutGoldAndAdvanceWithoutCards()
	{
		// A fresh save is short of gold for part 0, and 1 diamond is short of the diamond price.
		var s = GrowthScene.Open(g => g.Gd.RMB = 1);
		Assert.True(UnityHost.Click(s.Strengthen));
		Assert.Contains("金币数不够", GrowthScene.Shown());
		GrowthScene.Confirm();
		Assert.Contains("钻石数不够", GrowthScene.Shown());
		Assert.True(s.RechargePanel.activeSelf);
		Assert.Equal(1, s.Gd.SaveData_Equipment.Lv[0]);

		s.Gd.RMB = 3;
		Assert.True(UnityHost.Click(s.Strengthen));
		GrowthScene.Confirm();
		// With 3 diamonds the price is paid, 3 → 1.
		Assert.Equal(1, s.Gd.RMB);
		Assert.Equal(2, s.Gd.SaveData_Equipment.Lv[0]);

		s.Gd.Money = 5000;
		Assert.True(UnityHost.Click(s.AdvanceTab));
		Assert.True(UnityHost.Click(s.Advance));
		Assert.Contains("升级卡牌不够", GrowthScene.Shown());
		// A refused advance spends no gold.
		Assert.Equal(5000, s.Gd.Money);
		Assert.Equal(0, s.Gd.SaveData_Equipment.LvState[0]);
		NoScriptErrors();
	}

	// A part at level 40, the last its stage shows: strengthening is refused (advance it first) and costs nothing.
	[Fact]
	public void PartAtLevel40IsNotStrengthened()
	{
		// Level 40 is the cap of stage 0.
		var s = GrowthScene.Open(g => { g.Gd.Money = 3000; g.Gd.SaveData_Equipment.Lv[0] = 40; });
		Assert.Equal("40", s.Equipment.SelectEquipment.UI_Text[1].text);
		int attack = s.World.PlayerValue.Attack;
		Assert.True(UnityHost.Click(s.Strengthen));
		Assert.Equal(3000, s.Gd.Money);
		Assert.Equal(40, s.Gd.SaveData_Equipment.Lv[0]);
		Assert.Equal(attack, s.World.PlayerValue.Attack);
		Assert.Contains("级数已满,需要进阶", GrowthScene.Shown());
		NoScriptErrors();
	}

	// Points from a story mission's score and diamonds level 防反 up; skill books advance it; a new start from the
	// save shows it as it was left, its books spent.
	[Fact]
	public void LevelAndAdvanceASkill()
	{
		var s = GrowthScene.Open(g =>
		{
			g.Gd.RMB = 200;
			g.Gd.SaveData_storyMode[0].SaveData_StoryModeDatas[0].MissionScore.skillPoint = 3;
			g.Gd.PropsNum[g.Prop("技能进阶_等级_1")] = g.Props.PropsSet[g.Prop("技能进阶_等级_1")].Num = 24;
		});
		// SelectSkill text 9 shows the unused points.
		Assert.Equal("3", s.Skill.SelectSkill.UI_Text[9].text);
		Assert.True(UnityHost.Click(s.SkillUp));
		// A skill level costs 10 diamonds (200 → 190) and one point (3 → 2).
		Assert.Equal(190, s.Gd.RMB);
		Assert.Equal(1, s.Gd.UsedSkillPoint);
		Assert.Equal(2, s.Gd.SaveData_Skill.Lv[0]);
		Assert.Equal("1阶2级", s.Skill.SelectSkill.UI_Text[1].text);
		Assert.Equal("2", s.Skill.SelectSkill.UI_Text[9].text);

		Assert.True(UnityHost.Click(s.SkillAdvanceTab));
		Assert.True(UnityHost.Click(s.SkillAdvance));
		// Advancing costs 50 diamonds (190 → 140) and all 24 books.
		Assert.Equal(140, s.Gd.RMB);
		Assert.Equal(0, s.Props.PropsSet[s.Prop("技能进阶_等级_1")].Num);
		Assert.Equal(1, s.Gd.SaveData_Skill.LvState[0]);
		Assert.Equal("以攻代守", s.Skill.SelectEquipmentState.UI_Text[0].text);
		Assert.Equal(172, s.World.PlayerValue.DefenseAttack);
		Assert.Contains("进阶成功", GrowthScene.Shown());
		// A skill advance opens no confirm dialog.
		Assert.Null(Object.FindObjectOfType<UI_IfSure>());
		var seen = s.Skill.SelectEquipmentState.UI_Text.Select(t => t.text).ToArray();

		s = GrowthScene.Restart();
		Assert.Equal(seen, s.Skill.SelectEquipmentState.UI_Text.Select(t => t.text));
		Assert.Equal(172, s.World.PlayerValue.DefenseAttack);
		Assert.Equal(0, s.Props.PropsSet[s.Prop("技能进阶_等级_1")].Num);
		NoScriptErrors();
	}

	// Diamonds short: refused and recharge opened; points short: the shortfall is paid in diamonds at 10 a point.
	[Fact]
	public void SkillRefusedWithoutDiamondsAndPointsBoughtWithDiamonds()
	{
		// 5 diamonds is below the 10 a level costs.
		var s = GrowthScene.Open(g => g.Gd.RMB = 5);
		Assert.True(UnityHost.Click(s.SkillUp));
		Assert.Contains("钻石数不够", GrowthScene.Shown());
		Assert.True(s.RechargePanel.activeSelf);
		Assert.Equal(1, s.Gd.SaveData_Skill.Lv[0]);

		s.Gd.RMB = 100;
		Assert.True(UnityHost.Click(s.SkillUp));
		Assert.Contains("技能点数不够", GrowthScene.Shown());
		GrowthScene.Confirm();
		// 10 for the level plus 10 for the missing point: 100 → 80.
		Assert.Equal(80, s.Gd.RMB);
		Assert.Equal(2, s.Gd.SaveData_Skill.Lv[0]);
		NoScriptErrors();
	}

	// Open the roster, pick 赵虎 whose fragments are all collected (unlocks him), level him up, put him on the sweep team and off.
	[Fact]
	public void UnlockLevelAndTeamAFighter()
	{
		// Fragments are set only on the live PropsSet. Picking the fighter with all fragments
		// unlocks him.
		var s = GrowthScene.Open(g => { g.Gd.RMB = 50; g.Props.PropsSet[g.Prop("赵虎")].Num = 99; });
		Assert.True(UnityHost.Click(s.OpenRoster));
		Assert.True(s.Roster.NewCharacterUnlock.activeSelf);
		Assert.Equal("李龙", s.Roster.characterSummary.UI_Text[0].text);

		Assert.True(UnityHost.Click(GrowthScene.Fighter(1)));
		UnityHost.Frame();
		Assert.Equal("赵虎", s.Roster.characterSummary.UI_Text[0].text);
		Assert.True(s.Gd.CharactersUnlock[1]);
		Assert.Contains("角色<color=green>赵虎</color>解锁", GrowthScene.Shown());

		Assert.True(UnityHost.Click(s.LevelUp));
		GrowthScene.Confirm();
		// A fighter level costs 10 diamonds, 50 → 40.
		Assert.Equal(40, s.Gd.RMB);
		Assert.Equal(2, s.Gd.CharactersLevel[1]);
		Assert.Equal("等级 :<color=yellow><b>1</b></color>", s.Roster.characterSummary.UI_Text[2].text);

		Assert.True(UnityHost.Click(s.Roster.Button_Equip_On.button));
		UnityHost.Frame();
		Assert.Equal("已编队", s.Gd.CharactersSweep[1]);
		Assert.True(UnityHost.Click(s.Roster.Button_Equip_Off.button));
		UnityHost.Frame();
		Assert.Equal("未编队", s.Gd.CharactersSweep[1]);
		Assert.True(UnityHost.Click(s.Back));
		// Back destroys the shown model, which the instantiated prefab names "2_赵虎(Clone)".
		Assert.False(GameObject.Find("2_赵虎(Clone)"));
		NoScriptErrors();
	}

	// A locked fighter short of fragments is only shown when picked: he stays locked and nothing is announced.
	[Fact]
	public void FighterShortOfFragmentsStaysLocked()
	{
		// One fragment is too few to unlock.
		var s = GrowthScene.Open(g => g.Props.PropsSet[g.Prop("赵虎")].Num = 1);
		Assert.True(UnityHost.Click(s.OpenRoster));
		Assert.True(UnityHost.Click(GrowthScene.Fighter(1)));
		UnityHost.Frame();
		Assert.Equal("赵虎", s.Roster.characterSummary.UI_Text[0].text);
		Assert.False(s.Gd.CharactersUnlock[1]);
		Assert.DoesNotContain("解锁", GrowthScene.Shown());
		NoScriptErrors();
	}

	// Levelling a fighter up without the diamonds is refused and opens recharge.
	[Fact]
	public void FighterLevelUpRefusedWithoutDiamonds()
	{
		// 9 diamonds is one short of a level.
		var s = GrowthScene.Open(g => g.Gd.RMB = 9);
		Assert.True(UnityHost.Click(s.OpenRoster));
		Assert.True(UnityHost.Click(s.LevelUp));
		GrowthScene.Confirm();
		Assert.Contains("钻石数不够", GrowthScene.Shown());
		Assert.True(s.RechargePanel.activeSelf);
		Assert.Equal(9, s.Gd.RMB);
		Assert.Equal(1, s.Gd.CharactersLevel[0]);
		NoScriptErrors();
	}
}
