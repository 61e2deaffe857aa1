// The start: Unity's part for the game's first scene. Loads "Register", types the account, the password and the
// player's name as a player would (or starts from the saved profile), runs frames, prints the texts it pops up and
// where it ends, and quits as a player closing the game does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

if (args.Length < 3)
{
	Console.WriteLine("usage: dotnet run --project play -- <account> <password> <player name>");
	return 1;
}
var shown = new HashSet<UI_Debug>();
UnityHost.Reset();
UnityHost.EchoLog = true;
UnityHost.SetPersistentDataPath(Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "save")).FullName);
GameScenes.Register();
UnityHost.LoadScene("Register");
UnityHost.Frame();
ShowPopUps();
var game = (RegisterGame)UnityEngine.Object.FindObjectOfType(typeof(RegisterGame));
var save = (SaveAndLoad)UnityEngine.Object.FindObjectOfType(typeof(SaveAndLoad));
if (!save.HasData && !GameScenes.SignUp(game, args[0], args[1]))
	Console.WriteLine("refused: " + game.Register_Account_Debug.text + " / " + game.Register_Password_Debug.text + " / " + game.Register_Password2_Debug.text);
else if (game.SetPlayerData.Select)
{
	ShowPopUps();
	GameScenes.CreatePlayer(game, 0, args[2]);
}
else
{
	Console.WriteLine("saved profile: " + game.SavedPlayerName.text + ", " + game.SavedPlayerLv.text);
	UnityHost.Click(game.StartGameButtons[1].button);
}
for (float end = Time.time + 3; Time.time < end; ShowPopUps()) UnityHost.Frame();
UnityHost.Quit();
var gd = save.gameData;
Console.WriteLine("scene: " + UnityHost.LoadedScene);
Console.WriteLine("profile: account " + gd.Account + ", player " + gd.PlayerName + ", icon " + gd.PlayerID + ", level " + gd.Lv + ", saved in " + Application.persistentDataPath);
foreach (var e in UnityHost.Errors) Console.WriteLine("script error: " + e.Message);
return 0;

// The texts the game pops up (Underworld.DebugText), each once.
void ShowPopUps()
{
	foreach (UI_Debug popUp in UnityEngine.Object.FindObjectsOfType(typeof(UI_Debug)))
		if (shown.Add(popUp)) Console.WriteLine("shown: " + popUp.text.text);
}
