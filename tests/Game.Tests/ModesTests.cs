using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModesTests : HostTest
{
	static int PropIndex(MainPropControl props, string name)
	{
		return System.Array.FindIndex(props.PropsSet, p => p.Name == name);
	}

	// Chapter 1, mission 1, fighter 王凤 carrying the 太刀: stamina is spent and the chapter's scene loads.
	[Fact]
	public void StoryModeStartsTheChosenMissionWithFighterAndWeapon()
	{
		var m = ModesMenu.WithStory();
		UnityHost.Seconds(0.5f);
		m.Card.PhysicalValue = 110;	// spent earlier: the card's refill is running
		UnityHost.CallEditorMethod(m.Fighters, "UnLockAllCharacters");	// earlier play: fighters unlocked, a 太刀 bought
		int katana = PropIndex(m.Props, "太刀");
		m.Props.PropsSet[katana].Num = 1;
		Assert.True(UnityHost.Click(m.StoryModeButton));
		UnityHost.Seconds(0.5f);

		Assert.True(UnityHost.Click(m.ChapterButton(0)));
		UnityHost.Seconds(1.5f);
		Assert.Equal("酒吧", m.Game.Map);
		Assert.True(UnityHost.Click(m.MissionSelect[0]));
		Assert.Equal("酒吧闹事", m.Story.missionMapName.text);
		Assert.Equal("连击10次", m.Story.tasks_Obj[1].text);

		Assert.True(UnityHost.Click(m.OpenFighters));
		Assert.True(UnityHost.Click(m.Find("王凤")));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(m.Find("CloseFighters")));
		Assert.True(UnityHost.Click(m.CarrySlots[3]));
		Assert.True(UnityHost.Click(m.Find("可携带武器_按钮_太刀")));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(m.Find("CloseProps")));
		Assert.True(UnityHost.Click(m.StoryStart));
		UnityHost.Seconds(1.5f);

		Assert.Equal("Loading", UnityHost.LoadedScene);
		Assert.Equal("Mission1", m.Loader.LevelName);
		Assert.Equal("剧情模式", m.Game.GameMode);
		Assert.Equal(0, m.Game.StoryMission_ChapterID);
		Assert.Equal(0, m.Game.StoryMission_MissionID);
		Assert.Equal(2, m.Game.MainCharacterID);
		Assert.Equal("太刀", m.Game.MainWeaponID);
		m.Game.SetStoryModeData();	// what the fight scene's MainControl.Awake does: 王凤 (2) against 赵虎 (1)
		Assert.Equal("1Vs1", m.Game.CharactersVSMode);
		Assert.Equal(2, m.Game.PlayerArray[0]);
		Assert.Equal(1, m.Game.EnemyArray[0]);
		Assert.Equal(90, m.Save.gameData.SaveData_PropDatas[katana].damage);
		Assert.Equal(70, m.Save.gameData.PhysicalValue);
		NoScriptErrors();
	}

	// Saved progress: chapter 1 with its first mission passed opens missions 1-2 of chapter 1 only.
	[Fact]
	public void StoryMissionsUnlockUpToTheSavedProgress()
	{
		var m = ModesMenu.WithStory();
		m.Save.gameData.StoryMission_MissionID_Passed = 1;
		UnityHost.Seconds(0.5f);
		Assert.True(UnityHost.Click(m.StoryModeButton));
		UnityHost.Seconds(0.5f);
		Assert.True(m.ChapterButton(1).transform.parent.GetComponent<UI_MissionSet>().LockedObj.activeSelf);
		Assert.False(UnityHost.Click(m.MissionSelect[0]));

		Assert.True(UnityHost.Click(m.ChapterButton(0)));
		UnityHost.Seconds(1.5f);
		Assert.True(UnityHost.Click(m.MissionSelect[1]));
		Assert.Equal("后巷追击", m.Story.missionMapName.text);
		Assert.False(UnityHost.Click(m.MissionSelect[2]));
		NoScriptErrors();
	}

	// Saved progress in chapter 2: the list opens on the chapter after it, 第三章.
	[Fact]
	public void StoryListOpensOnTheChapterAfterTheSavedOne()
	{
		var m = ModesMenu.WithStory();
		m.Save.gameData.StoryMission_ChapterID_Passed = 1;
		UnityHost.Seconds(0.5f);
		Assert.Equal(2, m.Story.MissionID);
		Assert.Equal(2, m.Game.StoryMission_ChapterID);
		NoScriptErrors();
	}

	// A save kept from three fighters: the fourth joins locked, at level 1 and off the team; the others load as saved.
	[Fact]
	public void SaveWithAFighterFewerLoadsTheNewOneLocked()
	{
		var save = ModesMenu.WithStory().Save;
		UnityHost.Frame();
		save.gameData.CharactersUnlock = new[] { true, true, false };
		save.gameData.CharactersLevel = new[] { 1, 4, 1 };
		save.gameData.CharactersSweep = new[] { "未编队", "已编队", "未编队" };
		save.Save();
		var saves = Application.persistentDataPath;
		UnityHost.Reset();
		UnityHost.SetPersistentDataPath(saves);
		var m = ModesMenu.WithStory();
		UnityHost.Seconds(0.5f);
		var fighters = m.Fighters.CharactersSet;
		Assert.Equal(new[] { true, true, false, false }, new[] { fighters[0].Unlock, fighters[1].Unlock, fighters[2].Unlock, fighters[3].Unlock });
		Assert.Equal(new[] { 4, 1 }, new[] { fighters[1].Level, fighters[3].Level });
		Assert.Equal(new[] { "已编队", "未编队" }, new[] { fighters[1].Sweep, fighters[3].Sweep });
		Assert.True(UnityHost.Click(m.StoryModeButton));
		NoScriptErrors();
	}

	// Too little stamina left (spent earlier): the start is refused with a message, costs nothing and no scene loads.
	[Fact]
	public void StoryModeRefusesToStartWithTooLittleStamina()
	{
		var m = ModesMenu.WithStory();
		UnityHost.Seconds(0.5f);
		Assert.True(UnityHost.Click(m.StoryModeButton));
		UnityHost.Seconds(0.5f);
		m.Card.PhysicalValue = 20;
		Assert.True(UnityHost.Click(m.StoryStart));
		UnityHost.Seconds(1.5f);

		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		Assert.Equal(20, m.Card.PhysicalValue);
		Assert.Equal("", m.Loader.LevelName);
		Assert.True(m.Shown("体力值不够！"));
		NoScriptErrors();
	}

	// At level 30 the battle mode opens; map 2, 赵虎 with the 太刀 against 陈雪, difficulty 困难: "Mission2" loads.
	[Fact]
	public void BattleModeOpensAtLevel30AndStartsTheChosenMatch()
	{
		var m = ModesMenu.WithBattle();
		UnityHost.Frame(2);
		Assert.False(UnityHost.Click(m.BattleModeButton));
		m.Save.gameData.Lv = 30;
		UnityHost.Frame();
		Assert.True(m.Shown("对战模式开启!"));
		Assert.True(UnityHost.Click(m.BattleModeButton));

		Assert.True(UnityHost.Click(m.ListIcon("Map_2")));
		UnityHost.Seconds(1.5f);
		Assert.Equal("看守所", m.Game.Map);
		PickFighter(m, 0, "C_1");
		Assert.False(m.BattleStart.gameObject.activeSelf);
		PickFighter(m, 2, "C_3");
		Assert.True(UnityHost.Click(m.BattleWeaponSlot(0)));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(m.ListIcon("太刀")));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(m.Difficulty));
		Assert.True(UnityHost.Click(m.BattleStart));
		UnityHost.Frame();

		Assert.Equal("Loading", UnityHost.LoadedScene);
		Assert.Equal("Mission2", m.Loader.LevelName);
		var g = m.Game;
		Assert.Equal("对战模式", g.GameMode);
		Assert.Equal("1Vs1", g.CharactersVSMode);
		Assert.Equal(new object[] { 1, 0 }, g.PlayerArray.ToBuiltin(typeof(object)));
		Assert.Equal(new object[] { 3, 0, 0, 0, 0 }, g.EnemyArray.ToBuiltin(typeof(object)));
		Assert.Equal("太刀", g.weaponIDs[0]);
		Assert.Equal("", g.weaponIDs[2]);
		Assert.Equal("困难", g.Difficulty);
		NoScriptErrors();
	}

	// The map list dragged to between maps 2 and 3, nearer map 2: map 2 (看守所) is the one picked.
	[Fact]
	public void BattleMapListPicksTheNearerMap()
	{
		var m = ModesMenu.WithBattle();
		UnityHost.Frame(2);
		m.Battle.MapScrollRect.verticalNormalizedPosition = 1 - 1.4f / 3;	// four maps: 0..3 over the list
		UnityHost.Frame();
		Assert.Equal(1, m.Battle.MapID);
		Assert.Equal("看守所", m.Game.Map);
		NoScriptErrors();
	}

	// The designer starts emergency task 2 from its context menu: its scene loads, the task (kept across the
	// load, Enabled) holds the fighters and weapons MainControl will build.
	[Fact]
	public void EmergencyTaskStartsItsMissionScene()
	{
		ModesMenu.RegisterAssets();
		LoadScene loader = null;
		TemporaryTask task = null;
		UnityHost.Build(() =>
		{
			loader = Make<LoadScene>("LoadScene");
			task = Make<TemporaryTask>("TemporaryTask");
			task.id = 1;
		});
		UnityHost.Frame();
		UnityHost.CallEditorMethod(task, "StartTask");
		UnityHost.Frame();

		Assert.Equal("Loading", UnityHost.LoadedScene);
		Assert.Equal("Mission4", loader.LevelName);
		Assert.True(task && task.Enabled);
		var mission = task.Missions[1];
		Assert.Equal("紧急任务-站台救人", mission.missionName);
		Assert.Equal(new Vector2(2, 2), mission.missionPvE);
		Assert.Equal(2, mission.Player_02.characterID);
		Assert.Equal((int)WeaponStates.Katana, mission.Enemy_01.weaponID);
		Assert.Equal("困难", mission.Enemy_01.AI);
		NoScriptErrors();
	}

	static void PickFighter(ModesMenu m, int slot, string icon)
	{
		Assert.True(UnityHost.Click(m.BattleSlot(slot)));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(m.ListIcon(icon)));
		UnityHost.Frame();
	}
}
