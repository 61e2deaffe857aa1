using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Log-in, loading screen, dialogs: the game's first scene "Register" as play/ starts it.
public class StartTests : HostTest
{
	RegisterGame game;

	void OpenFirstScene()
	{
		// The scenes are registered before one is loaded by name.
		GameScenes.Register();
		UnityHost.LoadScene("Register");
		UnityHost.Frame();
		game = Object.FindObjectOfType(typeof(RegisterGame)) as RegisterGame;
	}

	static string SaveFile { get { return Path.Combine(Application.persistentDataPath, "gameData.xml"); } }

	static string[] Shown<T>() where T : Component
	{
		// Every T found must carry a Text on the same object, or GetComponent returns null and
		// this throws.
		return Object.FindObjectsOfType(typeof(T)).Select(d => ((Component)d).GetComponent<Text>().text).ToArray();
	}

	// Sign up, pick an icon and a name, start: gd is saved and "MainMenu" loads through LoadScene.
	[Fact]
	public void NewPlayerIsSavedAndReachesTheMainMenu()
	{
		OpenFirstScene();
		GameScenes.SignUp(game, "player01", "secret99");
		Assert.True(game.SetPlayerData.Select);
		Assert.Contains("注册成功", Shown<UI_Debug>());
		GameScenes.CreatePlayer(game, 2, "阿龙");
		// Three seconds let the load through "Loading" reach "MainMenu".
		UnityHost.Seconds(3);

		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		var saved = File.ReadAllText(SaveFile);
		Assert.Contains("<Account>player01</Account>", saved);
		Assert.Contains("<PlayerID>2</PlayerID>", saved);
		Assert.Contains("<PlayerName>阿龙</PlayerName>", saved);
		Assert.Equal("阿龙", (Object.FindObjectOfType(typeof(UI_Card)) as UI_Card).cardData.UI_Text[1].text);
		NoScriptErrors();
	}

	// The account just signed up logs in in the same session (the first panel opened again, as a back button does).
	[Fact]
	public void AccountSignedUpLogsInAtOnce()
	{
		OpenFirstScene();
		GameScenes.SignUp(game, "player01", "secret99");
		game.ReadyLand.Open();
		Assert.True(UnityHost.Click(game.Button_Land.button));
		UnityHost.Frame();
		UnityHost.Type(game.Land_Account, "player01");
		UnityHost.Type(game.Land_Password, "secret99");
		Assert.True(UnityHost.Click(game.Button_LandActive.button));
		// The wait is just over two seconds so the log-in has answered.
		UnityHost.Seconds(2.1f);
		Assert.Contains("登陆成功", Shown<UI_Debug>());
		Assert.True(game.SurePlayerData.Select);
		NoScriptErrors();
	}

	// A short account, unequal passwords and a banned or too short name keep the buttons off; nothing is saved.
	[Fact]
	public void BadAccountPasswordOrNameIsRefused()
	{
		OpenFirstScene();
		UnityHost.Click(game.Button_Register.button);
		UnityHost.Frame();
		UnityHost.Type(game.Register_Account, "abc");
		UnityHost.Type(game.Register_Password, "secret99");
		UnityHost.Type(game.Register_Password2, "secret98");
		Assert.Equal("账号长度不够,账号长度要大于6位", game.Register_Account_Debug.text);
		Assert.Equal("两次密码输入不一致，请重新输入密码", game.Register_Password2_Debug.text);
		// Click returns false because the button is off.
		Assert.False(UnityHost.Click(game.Register_Button.button));
		UnityHost.Seconds(2.1f);
		Assert.False(File.Exists(SaveFile));

		// Reset gives the second half a fresh host, and there is still no save file.
		UnityHost.Reset();
		OpenFirstScene();
		UnityHost.Click(game.quickGame.button);
		UnityHost.Frame();
		UnityHost.Type(game.playerName, "GM大人");
		Assert.Contains("输入的内容包含敏感词,请重新输入！", Shown<UI_Debug>());
		Assert.False(UnityHost.Click(game.StartGameButtons[0].button));
		// A one-character name is too short, so start stays off.
		UnityHost.Type(game.playerName, "龙");
		Assert.False(UnityHost.Click(game.StartGameButtons[0].button));
		Assert.False(File.Exists(SaveFile));
		NoScriptErrors();
	}

	// A saved profile skips to "sure" at the next start and starts from it.
	[Fact]
	public void SavedProfileIsShownAndStartsTheGame()
	{
		OpenFirstScene();
		GameScenes.SignUp(game, "player01", "secret99");
		GameScenes.CreatePlayer(game, 1, "阿龙");
		var saves = Application.persistentDataPath;
		UnityHost.Reset();
		// The save folder is kept across the reset so the restart reads the same save.
		UnityHost.SetPersistentDataPath(saves);
		OpenFirstScene();

		Assert.True(game.SurePlayerData.Select);
		Assert.Equal("阿龙", game.SavedPlayerName.text);
		Assert.Equal("1级", game.SavedPlayerLv.text);
		Assert.True(UnityHost.Click(game.StartGameButtons[1].button));
		UnityHost.Seconds(3);
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		NoScriptErrors();
	}

	// A player who quits before naming the fighter gets the naming panel at the next start; what is typed there is saved.
	[Fact]
	public void NameTypedAfterARestartIsSaved()
	{
		OpenFirstScene();
		GameScenes.SignUp(game, "wangwu01", "secret99");
		var saves = Application.persistentDataPath;
		// Quitting before the reset stands for closing the game unnamed.
		UnityHost.Quit();
		UnityHost.Reset();
		UnityHost.SetPersistentDataPath(saves);
		OpenFirstScene();
		Assert.True(game.SetPlayerData.Select);
		GameScenes.CreatePlayer(game, 3, "王五");
		UnityHost.Seconds(3);
		Assert.Equal("王五", (Object.FindObjectOfType(typeof(UI_Card)) as UI_Card).cardData.UI_Text[1].text);

		UnityHost.Reset();
		UnityHost.SetPersistentDataPath(saves);
		OpenFirstScene();
		Assert.True(game.SurePlayerData.Select);
		Assert.Equal("王五", game.SavedPlayerName.text);
		// The saved icon is the one picked, index 3.
		Assert.Equal(game.playerIcons[3].UI_Image[0].sprite, game.SavedPlayerIcon.sprite);
		NoScriptErrors();
	}

	// An unknown account: DebugIfSure asks to retry, DebugText tells why and the form comes back (Back);
	// Enter runs ReLand (Next(1)) and the dialog closes.
	[Fact]
	public void UnknownAccountAsksToRetry()
	{
		OpenFirstScene();
		UnityHost.Click(game.Button_Land.button);
		UnityHost.Frame();
		UnityHost.Type(game.Land_Account, "nobody01");
		UnityHost.Type(game.Land_Password, "secret99");
		UnityHost.Click(game.Button_LandActive.button);
		UnityHost.Seconds(2.1f);

		var dialog = Object.FindObjectOfType(typeof(UI_IfSure)) as UI_IfSure;
		Assert.Equal("登陆失败，是否重试", dialog.Info.text);
		Assert.Contains("可能是账号不存在", Shown<UI_Debug>());
		Assert.True(game.Land_Account.gameObject.activeInHierarchy);
		UnityHost.Seconds(1);
		// After one second the dialog has grown to full size.
		Assert.Equal(Vector3.one, dialog.transform.localScale);

		UnityHost.Click(dialog.Enter);
		UnityHost.Seconds(2);
		// A destroyed Unity object converts to false.
		Assert.False(dialog);
		Assert.Empty(Shown<UI_Debug>());
		Assert.True(game.ReadyLand.LocalChild[1].Select);
		Assert.False(game.ReadyLand.UIObj.activeSelf);
		NoScriptErrors();
	}

	// The loading scene shows a map and a tip, counts the progress and lands in LevelName; SceneDataLoad replays it.
	[Fact]
	public void LoadingScreenShowsATipAndProgressThenLands()
	{
		OpenFirstScene();
		GameScenes.SignUp(game, "player01", "secret99");
		GameScenes.CreatePlayer(game, 0, "阿龙");
		Assert.Equal("Loading", UnityHost.LoadedScene);
		UnityHost.Frame();
		var loading = Object.FindObjectOfType(typeof(Loading)) as Loading;
		var tips = (Resources.Load("LoadingPS", typeof(TextAsset)) as TextAsset).text;
		Assert.Contains("@" + loading.PS.text + "#", tips);
		Assert.Contains(loading.Map.sprite, Resources.LoadAll("UI_Maps", typeof(Sprite)));
		var shown = new System.Collections.Generic.List<string>();
		// The bound on Time.time stops the loop if the scene never leaves "Loading".
		while (UnityHost.LoadedScene == "Loading" && Time.time < 5)
		{
			shown.Add(loading.loadLabel.text);
			UnityHost.Frame();
		}
		// Distinct keeps first-seen order, so progress must read exactly 0, 25, 50 before the
		// scene changes.
		Assert.Equal(new[] { "0%", "25%", "50%" }, shown.Distinct());
		Assert.Equal("MainMenu", UnityHost.LoadedScene);

		var loadScene = Object.FindObjectOfType(typeof(LoadScene)) as LoadScene;
		loadScene.SceneDataLoad();
		Assert.Equal("Loading", UnityHost.LoadedScene);
		UnityHost.Seconds(2);
		Assert.Equal("MainMenu", UnityHost.LoadedScene);
		// Replaying the load must not leave a second SaveAndLoad behind.
		Assert.Single(Object.FindObjectsOfType(typeof(SaveAndLoad)));
		NoScriptErrors();
	}
}
