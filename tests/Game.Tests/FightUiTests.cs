using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J32 fight HUD and items, J33 pause / restart / back to menu, J34 game over.
public class FightUiTests : HostTest
{
	readonly Xunit.Abstractions.ITestOutputHelper o;
	public FightUiTests(Xunit.Abstractions.ITestOutputHelper o) { this.o = o; }
	// A network battle (no AI moves the enemy): 李龙 against 王凤, with `carried` in the item slots.
	static MainControl Battle(params string[] carried)
	{
		FightUiScene.Register();
		FightUiScene.Menu(0, 2, carried).UseNetwork = true;
		FightScene.StartRound();
		return FightScene.Main;
	}

	static bool Click(string path) { return UnityHost.Click(FightUiScene.Button(path)); }

	// The confirm dialog (DebugIfSure) a button opened on its next Update: the player confirms.
	static void Confirm()
	{
		UnityHost.Frame();
		Assert.True(UnityHost.Click(Object.FindObjectOfType<UI_IfSure>().Enter));
	}

	// Loading runs its second, then loads the saved level.
	static void Load() { UnityHost.Seconds(2); }

	[Fact]
	public void StoryWinShowsTheResultSavesAndPays()
	{
		FightUiScene.Register();
		var game = FightUiScene.Menu(0, 0);
		game.GameMode = "剧情模式";
		FightScene.StartRound();
		Assert.True(GameObject.Find("Canvas/Dialog").activeSelf);
		Assert.True(Click("Canvas/Dialog/Skip"));
		UnityHost.Frame(3);
		var main = FightScene.Main;
		var save = Object.FindObjectOfType<SaveAndLoad>();
		var over = Object.FindObjectOfType<UI_GameOver>();

		UnityHost.Seconds(5);
		main.Enemy_01Data.characterData.Healthy = 0;	// the last hit
		UnityHost.Frame(2);
		Assert.Equal(0.1f, Time.timeScale, 3);
		UnityHost.Seconds(5);
		Assert.True(over.GameOverDatas_Data.gameObject.activeSelf);
		UnityHost.Seconds(6);
		var data = over.GameOverDatas_Data;
		o.WriteLine(data.UI_Text[0].text + " " + data.UI_Text[1].text + " " + data.UI_Image[0].sprite?.name);
		var score = save.gameData.SaveData_storyMode[0].SaveData_StoryModeDatas[0].MissionScore;
		o.WriteLine(score.score + " " + score.time + " " + string.Join(",", score.tasks) + " " + score.skillPoint);
		Assert.True(UnityHost.Click(data.GameObjects[0].GetComponent<Button>()));
		UnityHost.Frame();
		var reward = over.GameOverReward_Data;
		o.WriteLine(reward.UI_Text[0].text + " " + reward.UI_Text[1].text + " " + reward.UI_Text[2].text);
		int money = save.gameData.Money;
		Assert.True(Click("Canvas/GameOver/Reward/GetRewind"));
		Assert.Equal(money + 300, save.gameData.Money);
		Confirm();
		Load();
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		o.WriteLine(save.gameData.StoryMission_MissionID_Passed + " " + save.gameData.MissionNumStatistics[0]);
		foreach (var e in UnityHost.Errors) o.WriteLine(e.ToString());
		NoScriptErrors();
	}
}
