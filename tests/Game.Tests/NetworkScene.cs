using UnityEngine;
using UnityEngine.UI;

// The main menu's battle-mode panel with its network room, as the designer built it: UI_BattleMode, UI_Server and the
// NetworkView on one object, the room's buttons wired to UI_Server's methods, the room list's UI_ClientRoom prefab,
// and the objects the first scene keeps (save data, fighters, props, LoadScene and, when asked, GameMainControl).
public class NetworkScene
{
	public UI_Server Server;
	public UI_BattleMode BattleMode;
	public GameMainControl Main;
	public LoadScene Loader;
	public Text Status;
	public Button Create, Close, Refresh, Quit, StartGame;
	public Button[] Join = new Button[4], Pick = new Button[4];


	static T Add<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	static Button Wire(string name, Transform parent, UnityEngine.Events.UnityAction call)
	{
		var b = Add<Button>(name, parent);
		b.onClick.AddListener(call);
		return b;
	}

	// A template holding UI_Data with its images, texts and objects; the named image gets a UI_Button.
	static UI_Data DataTemplate(string name, Transform parent, int images)
	{
		var data = Add<RectTransform>(name, parent).gameObject.AddComponent<UI_Data>();
		data.UI_Image = new Image[images];
		for (int i = 0; i < images; i++) data.UI_Image[i] = Add<Image>("Image" + i, data.transform);
		data.UI_Text = new[] { Add<Text>("Text", data.transform) };
		data.GameObjects = new[] { Add<RectTransform>("Leave", data.transform).gameObject, Add<RectTransform>("List", data.transform).gameObject };
		return data;
	}

	public static NetworkScene Build(bool withMain = false)
	{
		GameScenes.RegisterPrefabs();
		var roomPrefab = UnityHost.RegisterPrefab("UI_ClientRoom", go =>
		{
			go.AddComponent<RectTransform>();
			go.AddComponent<Button>();
			var room = go.AddComponent<UI_ClientRoom>();
			room.RoomID = Add<Text>("RoomID", go.transform);
			room.PlayerName = Add<Text>("PlayerName", go.transform);
			room.RoomName = Add<Text>("RoomName", go.transform);
			room.RoomInfo = Add<Text>("RoomInfo", go.transform);
			room.RoomState = Add<Text>("RoomState", go.transform);
		});
		UnityHost.RegisterScene("Loading", () => { });
		var s = new NetworkScene();
		UnityHost.Build(() =>
		{
			var keep = new GameObject("Main");
			keep.AddComponent<SaveAndLoad>();
			keep.AddComponent<MainCharacterControl>();
			keep.AddComponent<MainPropControl>();
			s.Loader = keep.AddComponent<LoadScene>();
			if (withMain) s.Main = keep.AddComponent<GameMainControl>();

			var panel = Add<RectTransform>("BattleMode", null).transform;
			s.BattleMode = panel.gameObject.AddComponent<UI_BattleMode>();
			s.Server = panel.gameObject.AddComponent<UI_Server>();
			panel.gameObject.AddComponent<NetworkView>();
			var b = s.BattleMode;
			b.PlayerVsEnemy = Vector2.one;
			b.DifficultyName = Add<Text>("Difficulty", panel);
			b.DifficultyName.text = "普通";
			b.MapParent = Add<RectTransform>("Maps", panel);
			b.MapParent.sizeDelta = new Vector2(300, 400);
			b.MapScrollRect = b.MapParent.gameObject.AddComponent<ScrollRect>();
			b.Map = Add<GridLayoutGroup>("Content", b.MapParent).GetComponent<RectTransform>();
			var mission = DataTemplate("Mission", b.Map, 1);
			mission.GameObjects[0].AddComponent<Button>().gameObject.AddComponent<UI_Button>();
			b.mission = mission.GetComponent<RectTransform>();
			var slot = DataTemplate("Slot", panel, 2);
			foreach (var go in new[] { slot.gameObject, slot.UI_Image[1].gameObject })
				go.AddComponent<Button>().gameObject.AddComponent<UI_Button>();
			b.characterUIDataTemp = slot.gameObject;
			for (int i = 0; i < b.Characters.Length; i++) b.Characters[i].Parent = Add<RectTransform>("Slot" + i, panel);
			b.characterIcon_Temp = Add<RectTransform>("Icon", panel).gameObject;
			var icon = Add<Button>("Button", b.characterIcon_Temp.transform);
			icon.gameObject.AddComponent<Image>();
			icon.gameObject.AddComponent<UI_Button>();
			b.StartButton = Add<RectTransform>("Start", panel).gameObject;

			var server = s.Server;
			server.PlayerName = "城南阿强";
			s.Status = Add<Text>("Status", panel);
			server.DebugText = s.Status.gameObject.AddComponent<UI_TextLerp>();
			server.RoomNameInput = Add<InputField>("RoomName", panel);
			server.ClientRoomParent = Add<RectTransform>("Rooms", panel);
			server.ClientRoom = roomPrefab.GetComponent<RectTransform>();
			s.Create = Wire("Create", panel, server.CreateServer);
			s.Close = Wire("Close", panel, server.CloseServer);
			s.Refresh = Wire("Refresh", panel, server.UI_ClientRefresh);
			s.Quit = Wire("Quit", panel, server.QuitServer);
			s.StartGame = Wire("StartGame", panel, server.StartGame);
			for (int i = 0; i < 4; i++)
			{
				int n = i;
				s.Join[i] = Wire("Join" + (i + 1), panel, () => server.UI_JoinServer(n + 1));
				s.Pick[i] = Wire("Pick" + i, panel, () => server.OnClientChoiceCharacter(n));
			}
		});
		UnityHost.Frame();
		return s;
	}

	// The rooms the master server lists for the game now.
	public static HostData[] Rooms()
	{
		MasterServer.RequestHostList("Underworld");
		return MasterServer.PollHostList();
	}
}
