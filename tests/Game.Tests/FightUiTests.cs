using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Fight HUD and items, pause / restart / back to menu, game over.
public class FightUiTests : HostTest
{
	// A network battle (no AI moves the enemy): 李龙 against 王凤, with `carried` in the item slots.
	static MainControl Battle(params string[] carried)
	{
		FightUiScene.Register();
		// UseNetwork is set before StartRound so no AI drives the enemy from the first frame.
		FightUiScene.Menu(0, 2, carried).UseNetwork = true;
		FightScene.StartRound();
		return FightScene.Main;
	}

	static bool Click(string path) { return UnityHost.Click(FightUiScene.Button(path)); }

	/// <summary>
	/// False for a missing object, a hidden one, or one under a hidden parent. GameObject.Find
	/// returns null for inactive objects.
	/// </summary>
	static bool Active(string path) { var go = GameObject.Find(path); return go && go.activeInHierarchy; }

	// The confirm dialog (DebugIfSure) the button opened on the next Update: the player answers it.
	static void Answer(bool sure = true)
	{
		// One frame lets the button's Update open the dialog, and the last one lets the answer
		// take effect.
		UnityHost.Frame();
		var dialog = Object.FindObjectOfType<UI_IfSure>();
		Assert.True(UnityHost.Click(sure ? dialog.Enter : dialog.Cancel));
		UnityHost.Frame();
	}

	// Loading waits its second, then loads the level LoadScene holds.
	static void Loading() { UnityHost.Seconds(2); }

	/// <summary>
	/// There is one UI_GameOver in Mission1.
	/// </summary>
	static UI_GameOver Over { get { return Object.FindObjectOfType<UI_GameOver>(); } }

	// The battle UI shows the fighter's icon; items from the slots heal and charge the bar, then the slot is
	// empty; the combo shows while it lasts; a pickup on the floor charges the fighter who walks into it.
	[Fact]
	public void HudShowsTheFighterAndItemsFillTheBar()
	{
		var fighter = Battle("健康_中", "能量_大").Player_01Data;
		var player = fighter.characterData;
		var bar = Object.FindObjectOfType<UI_PlayerControl>();
		Assert.True(Active("Canvas/TouchControl") && Active("Canvas/Props") && !Active("Canvas/Dialog"));
		Assert.Equal("1_李龙", GameObject.Find("Canvas/PlayID/CharacterIcon").GetComponent<Image>().sprite.name);
		Assert.Equal("1_李龙", Over.CharacterIcon.name);

		// 40 + 健康_中 = 70, so the bar fills to 70 / 100 = 0.7.
		player.Healthy = 40;	// hits taken
		Assert.True(Click("Canvas/Props/Prop_0"));
		Assert.True(Click("Canvas/Props/Prop_1"));
		// Lets the item effects reach the bar.
		UnityHost.Frame();
		Assert.Equal(70, player.Healthy);
		Assert.Equal(0.7f, bar.HealtyImage.fillAmount, 3);
		Assert.Equal(200, player.Power);
		Assert.Equal(new[] { "气满", "气满", "气空" }, System.Array.ConvertAll(bar.PowerPoints, p => p.sprite.name));
		var slot = Object.FindObjectOfType<Game_Prop>().CarryPropsOfGame[0];
		Assert.Null(slot.icon.sprite);
		// An id of -1 marks an emptied carried slot.
		Assert.Equal(-1, Object.FindObjectOfType<MainPropControl>().CarryProps[0].id);

		// Each invoke counts as one hit landed, so the combo reads "2".
		fighter.attack.AttackSuccessEvent.Invoke();	// two hits landed
		fighter.attack.AttackSuccessEvent.Invoke();
		UnityHost.Frame();
		Assert.Equal("2", bar.Combo.text);
		Assert.True(bar.ComboObject.activeSelf);
		UnityHost.Seconds(1.2f);
		Assert.False(bar.ComboObject.activeSelf);

		// D walks the fighter into the pickup Build placed. It is used up and adds 100 (200 →
		// 300).
		UnityHost.PressKey(KeyCode.D);
		UnityHost.Seconds(1);
		Assert.False(GameObject.Find("Power_Middle"));
		Assert.Equal(300, player.Power);
		NoScriptErrors();
	}

	// Items stop at 100 health and 300 power; a used slot does nothing more.
	[Fact]
	public void ItemsCapAndAUsedSlotIsEmpty()
	{
		var player = Battle("健康_大", "能量_大", "能量_大").Player_01Data.characterData;
		player.Healthy = 70;
		player.Power = 150;
		// The fourth click is on slot 0 again, which is already empty. It still clicks but changes
		// nothing.
		foreach (var slot in new[] { 0, 1, 2, 0 }) Assert.True(Click("Canvas/Props/Prop_" + slot));
		UnityHost.Frame();
		// 70 + 健康_大 stops at 100, and 150 + two 能量_大 stops at 300.
		Assert.Equal(100, player.Healthy);
		Assert.Equal(300, player.Power);
		// Health is lowered first so that a heal from the empty slot would show.
		player.Healthy = 50;
		Assert.True(Click("Canvas/Props/Prop_0"));
		UnityHost.Frame();
		Assert.Equal(50, player.Healthy);
		NoScriptErrors();
	}

	// Pause stops time, continue restarts it; restart (confirmed) replays Mission1, back to menu loads MainMenu.
	[Fact]
	public void PauseRestartAndBackToMenu()
	{
		var first = Battle();
		Assert.True(Click("Canvas/PauseButton"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("Canvas/Pause"));
		float time = Time.time;
		UnityHost.Frame(10);
		// Time.time is scaled time, so at timeScale 0 ten frames leave it unchanged.
		Assert.Equal(time, Time.time);
		Assert.True(Click("Canvas/Pause/Continue"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("Canvas/Pause"));

		Assert.True(Click("Canvas/PauseButton"));
		Assert.True(Click("Canvas/Pause/Restart"));
		Answer();
		Assert.Equal("Loading", UnityHost.LoadedScene);
		Loading();
		Assert.Equal("Mission1", UnityHost.LoadedScene);
		// The first battle's MainControl was destroyed by the load, and a destroyed Unity object
		// tests false.
		Assert.False(first);
		Assert.Equal(1f, Time.timeScale);
		// Lets the new Mission1 start before it is paused again.
		UnityHost.Frame(3);

		Assert.True(Click("Canvas/PauseButton"));
		Assert.True(Click("Canvas/Pause/BackMenu"));
		Answer();
		Loading();
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		NoScriptErrors();
	}

	// Saying no to "back to the menu" keeps the paused fight.
	[Fact]
	public void DecliningTheConfirmStaysInTheFight()
	{
		Battle();
		Assert.True(Click("Canvas/PauseButton"));
		Assert.True(Click("Canvas/Pause/BackMenu"));
		Answer(false);
		UnityHost.Frame(5);
		Assert.Equal("Mission1", UnityHost.LoadedScene);
		// Declining leaves the pause as it was, time still stopped.
		Assert.Equal(0f, Time.timeScale);
		NoScriptErrors();
	}

	// A won story mission shows time, max combo, tasks and rank, saves the score and tasks, unlocks the next
	// mission, counts the play, pays the reward and goes on to the menu.
	[Fact]
	public void StoryWinShowsTheResultSavesAndPays()
	{
		FightUiScene.Register();
		FightUiScene.Menu(0, 0).GameMode = "剧情模式";
		FightScene.StartRound();
		// Skips the story dialog so the fight runs.
		Assert.True(Click("Canvas/Dialog/Skip"));
		UnityHost.Seconds(5);
		var save = Object.FindObjectOfType<SaveAndLoad>().gameData;
		var data = Over.GameOverDatas_Data;

		FightScene.Main.Enemy_01Data.characterData.Healthy = 0;	// the last hit
		// The result counts up over these seconds. The 5 s before the kill show as "00 : 05".
		UnityHost.Seconds(11);
		Assert.Equal("00 : 05", data.UI_Text[0].text);
		Assert.Equal("0", data.UI_Text[1].text);
		Assert.Equal("S", data.UI_Image[0].sprite.name);
		Assert.Equal(new[] { "完成", "未完成", "完成" }, System.Array.ConvertAll(Over.GameOver_Task, t => t.Get_Icon.sprite.name));
		Assert.Equal("连击10次", Over.GameOver_Task[1].Info_Text.text);
		var score = save.SaveData_storyMode[0].SaveData_StoryModeDatas[0];
		Assert.Equal("S", score.MissionScore.score);
		Assert.Equal(new[] { true, false, true }, score.MissionScore.tasks);
		Assert.Equal(1, score.SkillPoint);

		Assert.True(UnityHost.Click(data.GameObjects[0].GetComponent<Button>()));
		UnityHost.Frame();
		// Reward texts in order are experience, task points and money. Collecting pays the 200.
		Assert.Equal(new[] { "100", "2", "200" }, System.Array.ConvertAll(Over.GameOverReward_Data.UI_Text, t => t.text));
		Assert.True(Click("Canvas/GameOver/Reward/GetRewind"));
		Assert.Equal(200, save.Money);
		Answer();
		Loading();
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		Assert.Equal(1, save.StoryMission_MissionID_Passed);
		Assert.Equal(1, save.MissionNumStatistics[0]);
		// The passed mission is written to gameData.xml under persistentDataPath, not only kept in
		// memory.
		Assert.Contains("<StoryMission_MissionID_Passed>1<", File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameData.xml")));
		NoScriptErrors();
	}

	// A slow battle win ranks lower (60 x 5 enemy slots / 2 player slots - 140 s + 100 health + 0 combo = 120: A)
	// and saves no story progress.
	[Fact]
	public void SlowBattleWinRanksLowerAndSavesNoStory()
	{
		var main = Battle();
		UnityHost.Seconds(140, 0.25f);
		main.Enemy_01Data.characterData.Healthy = 0;
		UnityHost.Seconds(8);
		// 140 s reads "02 : 20".
		Assert.Equal("02 : 20", Over.GameOverDatas_Data.UI_Text[0].text);
		Assert.Equal("A", Over.GameOverDatas_Data.UI_Image[0].sprite.name);
		Assert.True(UnityHost.Click(Over.GameOverDatas_Data.GameObjects[0].GetComponent<Button>()));
		Assert.True(Click("Canvas/GameOver/Reward/GetRewind"));
		Answer();
		Loading();
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		// A battle-mode win leaves story progress at 0.
		Assert.Equal(0, Object.FindObjectOfType<SaveAndLoad>().gameData.StoryMission_MissionID_Passed);
		NoScriptErrors();
	}

	// A loss offers the revive; the billing stand-in answers unpaid, so the fighter stays down; closing the
	// offer opens the defeat panel with the credits (GameOverControl), which leads back to the menu.
	[Fact]
	public void UnpaidReviveEndsInDefeatAndTheMenu()
	{
		var main = Battle();
		main.Player_01Data.characterData.Healthy = 0;
		// The revive offer opens within these seconds after the loss.
		UnityHost.Seconds(6);
		Assert.True(Active("Canvas/GameOver/ReLive"));
		Assert.True(Click("Canvas/GameOver/ReLive/ReLive"));
		Answer();
		// The revive asks the platform to pay through a Java call, UnityPay with 1.
		Assert.Equal("UnityPay(1)", UnityHost.JavaCalls[0].Method + "(" + UnityHost.JavaCalls[0].Args[0] + ")");
		UnityHost.Frame();
		// An unpaid answer leaves the fighter at 0 health.
		Assert.Equal(0, main.Player_01Data.characterData.Healthy);
		Assert.True(Click("Canvas/GameOver/ReLive/CloseReLive"));
		Assert.False(Active("Canvas/GameOver/ReLive"));
		// The defeat panel opens on the frame after the offer closes.
		UnityHost.Frame();
		Assert.StartsWith("开发人员", GameObject.Find("Canvas/GameOver/Defeat/Developers").GetComponent<Text>().text);
		Assert.True(Click("Canvas/GameOver/Defeat/BackMenu"));
		Loading();
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		NoScriptErrors();
	}

	// Only a paid answer revives: the player is healed and the fight goes on.
	[Fact]
	public void PaidReviveHealsAndTheFightGoesOn()
	{
		var main = Battle();
		main.Player_01Data.characterData.Healthy = 0;
		UnityHost.Seconds(6);
		// Set before the click, so the UnityPay answer comes back paid.
		UnityHost.BillingAnswersPaid = true;
		Assert.True(Click("Canvas/GameOver/ReLive/ReLive"));
		Answer();
		UnityHost.Seconds(1);
		// The revive heals to full 100.
		Assert.Equal(100, main.Player_01Data.characterData.Healthy);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("Canvas/GameOver/ReLive"));
		Assert.True(Active("Canvas/TouchControl"));
		Assert.NotEqual(CharacterStates.Die, main.Player_01Data.characterLogic.CharacterState);
		NoScriptErrors();
	}
}
