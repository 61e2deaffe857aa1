// The start: Unity's part for the game's first scene. Loads "Register", types the account, the password and the
// player's name as a player would (or starts from the saved profile), runs frames and prints where it ends.
using System;
using System.IO;
using UnityEngine;

if (args.Length < 3)
{
	Console.WriteLine("usage: dotnet run --project play -- <account> <password> <player name>");
	return 1;
}
UnityHost.Reset();
UnityHost.EchoLog = true;
UnityHost.SetPersistentDataPath(Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "save")).FullName);
GameScenes.Register();
UnityHost.LoadScene("Register");
UnityHost.Frame();
var game = (RegisterGame)UnityEngine.Object.FindObjectOfType(typeof(RegisterGame));
var save = (SaveAndLoad)UnityEngine.Object.FindObjectOfType(typeof(SaveAndLoad));
if (save.HasData)
{
	Console.WriteLine("saved profile: " + game.SavedPlayerName.text + ", " + game.SavedPlayerLv.text);
	UnityHost.Click(game.StartGameButtons[1].button);
}
else
{
	GameScenes.SignUp(game, args[0], args[1]);
	GameScenes.CreatePlayer(game, 0, args[2]);
}
UnityHost.Seconds(3);
var gd = save.gameData;
Console.WriteLine("scene: " + UnityHost.LoadedScene);
Console.WriteLine("profile: account " + gd.Account + ", player " + gd.PlayerName + ", icon " + gd.PlayerID + ", level " + gd.Lv + ", saved in " + Application.persistentDataPath);
foreach (var e in UnityHost.Errors) Console.WriteLine("script error: " + e.Message);
return 0;
