/*
 * These tests drive the real Register scene into the main menu, then check settings, per-button
 * click counts, the logo animations, a dialog and the timers. ToMainMenu signs up, creates a
 * player, waits for the move to the menu and caches the SaveAndLoad found there, so tests read
 * gameData through that field. ReloadMenu loads the menu again, so state kept in saved data can be
 * checked after a reload. Every test ends by asserting that no script errors were logged.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Settings, statistics (MainMenu of play/), logo, dialogs and timers.
public class MenuToolsTests : HostTest
{
	/// <summary>
	/// This is set only by ToMainMenu, so it stays null in tests that build their own objects.
	/// </summary>
	SaveAndLoad save;

	/// <summary>
	/// Three seconds of host time cover the scene change after the player is created; the
	/// SaveAndLoad lookup must come after that change, because it has to be found in the menu
	/// scene.
	/// </summary>
	void ToMainMenu()
	{
		GameScenes.Register();
		UnityHost.LoadScene("Register");
		UnityHost.Frame();
		var game = Object.FindObjectOfType(typeof(RegisterGame)) as RegisterGame;
		GameScenes.SignUp(game, "player01", "secret99");
		GameScenes.CreatePlayer(game, 0, "阿龙");
		UnityHost.Seconds(3);
		save = Object.FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
	}

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so a wrong name fails the
	/// test with an exception rather than a false click.
	/// </summary>
	static bool Click(string button)
	{
		return UnityHost.Click(GameObject.Find(button).GetComponent<Button>());
	}

	/// <summary>
	/// The menu's objects are built again here, so anything the test finds afterwards is read back
	/// from the saved game data.
	/// </summary>
	static void ReloadMenu()
	{
		(Object.FindObjectOfType(typeof(LoadScene)) as LoadScene).SceneDataLoad();
		UnityHost.Seconds(2);
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
	}

	// The toggles write gd.Music / gd.Audio and save; Music/AudioSetting mute from gd; help pages and forum.
	[Fact]
	public void SettingsSaveSoundAndShowHelp()
	{
		ToMainMenu();
		Assert.True(Click("Button_设置"));
		UnityHost.Frame(2);
		var setting = Object.FindObjectOfType(typeof(UI_Setting)) as UI_Setting;
		Assert.StartsWith("主菜单", setting.HelpInfo_Text.text);
		Assert.StartsWith("开发人员", setting.Developers_Text.text);
		Assert.True(Click("说明1"));
		Assert.StartsWith("战斗操作", setting.HelpInfo_Text.text);
		Assert.True(Click("进入论坛"));
		// Comparing with a one-element array also proves that exactly one URL was opened.
		Assert.Equal(new[] { "http://203.0.113.27/discuz/forum.php/" }, UnityHost.OpenedURLs);

		// Each toggle is clicked once from its default, so both settings become false.
		Assert.True(UnityHost.Click(setting.musicButton));
		Assert.True(UnityHost.Click(setting.audioButton));
		Assert.True(GameObject.Find("背景音乐").GetComponent<AudioSource>().mute);
		// The file is read straight after the clicks, which shows that each toggle saves at once
		// rather than at quit or reload.
		var saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameData.xml"));
		Assert.Contains("<Music>false</Music>", saved);
		Assert.Contains("<Audio>false</Audio>", saved);

		ReloadMenu();
		Assert.True(GameObject.Find("背景音乐").GetComponent<AudioSource>().mute);
		Assert.True(GameObject.Find("按钮音效").GetComponent<AudioSource>().mute);
		NoScriptErrors();
	}

	// Clicks are counted per button in gd, kept when the player quits and starts again, and listed in the settings.
	[Fact]
	public void ButtonClicksAreCountedAcrossAQuitAndANewStart()
	{
		ToMainMenu();
		Assert.True(Click("Button_设置"));
		// Index 0 holds the settings button's count, and one click makes it 1.
		Assert.Equal(1, save.gameData.MenuButtonNumStatistics[0]);
		// The path is kept so that the reset host reads the same save file.
		var saves = Application.persistentDataPath;
		UnityHost.Quit();
		UnityHost.Reset();
		UnityHost.SetPersistentDataPath(saves);
		GameScenes.Register();
		UnityHost.LoadScene("Register");
		UnityHost.Frame();
		// This start button signs no one up, and the count of 2 read later shows that it resumes
		// the saved profile with its counts.
		UnityHost.Click((Object.FindObjectOfType(typeof(RegisterGame)) as RegisterGame).StartGameButtons[1].button);
		UnityHost.Seconds(3);
		Assert.True(Click("Button_设置"));
		UnityHost.Frame(2);
		Assert.True(Click("Tab_按钮统计"));
		var setting = Object.FindObjectOfType(typeof(UI_Setting)) as UI_Setting;
		// The tab shows list 1 and hides list 0.
		Assert.True(setting.dataStatisticsLists[1].activeSelf);
		Assert.False(setting.dataStatisticsLists[0].activeSelf);
		var row = setting.dataStatisticsLists[1].transform.GetChild(0).GetComponent<UI_Data>();
		Assert.Equal("设置", row.UI_Text[0].text);
		// Two clicks counted: one before the quit and one after the new start.
		Assert.Equal("2次", row.UI_Text[1].text);
		Assert.True(Click("Button_设置"));
		Assert.True(Click("Tab_按钮统计"));
		// The same row object now reads 3, so reopening the tab rewrites the existing rows in
		// place.
		Assert.Equal("3次", row.UI_Text[1].text);
		NoScriptErrors();
	}

	// A menu with more counted buttons than story missions (16) counts the last one's clicks too.
	[Fact]
	public void MoreCountedButtonsThanMissionsAreCounted()
	{
		ToMainMenu();
		Button last = null;
		UnityHost.Build(() =>
		{
			// Sixteen counted buttons are added under the menu, and the last one's click lands at
			// index 16 of the counts.
			for (int i = 0; i < 16; i++)
			{
				last = GameScenes.Add<Button>("Button_统计" + i, GameObject.Find("主菜单").transform);
				last.gameObject.AddComponent<Button_DataStatistics>().Name = "统计" + i;
			}
		});
		UnityHost.Frame();
		Assert.True(UnityHost.Click(last));
		Assert.Equal(1, save.gameData.MenuButtonNumStatistics[16]);
		NoScriptErrors();
	}

	// The frames come from a Resources folder, one each PlaySpeed seconds (OnGUI's too, though it runs for
	// several events a frame); Animation2DOver fires once at the end.
	[Fact]
	public void LogoPlaysItsFramesOnce()
	{
		LogoAnimation logo = null;
		LogoAnimationOnGUI onGui = null;
		UnityHost.Build(() =>
		{
			logo = Make<LogoAnimation>("Logo");
			// LogoAnimation shows its frames through this Image, and its sprite names are what the
			// assertions check.
			logo.tex = logo.gameObject.AddComponent<Image>();
			logo.FileName = "Logo";
			logo.wrapMode = WrapMode.Once;
			onGui = Make<LogoAnimationOnGUI>("LogoGUI");
			// Reset runs before the fields are set, so the values below replace whatever Reset
			// assigns.
			UnityHost.CallEditorMethod(onGui, "Reset");
			onGui.FileName = "Logo";
			onGui.PlayAutomatically = true;
			onGui.wrapMode = WrapMode.Once;
		});
		int over = 0, overGui = 0;
		logo.Animation2DOver.AddListener(() => over++);
		onGui.Animation2DOver.AddListener(() => overGui++);
		// After eight frames both animations are on their third frame: the sprite is Logo_03, and
		// the GUI variant's zero-based timeID is 2.
		UnityHost.Frame(8);
		Assert.Equal("Logo_03", logo.tex.sprite.name);
		Assert.Equal(2, onGui.timeID);
		UnityHost.Seconds(1);
		Assert.Equal(1, over);
		Assert.Equal(1, overGui);
		// After the end, each finish event has fired once, the Image is back on the first sprite,
		// and the GUI variant has stopped with timeID 3.
		Assert.Equal("Logo_01", logo.tex.sprite.name);
		Assert.False(onGui.play);
		Assert.Equal(3, onGui.timeID);
		NoScriptErrors();
	}

	// Cancel closes a dialog without its call; EasyTimer and GameTimer call back once and go.
	[Fact]
	public void CancelAndTimersCallBack()
	{
		GameScenes.Register();
		UnityHost.Build(() => Make<Canvas>("Canvas"));
		int called = 0;
		var dialog = Underworld.DebugIfSure("确定购买吗?", () => called++);
		UnityHost.Frame();
		UnityHost.Click(dialog.Cancel);
		// The wait gives the dialog time to close. Assert.False(dialog) relies on Unity treating a
		// destroyed object as false.
		UnityHost.Seconds(1.1f);
		Assert.False(dialog);
		Assert.Equal(0, called);

		Underworld.SetEasyTimer("Next", 0.5f, () => called++);
		// A zero-second timer fires on the next frame, adding 10, while the 0.5-second one has not
		// fired yet. After half a second the total is 11, and both timer components have removed
		// themselves.
		Underworld.SetSecondTimer("体力恢复", 0, () => called += 10);
		UnityHost.Frame();
		Assert.Equal(10, called);
		UnityHost.Seconds(0.5f);
		Assert.Equal(11, called);
		Assert.Null(Object.FindObjectOfType(typeof(EasyTimer)));
		Assert.Null(Object.FindObjectOfType(typeof(GameTimer)));
		NoScriptErrors();
	}
}
