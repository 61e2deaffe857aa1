// Engine data that is not part of the scripts: what the scenes "Register" (the first), "Loading" and "MainMenu"
// and the prefabs they load hold, wired as the designer did in the inspector; play/ and the tests register them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScenes
{
	/// <summary>
	/// The order fixes each prefab's number: the fighter at index i is registered as
	/// "UI_Characters/" + (i + 1) + "_" + its name, so index 0 gives "UI_Characters/1_李龙".
	/// </summary>
	public static readonly string[] Fighters = { "李龙", "赵虎", "王凤", "陈雪" };

	/// <summary>
	/// Hands each scene builder to the host under its scene name, then registers the prefabs; a
	/// scene can only be loaded by the exact name given here, as play/Program.cs does with
	/// "Register".
	/// </summary>
	public static void Register()
	{
		UnityHost.RegisterScene("Register", RegisterScene);
		UnityHost.RegisterScene("Loading", LoadingScene);
		UnityHost.RegisterScene("MainMenu", MainMenuScene);
		RegisterPrefabs();
	}

	// The prefabs the menus load: the roster's display fighters and the two dialogs.
	public static void RegisterPrefabs()
	{
		for (int i = 0; i < Fighters.Length; i++)
		{
			// The lambda captures this per-iteration `name`, not the shared `i`, so each prefab
			// gets its own fighter; for i = 2 the path is "UI_Characters/3_王凤" and the
			// CharacterSummary's Name is "王凤".
			string name = Fighters[i];
			UnityHost.RegisterPrefab("UI_Characters/" + (i + 1) + "_" + name, go => go.AddComponent<CharacterSummary>().Name = name);
		}
		UnityHost.RegisterPrefab("DebugText", go =>
		{
			go.AddComponent<RectTransform>();
			go.AddComponent<UI_Debug>().text = go.AddComponent<Text>();
		});
		UnityHost.RegisterPrefab("DebugIfSure", go =>
		{
			go.AddComponent<RectTransform>();
			go.AddComponent<UI_MotorCurve>();
			// Info, Enter and Cancel are separate children under the dialog's root, which carries
			// UI_MotorCurve and UI_IfSure.
			var sure = go.AddComponent<UI_IfSure>();
			sure.Info = Add<Text>("Info", go.transform);
			sure.Enter = Add<Button>("Enter", go.transform);
			sure.Cancel = Add<Button>("Cancel", go.transform);
		});
	}

	// The player signs up: 注册, types the account and the password twice, confirms, waits for the connection.
	// False: the form refused them (确定 stays off).
	public static bool SignUp(RegisterGame game, string account, string password)
	{
		UnityHost.Click(game.Button_Register.button);
		UnityHost.Frame();
		UnityHost.Type(game.Register_Account, account);
		UnityHost.Type(game.Register_Password, password);
		UnityHost.Type(game.Register_Password2, password);
		// Whatever the click reports is what SignUp returns; the two-second wait below runs either
		// way.
		bool sent = UnityHost.Click(game.Register_Button.button);
		UnityHost.Seconds(2.1f);
		return sent;
	}

	// The player picks a fighter's icon, types a name and starts the game.
	public static void CreatePlayer(RegisterGame game, int icon, string name)
	{
		// `icon` indexes playerButtons directly, so it must be within that array's range;
		// play/Program.cs passes 0.
		UnityHost.Click(game.playerButtons[icon].button);
		UnityHost.Frame();
		UnityHost.Type(game.playerName, name);
		// StartGameButtons[0] is the "开始游戏" button of the "设置玩家" panel, as RegisterScene builds
		// it; index 1 is the one on "确认玩家".
		UnityHost.Click(game.StartGameButtons[0].button);
		UnityHost.Frame();
	}

	/// <summary>
	/// Builds the first scene: each manager script on its own root object, then a Canvas holding
	/// RegisterGame, six panels and a separate "UI" tree of UIGameObject nodes pointing at those
	/// panels, and finally wires the buttons and fields into RegisterGame.
	/// </summary>
	static void RegisterScene()
	{
		new GameObject("UnderworldData").AddComponent<UnderworldData>();
		new GameObject("LoadScene").AddComponent<LoadScene>();
		new GameObject("GameMainControl").AddComponent<GameMainControl>();
		new GameObject("MainCharacterControl").AddComponent<MainCharacterControl>();
		new GameObject("MainPropControl").AddComponent<MainPropControl>();
		new GameObject("DataStatistics").AddComponent<DataStatistics>();
		new GameObject("SweepControl").AddComponent<SweepControl>();
		new GameObject("GameLeadSystem").AddComponent<GameLeadSystem>();
		new GameObject("TemporaryTask").AddComponent<TemporaryTask>();
		new GameObject("ResultUnity").AddComponent<ResultUnity>();
		// A null parent makes the Canvas a root object.
		var canvas = Add<Canvas>("Canvas", null).transform;
		var game = Add<RegisterGame>("RegisterGame", canvas);
		game.Filtword = Resources.Load("Filtword", typeof(TextAsset)) as TextAsset;
		GameObject ready = Ui("开始", canvas), reg = Ui("注册", canvas), land = Ui("登陆", canvas), wait = Ui("联网中", canvas),
			player = Ui("设置玩家", canvas), sure = Ui("确认玩家", canvas);
		// the panels' UIGameObject tree: 开始 > (注册 > 联网中 > 设置玩家, 登陆 > 联网中 > 确认玩家)
		var tree = Ui("UI", canvas);
		// ReadyLand and QuickGameData are one and the same node.
		game.ReadyLand = game.QuickGameData = Node(tree.transform, ready);
		var regForm = Node(game.ReadyLand.transform, reg);
		// The one "联网中" panel is pointed at by two nodes, RegisterUI here and LandUI in the "登陆"
		// branch, so both branches show the same waiting panel.
		game.RegisterUI = Node(regForm.transform, wait);
		game.SetPlayerData = Node(game.RegisterUI.transform, player);
		var landForm = Node(game.ReadyLand.transform, land);
		game.LandUI = Node(landForm.transform, wait);
		game.SurePlayerData = Node(game.LandUI.transform, sure);

		// Ids 0 and 1 follow the order the branches were added under ReadyLand: the "注册" node was
		// added first and the "登陆" node second.
		game.Button_Register = Wire<UI_Button>(Add<Button>("注册", ready.transform), game.ReadyLand, 0);
		game.Button_Land = Wire<UI_Button>(Add<Button>("登陆", ready.transform), game.ReadyLand, 1);
		// With no next node, Wire only adds UI_Button, so this button gets no UIButtonNext.
		game.quickGame = Wire<UI_Button>(Add<Button>("快速游戏", ready.transform), null, 0);
		game.Register_Account = Add<InputField>("账号", reg.transform);
		game.Register_Account_Debug = Add<Text>("账号提示", reg.transform);
		game.Register_Password = Add<InputField>("密码", reg.transform);
		game.Register_Password_Debug = Add<Text>("密码提示", reg.transform);
		game.Register_Password2 = Add<InputField>("确认密码", reg.transform);
		game.Register_Password2_Debug = Add<Text>("确认密码提示", reg.transform);
		// Id -1 makes Wire choose UINextStates.one, so "确定" goes on to the single child of the
		// "注册" node, RegisterUI.
		game.Register_Button = Wire<UI_ButtonActive>(Add<Button>("确定", reg.transform), regForm, -1);
		game.Land_Account = Add<InputField>("账号", land.transform);
		game.Land_Password = Add<InputField>("密码", land.transform);
		game.Button_LandActive = Wire<UI_ButtonActive>(Add<Button>("确定", land.transform), landForm, -1);
		// LoadingObj is the same "联网中" panel that both RegisterUI and LandUI point at.
		game.LoadingObj = wait;
		game.loading = Ui("转圈", wait.transform).transform as RectTransform;
		game.loadinfo = Add<Text>("连接中", wait.transform);
		game.playerIcon = Add<Image>("头像", player.transform);
		var icon = Add<Button>("Icon", player.transform);
		// The Icon's UI_Data has a single image, its own Image component.
		icon.gameObject.AddComponent<UI_Data>().UI_Image = new[] { icon.gameObject.AddComponent<Image>() };
		game.playerIcon_Temp = Wire<UI_Button>(icon, null, 0).gameObject;
		game.playerName = Add<InputField>("名字", player.transform);
		var start = Add<Button>("开始游戏", player.transform);
		// Wire runs twice on the `start` button, here adding UI_ButtonActive and again at
		// StartGameButtons[0] adding UI_Button, so one object carries both scripts, each reset on
		// its own.
		game.StartGameActive = Wire<UI_ButtonActive>(start, null, 0);
		game.SavedPlayerIcon = Add<Image>("头像", sure.transform);
		game.SavedPlayerName = Add<Text>("名字", sure.transform);
		game.SavedPlayerLv = Add<Text>("等级", sure.transform);
		game.StartGameButtons = new[] { Wire<UI_Button>(start, null, 0), Wire<UI_Button>(Add<Button>("开始游戏", sure.transform), null, 0) };
		// Refresh runs while every panel is still active; only after it does the next line hide
		// the panels.
		UnityHost.CallEditorMethod(game.ReadyLand, "Refresh");
		// Only "开始" is left out of this list, so it is the one panel that stays visible; the
		// tree's node objects stay active too.
		foreach (var panel in new[] { reg, land, wait, player, sure }) panel.SetActive(false);
	}

	static void LoadingScene()
	{
		var loading = Add<Loading>("Loading", Add<Canvas>("Canvas", null).transform);
		loading.gameObject.AddComponent<UI_MotorCurve>();
		loading.Map = Add<Image>("地图", loading.transform);
		loading.PS = Add<Text>("提示", loading.transform);
		// The progress bar is a plain RectTransform child sized 600 by 20.
		loading.loadTimes = Ui("进度条", loading.transform).transform as RectTransform;
		loading.loadTimes.sizeDelta = new Vector2(600, 20);
		loading.loadLabel = Add<Text>("进度", loading.transform);
	}

	static void MainMenuScene()
	{
		// Both audio objects are roots outside the Canvas.
		Add<AudioSource>("背景音乐", null).gameObject.AddComponent<MusicSetting>();
		Add<AudioSource>("按钮音效", null).gameObject.AddComponent<AudioSetting>();
		var canvas = Add<Canvas>("Canvas", null).transform;
		var card = Add<UI_Card>("UI_Card", canvas);
		// The card sample has 5 texts and 1 image, and the player info has 9 texts and 2 images;
		// the player info's empty GameObjects array from Fill is then replaced by the one "体力补满"
		// button.
		card.cardDataSample = Data("名片", card.transform, 5, 1);
		card.cardData = Data("玩家信息", card.transform, 9, 2);
		card.cardData.GameObjects = new[] { Wire<UI_Button>(Add<Button>("体力补满", card.cardData.transform), null, 0).gameObject };
		var equipment = Add<UI_EquipmentSet>("装备", canvas);
		var skill = Add<UI_SkillSet>("技能", canvas);
		equipment.enabled = skill.enabled = false;	// closed panels: only their money texts follow the card
		equipment.MoneyData = Data("装备货币", equipment.transform, 2, 0);
		skill.MoneyData = Data("技能货币", skill.transform, 2, 0);
		BattleModePanel(canvas);

		// "主菜单" is the root node of a separate "UI" tree, and "设置" becomes its child.
		GameObject menu = Ui("主菜单", canvas), panel = Ui("设置", canvas);
		var root = Node(Ui("UI", canvas).transform, menu);
		Node(root.transform, panel);
		// No next node is given, so this button gets Button_DataStatistics plus the UIButtonOpen
		// added here, and no UIButtonNext.
		var open = Wire<Button_DataStatistics>(Add<Button>("Button_设置", menu.transform), null, 0).gameObject.AddComponent<UIButtonOpen>();
		// Reset runs first, so the three assignments after it are the values left in place.
		UnityHost.CallEditorMethod(open, "Reset");
		open.uiGameObject = root;
		open.UIOpenState = UIOpenStates.name;
		// Node names each node after its panel, so "设置" is also the name of the node made for that
		// panel under root.
		open.OpenInfo = "设置";

		var set = panel.AddComponent<UI_Setting>();
		set.musicButton = Add<Toggle>("音乐", panel.transform);
		set.audioButton = Add<Toggle>("音效", panel.transform);
		// Both toggles start on, matching the Music and Audio defaults of a new GameData.
		set.musicButton.isOn = set.audioButton.isOn = true;
		// The toggles' bool is ignored; each listener just calls the setter.
		set.musicButton.onValueChanged.AddListener(_ => set.UI_MusicSet());
		set.audioButton.onValueChanged.AddListener(_ => set.UI_AudioSet());
		set.HelpInfo_Text = Add<Text>("操作说明", panel.transform);
		for (int i = 0; i < 5; i++)
		{
			// The copy gives each closure its own value, 0 to 4; capturing the loop's `i` would
			// hand every button 5.
			int id = i;
			Add<Button>("说明" + i, panel.transform).onClick.AddListener(() => set.ControlInfo_Set(id));
		}
		set.PlayerForum_Text = Add<Text>("玩家论坛", panel.transform);
		Add<Button>("进入论坛", panel.transform).onClick.AddListener(set.PlayerForum_Input);
		set.Developers_Text = Add<Text>("开发人员", panel.transform);
		set.GameInfo = Add<Text>("游戏说明", panel.transform);
		GameObject missions = Ui("关卡统计", panel.transform), buttons = Ui("按钮统计", panel.transform);
		set.dataStatisticsLists = new[] { missions, buttons };
		// The mission-statistics template has 2 texts and no image; the button-statistics template
		// has 2 texts and 1 image.
		set.dataStatistics_Obj = Data("关卡", missions.transform, 2, 0).gameObject;
		set.buttonStatistics_Obj = Data("按钮", buttons.transform, 2, 1).gameObject;
		Add<Button>("Tab_关卡统计", panel.transform).onClick.AddListener(() => set.dataStatistics_Set(0));
		var tab = Add<Button>("Tab_按钮统计", panel.transform);
		// Listeners run in the order they were added, so the tab first switches to 1 and then
		// refreshes.
		tab.onClick.AddListener(() => set.dataStatistics_Set(1));
		tab.onClick.AddListener(set.dataStatistics_Refresh);
		UnityHost.CallEditorMethod(root, "Refresh");
		// Refresh has already run above while "设置" was still active.
		panel.SetActive(false);
	}

	// The battle-mode panel: difficulty, the maps, the fighters' slots and list, start; the menu's button that opens it
	// stays locked (and its lock shown) until the player card enables it at level 30.
	public static UI_BattleMode BattleModePanel(Transform canvas)
	{
		var b = Add<UI_BattleMode>("BattleMode", canvas);
		// The open button, its data and the lock objects are children of the canvas, not of the
		// BattleMode object.
		var open = Clickable(Ui("BattleModeButton", canvas));
		open.interactable = false;
		b.ButtonData_BattleMode = Data("BattleModeButtonData", canvas, 0, 0);
		// The locked button goes into ButtonData_BattleMode.UI_Button, with "Lock" and "LockInfo"
		// as its GameObjects.
		b.ButtonData_BattleMode.UI_Button = new[] { open };
		b.ButtonData_BattleMode.GameObjects = new[] { Ui("Lock", canvas), Ui("LockInfo", canvas) };
		b.DifficultyName = Add<Text>("Difficulty", b.transform);
		b.DifficultyName.text = "普通";
		Clickable(Ui("DifficultyButton", b.transform), b.UI_DifficultySet);

		b.MapScrollRect = Add<ScrollRect>("Maps", b.transform);
		// MapParent is the ScrollRect's own transform; the cast holds because Add always gives the
		// object a RectTransform.
		b.MapParent = (RectTransform)b.MapScrollRect.transform;
		b.MapParent.sizeDelta = new Vector2(300, 400);
		b.Map = Add<GridLayoutGroup>("Content", b.MapParent).transform as RectTransform;
		// The map entry has 1 text and 1 image, and its GameObjects become the single "Select"
		// button, which also gets UI_Button.
		var map = Data("Map", b.Map, 1, 1);
		map.GameObjects = new[] { Clickable(Ui("Select", map.transform)).gameObject };
		map.GameObjects[0].AddComponent<UI_Button>();
		b.mission = (RectTransform)map.transform;

		// The slot has no texts and 2 images; the slot itself and its second image are each made
		// clickable with Button and UI_Button.
		var slot = Data("Slot", b.transform, 0, 2);
		slot.GameObjects = new[] { Ui("Leave", slot.transform), Ui("Arrow", slot.transform) };
		slot.gameObject.AddComponent<Button>();
		slot.gameObject.AddComponent<UI_Button>();
		slot.UI_Image[1].gameObject.AddComponent<Button>();
		slot.UI_Image[1].gameObject.AddComponent<UI_Button>();
		b.characterUIDataTemp = slot.gameObject;
		// The loop runs over whatever length UI_BattleMode gives Characters, replacing each
		// element with a new entry whose Parent is "Slot" + i under the BattleMode object.
		for (int i = 0; i < b.Characters.Length; i++)
			b.Characters[i] = new characterDatasOfBeatenMode { Parent = (RectTransform)Ui("Slot" + i, b.transform).transform };

		b.CharacterList = Add<UIGameObject>("CharacterList", b.transform);
		b.CharacterList.UIObj = Ui("List", b.transform);
		b.characterIcon_Temp = Ui("Icon", b.CharacterList.UIObj.transform);
		Icon("Button", b.characterIcon_Temp.transform);
		b.StartButton = Clickable(Ui("Start", b.transform), b.UI_StartGame).gameObject;
		return b;
	}

	// ---- builders, shared with the tests' scenes ----

	// A Button; `onClick` is the call the designer set in its On Click list.
	public static Button Clickable(GameObject go, UnityAction onClick = null)
	{
		var button = go.AddComponent<Button>();
		// Without `onClick`, the button gets no listener.
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	// A list entry: a button showing an icon (UI_Data.UI_Image[0] is its own image).
	public static UI_Data Icon(string name, Transform parent)
	{
		var data = Add<UI_Data>(name, parent);
		data.gameObject.AddComponent<Button>();
		data.UI_Image = new[] { data.gameObject.AddComponent<Image>() };
		data.gameObject.AddComponent<UI_Button>();
		return data;
	}

	// A named object under `parent` (none: a root).
	public static GameObject Go(string name, Transform parent)
	{
		var go = new GameObject(name);
		// Unity's bool test on `parent` is false for null, so the object stays a root.
		if (parent) go.transform.SetParent(parent);
		return go;
	}

	public static T Go<T>(string name, Transform parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

	// The same with a RectTransform, as a UI object has.
	public static GameObject Ui(string name, Transform parent)
	{
		var go = new GameObject(name);
		// The RectTransform is added before parenting, so it is the object's transform when
		// SetParent runs.
		go.AddComponent<RectTransform>();
		if (parent) go.transform.SetParent(parent);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component { return Ui(name, parent).AddComponent<T>(); }

	static UIGameObject Node(Transform parent, GameObject panel)
	{
		// The node is named after the panel and sits under `parent`, while the panel itself stays
		// where it was made; UIObj is the only link between them.
		var node = Add<UIGameObject>(panel.name, parent);
		node.UIObj = panel;
		return node;
	}

	// A script on the button, set up by the editor's Reset; with `next`, a UIButtonNext to its child `id` (-1: Next1).
	static T Wire<T>(Button button, UIGameObject next, int id) where T : MonoBehaviour
	{
		var script = button.gameObject.AddComponent<T>();
		UnityHost.CallEditorMethod(script, "Reset");
		// A null `next` stops here, after Reset, with no UIButtonNext added.
		if (!next) return script;
		var go = button.gameObject.AddComponent<UIButtonNext>();
		UnityHost.CallEditorMethod(go, "Reset");
		go.uiGameObject = next;
		// NextID keeps the raw id, so -1 is stored together with UINextStates.one, while 0 or 1 go
		// with UINextStates.other.
		go.UINextState = id < 0 ? UINextStates.one : UINextStates.other;
		go.NextID = id;
		return script;
	}

	// A UI_Data with `texts` Text, `images` Image and `objects` plain children, and `values` ints.
	public static UI_Data Data(string name, Transform parent, int texts, int images, int objects = 0, int values = 0)
	{
		return Fill(Add<UI_Data>(name, parent), texts, images, objects, values);
	}

	public static UI_Data Fill(UI_Data data, int texts, int images, int objects = 0, int values = 0)
	{
		// Fill replaces all four arrays even if they were set before; a count of 0 gives an empty
		// array, not null, and children are named Text0, Text1, … and Image0, Image1, ….
		data.UI_Text = new Text[texts];
		for (int i = 0; i < texts; i++) data.UI_Text[i] = Add<Text>("Text" + i, data.transform);
		data.UI_Image = new Image[images];
		for (int i = 0; i < images; i++) data.UI_Image[i] = Add<Image>("Image" + i, data.transform);
		data.GameObjects = new GameObject[objects];
		// Plain children come from Go, so they have no RectTransform.
		for (int i = 0; i < objects; i++) data.GameObjects[i] = Go("Object" + i, data.transform);
		// Value_int gets `values` zeros and no child objects.
		data.Value_int = new int[values];
		return data;
	}
}
