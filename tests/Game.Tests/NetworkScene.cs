using UnityEngine;
using UnityEngine.UI;
using static GameScenes;
using static SceneParts;

// The main menu's battle-mode panel with its network room, as the designer built it: UI_BattleMode, UI_Server and the
// NetworkView on one object, the room's buttons wired to UI_Server's methods, the room list's UI_ClientRoom prefab,
// the room's fighter and weapon buttons for a guest and for the host, and the objects the first scene keeps (save data
// with the player's profile, fighters, props, LoadScene and, when asked, GameMainControl).
public class NetworkScene
{
	public UI_Server Server;
	public UI_BattleMode BattleMode;
	public GameMainControl Main;
	public LoadScene Loader;
	public Text Status;
	public Button Create, Close, Refresh, Quit, StartGame;
	public Button[] Join = new Button[4], Pick = new Button[4], HostPick = new Button[4];
	public Button[] Weapon, HostWeapon;	// by prop id, for the props of class Weapon

	public static NetworkScene Build(bool withMain = false)
	{
		GameScenes.RegisterPrefabs();
		var roomPrefab = UnityHost.RegisterPrefab("UI_ClientRoom", go =>
		{
			go.AddComponent<RectTransform>();
			go.AddComponent<Button>();
			var room = go.AddComponent<UI_ClientRoom>();
			room.RoomID = Go<Text>("RoomID", go.transform);
			room.PlayerName = Go<Text>("PlayerName", go.transform);
			room.RoomName = Go<Text>("RoomName", go.transform);
			room.RoomInfo = Go<Text>("RoomInfo", go.transform);
			room.RoomState = Go<Text>("RoomState", go.transform);
		});
		UnityHost.RegisterScene("Loading", () => { });
		var s = new NetworkScene();
		UnityHost.Build(() =>
		{
			var keep = new GameObject("Main");
			keep.AddComponent<SaveAndLoad>().gameData.PlayerName = "城南阿强";	// the profile the player logged in with
			keep.AddComponent<MainCharacterControl>();
			keep.AddComponent<MainPropControl>();
			s.Loader = keep.AddComponent<LoadScene>();
			if (withMain) s.Main = keep.AddComponent<GameMainControl>();

			s.BattleMode = BattleModePanel(Go<Canvas>("Canvas", null).transform);
			s.BattleMode.PlayerVsEnemy = Vector2.one;
			var panel = s.BattleMode.transform;
			s.Server = panel.gameObject.AddComponent<UI_Server>();
			panel.gameObject.AddComponent<NetworkView>();

			var server = s.Server;
			s.Status = Go<Text>("Status", panel);
			server.DebugText = s.Status.gameObject.AddComponent<UI_TextLerp>();
			server.RoomNameInput = Go<InputField>("RoomName", panel);
			server.ClientRoomParent = Go<RectTransform>("Rooms", panel);
			server.ClientRoom = roomPrefab.GetComponent<RectTransform>();
			s.Create = Clickable(Go("Create", panel), server.CreateServer);
			s.Close = Clickable(Go("Close", panel), server.CloseServer);
			s.Refresh = Clickable(Go("Refresh", panel), server.UI_ClientRefresh);
			s.Quit = Clickable(Go("Quit", panel), server.QuitServer);
			s.StartGame = Clickable(Go("StartGame", panel), server.StartGame);
			for (int i = 0; i < 4; i++)
			{
				int n = i;
				s.Join[i] = Clickable(Go("Join" + (i + 1), panel), () => server.UI_JoinServer(n + 1));
				s.Pick[i] = Clickable(Go("Pick" + i, panel), () => server.OnClientChoiceCharacter(n));
				s.HostPick[i] = Clickable(Go("HostPick" + i, panel), () => server.OnServerChoiceCharacter(n));
			}
			var props = Resources.LoadAll("UI_MallProps", typeof(TextAsset));	// a prop's id is its place here
			s.Weapon = new Button[props.Length];
			s.HostWeapon = new Button[props.Length];
			for (int i = 0; i < props.Length; i++)
			{
				int id = i;
				if (!((TextAsset)props[i]).text.Contains(">Weapon#")) continue;
				s.Weapon[i] = Clickable(Go("Weapon_" + props[i].name, panel), () => server.OnClientChoiceWeapon(id));
				s.HostWeapon[i] = Clickable(Go("HostWeapon_" + props[i].name, panel), () => server.OnServerChoiceWeapon(id));
			}
		});
		UnityHost.Frame();
		return s;
	}

	// The battle map (FightScene's Mission1) with the carried-item slots' icons (the menu's MainPropControl fills them) and the
	// network control object: NetworkControl, named by its Reset, and its NetworkView.
	public static void RegisterFight()
	{
		FightScene.Register(() =>
		{
			var props = Object.FindObjectOfType<Game_Prop>();
			foreach (var slot in props.CarryPropsOfGame) slot.icon = Go<Image>("Prop", props.transform);
			var net = new GameObject().AddComponent<NetworkControl>();
			net.gameObject.AddComponent<NetworkView>();
			UnityHost.CallEditorMethod(net, "Reset");
		});
	}

	// A guest's way in: a remote room (one player waiting, 1Vs1) listed by Refresh, clicked, and joined in the given slot.
	public void JoinRemoteRoom(int slot)
	{
		UnityHost.RemoteRoom("Underworld", "7", "@7#@北街老王#@码头之夜#@1#@1#@1#@等待#@1#@0#@0#@0#", "10.0.0.7");
		UnityHost.Click(Refresh);
		UnityHost.Frame(2);
		UnityHost.Click(Server.clientRoomsData[0].GetComponent<Button>());
		UnityHost.Click(Join[slot]);
		UnityHost.Frame();
	}

	// The rooms the master server lists for the game now.
	public static HostData[] Rooms()
	{
		MasterServer.RequestHostList("Underworld");
		return MasterServer.PollHostList();
	}
}
