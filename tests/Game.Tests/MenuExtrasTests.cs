using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = MenuExtrasScene;

public class MenuExtrasTests : HostTest
{
	/// <summary>
	/// This is the live gameData of the scene's SaveAndLoad, not a reloaded copy.
	/// </summary>
	static GameData Gd { get { return S.Save.gameData; } }

	static int Prop(string name)
	{
		// Props are looked up by name so the test doesn't depend on their ids. First throws if no
		// prop has that name.
		return Object.FindObjectOfType<MainPropControl>().PropsSet.First(p => p.Name == name).id;
	}

	// Once 1-1 has been won, its task can be claimed once; the task of a mission not played can't.
	[Fact]
	public void TaskOfAPlayedMissionIsClaimedOnce()
	{
		S.Base();
		var task = S.Tasks();
		UnityHost.Frame(2);
		Object.FindObjectOfType<DataStatistics>().ChapterNums[0].missionNum[0]++;	// what a won fight of 1-1 counts
		UnityHost.Frame(2);
		var first = task.TaskDatas[0];
		var claim = first.Data.UI_Button[0];
		Assert.Equal("初到老街", first.Data.UI_Text[0].text);
		Assert.Equal("100%", first.Data.UI_Text[5].text);
		// Click returns false when the button can't be pressed. The second task's mission was
		// never played.
		Assert.False(UnityHost.Click(task.TaskDatas[1].Data.UI_Button[0]));

		Assert.True(UnityHost.Click(claim));
		UnityHost.Frame();
		Assert.Equal(10, Gd.RMB);
		Assert.Equal(500, Gd.Money);
		Assert.Equal(2, Gd.PropsNum[Prop("健康_小")]);
		Assert.True(Gd.TaskDatas_finish[0]);
		Assert.Equal(100f, Gd.TaskDatas_Complete[0]);
		Assert.False(Gd.TaskDatas_finish[1]);
		Assert.Contains("完成了任务: 初到老街", S.Messages());
		// A second claim is refused, and RMB stays at 10.
		Assert.False(UnityHost.Click(claim));
		UnityHost.Frame();
		Assert.Equal(10, Gd.RMB);
		NoScriptErrors();
	}

	// Each leaderboard tab lists 20 different names from RandomName.
	[Fact]
	public void EachLeaderboardTabListsTwentyDistinctNames()
	{
		S.Base();
		Button[] tabs;
		var charts = S.Charts(out tabs);
		UnityHost.Frame();
		var names = ((TextAsset)Resources.Load("RandomName", typeof(TextAsset))).text.Split(' ');
		var lists = new[] { charts.ChartsListDatas_A, charts.ChartsListDatas_B, charts.ChartsListDatas_C, charts.ChartsListDatas_D };
		// Going from the last tab back to the first makes each click switch away from the tab
		// shown before it.
		for (int i = 3; i >= 0; i--)
		{
			Assert.True(UnityHost.Click(tabs[i]));
			var shown = charts.GetComponentsInChildren<UI_Data>().Select(d => d.UI_Text[1].text).ToArray();
			Assert.Equal(20, shown.Distinct().Count());
			Assert.All(shown, n => Assert.Contains(n, names));
			// The rows must show the names in the order the tab's list holds them.
			Assert.Equal(lists[i].Select(d => d.name), shown);
		}
		NoScriptErrors();
	}

	// Each dojo button shows that dojo's name and info; back brings the buttons again.
	[Fact]
	public void EachDojoButtonShowsItsDojo()
	{
		S.Base();
		Button back;
		var dojo = S.Dojo(out back);
		UnityHost.Frame();
		var info = dojo.InfoObj.GetComponent<UI_Data>();
		for (int i = 0; i < 4; i++)
		{
			Assert.True(UnityHost.Click(dojo.Buttons[i].button));
			UnityHost.Frame();
			Assert.Equal(dojo.dojoDatas[i].name, info.UI_Text[0].text);
			Assert.Equal(dojo.dojoDatas[i].info, info.UI_Text[1].text);
			Assert.True(UnityHost.Click(back));
			Assert.True(dojo.ButtonParents[0].activeSelf);
		}
		Assert.Equal("码头武馆", dojo.dojoDatas[1].name);
		NoScriptErrors();
	}

	// The sweep panel opens on the roster's sweep team; its fighters dragged onto every slot of a shown
	// mission set out; after its time it completes and the reward (props, Money) is claimed once and saved.
	[Fact]
	public void SweepMissionPaysItsRewardAfterItsTime()
	{
		S.Base();
		var s = S.Sweep();
		UnityHost.Frame();
		var shown = s.SweepMissions.Where(m => m.data.gameObject.activeSelf).ToList();
		Assert.Equal(4, shown.Count);
		// The mission needing the fewest fighters is taken. The roster must hold at least one
		// fighter more than it needs, for the check below.
		var mission = shown.OrderBy(m => m.CharacterNum).First();
		var fighters = Object.FindObjectOfType<MainCharacterControl>().CharactersSet;
		for (int i = 0; i < mission.CharacterNum; i++) fighters[i].Sweep = Gd.CharactersSweep[i] = "已编队";	// as the roster's 编队 does
		Assert.True(UnityHost.Click(S.OpenSweep));
		// Only fighters on the sweep team appear, so the first one not marked has no icon.
		Assert.Null(GameObject.Find(fighters[mission.CharacterNum].Name));
		Assert.True(UnityHost.Click(mission.data.GetComponent<Button>()));
		UnityHost.Frame();
		var slots = GameObject.Find(mission.name + "_角色槽").transform;
		for (int i = 0; i < mission.CharacterNum; i++)
		{
			// Start stays disabled until the last slot is filled.
			Assert.False(s.Button_StartSweep.interactable);
			Assert.True(UnityHost.Drag(GameObject.Find(fighters[i].Name), slots.GetChild(i).gameObject));
			UnityHost.Frame();
		}
		Assert.Equal(Enumerable.Range(0, mission.CharacterNum), mission.CharacterIDs);
		Assert.True(UnityHost.Click(s.Button_StartSweep));
		UnityHost.Frame();
		Assert.Equal(3, mission.state);
		Assert.Equal("已出征", Gd.CharactersSweep[0]);

		// Mission time runs on the wall clock, not the host's time, so the test really sleeps. A
		// mission of 2 seconds waits 2100 ms.
		Thread.Sleep((int)(mission.time * 1000) + 100);
		UnityHost.Frame();
		Assert.Equal(4, mission.state);
		Assert.Equal("完成！", mission.performData.UI_Text[1].text);
		Assert.True(UnityHost.Click(mission.performData.GetComponent<Button>()));
		Assert.True(UnityHost.Click(s.Button_GetReward.button));
		UnityHost.Frame();
		Assert.False(UnityHost.Click(s.Button_GetReward.button));
		UnityHost.Frame();
		Assert.False(mission.performData.gameObject.activeSelf);
		// A fresh SaveAndLoad reads from disk, so these checks see only what was saved.
		var saved = new GameObject("Reload").AddComponent<SaveAndLoad>().gameData;
		Assert.Equal(mission.Money, saved.Money);
		Assert.Equal(1, saved.PropsNum[Prop(mission.props[0])]);
		Assert.Equal(5, saved.SaveData_sweepMission.states[mission.id]);
		// After the reward, the fighters return from 已出征 to 已编队.
		Assert.Equal("已编队", saved.CharactersSweep[0]);
		NoScriptErrors();
	}

	// The free refresh shows four missions again; with none left the player is told how long to wait.
	[Fact]
	public void SweepRefreshSpendsTheFreeRefreshThenAsksToWait()
	{
		S.Base();
		var s = S.Sweep();
		UnityHost.Frame();
		var control = Object.FindObjectOfType<SweepControl>();
		Assert.True(UnityHost.Click(s.RefreshButton.button));
		UnityHost.Frame();
		// The start gives one free refresh. After it the count is 0.
		Assert.Equal(0, control.SaveData_sweepMission.refreshTimes);
		Assert.Equal(4, s.SweepMissions.Count(m => m.data.gameObject.activeSelf));
		Assert.Contains("刷新了一次,还可以再刷新 <color=yellow>0</color> 次", S.Messages());

		Assert.True(UnityHost.Click(s.RefreshButton.button));
		UnityHost.Frame();
		// A refresh with none left doesn't take the count below 0.
		Assert.Equal(0, control.SaveData_sweepMission.refreshTimes);
		Assert.Contains(S.Messages(), m => m.StartsWith("您需要等待 <color=yellow>") && m.EndsWith("</color> 后才能再次刷新"));
		Assert.Contains("免费刷新 0 次", s.RefreshInfo.text);
		NoScriptErrors();
	}

	// Every mission set out earlier this session and back by now (the menu built again): the list is empty, yet
	// a finished mission's details stay quiet and its reward is claimed.
	[Fact]
	public void RewardIsClaimedWithEveryMissionOut()
	{
		S.Base();
		var s = S.Sweep();
		var control = Object.FindObjectOfType<SweepControl>();
		foreach (var m in control.SweepMissions)
		{
			// Every mission is put straight into state 3, with a start 5 seconds back, so all are
			// done by the next frame.
			m.state = 3;
			for (int k = 0; k < m.CharacterNum; k++) m.CharacterIDs[k] = k;
			control.SaveData_sweepMission.times[m.id] = System.DateTime.Now.AddSeconds(-5).ToString("yyyy-MM-dd HH:mm:ss");
		}
		UnityHost.Frame();
		Assert.Empty(s.SweepMissions);
		var mission = control.SweepMissions[2];
		Assert.True(UnityHost.Click(mission.performData.GetComponent<Button>()));
		// The details are opened by hand, as the row's panel switch would.
		s.PerformMissionInfo_Obj.SetActive(true);	// its details, as the row's panel switch opens them
		UnityHost.Frame(2);
		Assert.True(UnityHost.Click(s.Button_GetReward.button));
		UnityHost.Frame();
		Assert.Equal(5, mission.state);
		Assert.Equal(mission.Money, Gd.Money);
		Assert.Equal(1, Gd.RMB);
		NoScriptErrors();
	}

	// Free refreshes earned while the game was closed (2.5 intervals of 3 hours) are added once, however often
	// it starts again.
	[Fact]
	public void RefreshesEarnedWhileClosedAreAddedOnce()
	{
		S.Base();
		S.Sweep();
		UnityHost.Frame();
		// 7.5 hours back is 2.5 intervals of 3 hours. Each start below must find exactly 3
		// refreshes.
		Object.FindObjectOfType<SweepControl>().SaveData_sweepMission.refreshTime = System.DateTime.Now.AddHours(-7.5).ToString("yyyy-MM-dd HH:mm:ss");
		// This is saved before the reset, so both later starts load it.
		S.Save.Save();
		var saves = Application.persistentDataPath;
		for (int start = 0; start < 2; start++)
		{
			UnityHost.Reset();
			// Reset points the host at an empty save folder. The old path is set back so the saved
			// profile is read.
			UnityHost.SetPersistentDataPath(saves);
			S.Base();
			S.Sweep();
			UnityHost.Frame();
			Assert.Equal(3, Object.FindObjectOfType<SweepControl>().SaveData_sweepMission.refreshTimes);
			// Quit lets the game save on exit. The second start then proves the earned refreshes
			// weren't added again.
			UnityHost.Quit();
		}
		NoScriptErrors();
	}

	// Experience past a level carries on: 600 at level 1 is 256 to level 2 and 304 to level 3, 40 left over.
	[Fact]
	public void ExperiencePastALevelCarriesOn()
	{
		S.Base();
		var l = S.Tutorial();
		// This must be set before the reward step runs. 600 is 256 to level 2, plus 304 to level
		// 3, with 40 left.
		l.System.GetComponent<GameLeadLvAndExperience>().Experience = 600;
		UnityHost.Frame(3);
		foreach (var step in new[] { "打开任务", "打开道场" })
		{
			Assert.True(UnityHost.Click(GameObject.Find("GameLead_Button_" + step).GetComponent<Button>()));
			UnityHost.Frame(3);
		}
		UnityHost.Frame();
		Assert.Equal(3, Gd.Lv);
		Assert.Equal(40, l.System.nowExperience);
		NoScriptErrors();
	}

	// Each step's mirror button lies over its target and clicks it; the lead's experience raises the level,
	// gd.Lv and UnderworldData follow, and level 2's lead begins.
	[Fact]
	public void TutorialStepsClickTheirTargetsAndItsExperienceRaisesTheLevel()
	{
		S.Base();
		var l = S.Tutorial();
		UnityHost.Frame(3);
		Assert.Equal(20, l.Values.CharacterValue.Attack);
		Assert.NotNull(GameObject.Find("GameLead_Background_打开任务"));
		var pairs = new[] { new { mirror = "打开任务", target = l.Task, panel = l.TaskPanel }, new { mirror = "打开道场", target = l.Dojo, panel = l.DojoPanel } };
		foreach (var p in pairs)
		{
			var mirror = GameObject.Find("GameLead_Button_" + p.mirror);
			// Positions are compared in world space, since mirror and target have different
			// parents.
			Assert.Equal(p.target.transform.position, mirror.transform.position);
			Assert.True(UnityHost.Click(mirror.GetComponent<Button>()));
			UnityHost.Frame(3);
			Assert.True(p.panel.activeSelf);
			Assert.Null(GameObject.Find("GameLead_Button_" + p.mirror));
		}
		UnityHost.Frame();
		Assert.Equal(2, l.System.Lv);
		Assert.Equal(2, Gd.Lv);
		Assert.Equal(100, Gd.RMB);
		// Attack follows the level: 20 at level 1, 25 at level 2.
		Assert.Equal(25, l.Values.CharacterValue.Attack);
		Assert.False(l.Lv1.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("GameLead_Button_打开扫荡"));
		Assert.Contains("升级到2", S.Messages());
		NoScriptErrors();
	}

	// Taking a fighter off a slot (a click on the slot) leaves the mission short and stops the start; a click on a
	// slot still empty takes no one off.
	[Fact]
	public void SweepCantStartOnceAFighterIsTakenOffASlot()
	{
		S.Base();
		var s = S.Sweep();
		UnityHost.Frame();
		var mission = s.SweepMissions.First(m => m.data.gameObject.activeSelf);
		Assert.True(UnityHost.Click(mission.data.GetComponent<Button>()));
		UnityHost.Frame();
		var slots = GameObject.Find(mission.name + "_角色槽").transform;
		// The slot is still empty, so this click takes no one off.
		Assert.True(UnityHost.Click(slots.GetChild(0).GetComponent<Button>()));
		UnityHost.Frame();
		var fighters = Object.FindObjectOfType<MainCharacterControl>().CharactersSet;
		for (int i = 0; i < mission.CharacterNum; i++)
		{
			UnityHost.Drag(GameObject.Find(fighters[i].Name), slots.GetChild(i).gameObject);
			UnityHost.Frame();
		}
		Assert.True(s.Button_StartSweep.interactable);
		Assert.True(UnityHost.Click(slots.GetChild(0).GetComponent<Button>()));
		UnityHost.Frame();
		Assert.Equal(-1, mission.CharacterIDs[0]);
		// With a fighter off, Start is disabled, so the click is refused.
		Assert.False(UnityHost.Click(s.Button_StartSweep));
		NoScriptErrors();
	}

	// A profile saved at level 20: the system takes the saved level, level 1's lead stays off and
	// UnderworldData uses its formula for levels above 15.
	[Fact]
	public void SavedLevelAboveFifteenSkipsTheFirstLeadAndSetsTheValues()
	{
		S.Base();
		// Set before Tutorial builds the lead system, so it reads level 20 when it starts.
		S.Save.gameData.Lv = 20;	// as the saved profile holds
		var l = S.Tutorial();
		UnityHost.Frame(3);
		Assert.Equal(20, l.System.Lv);
		Assert.False(l.Lv1.gameObject.activeSelf);
		Assert.Null(GameObject.Find("GameLead_Button_打开任务"));
		// At level 20 this is 210 * 20 - 3183 = 1017, and defense is 100 * 20 - 1533 = 467.
		Assert.Equal(210 * 20 - 3183, l.Values.CharacterValue.Attack);
		Assert.Equal(100 * 20 - 1533, l.Values.CharacterValue.Defense);
		NoScriptErrors();
	}
}
