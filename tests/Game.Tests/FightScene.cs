/*
 * Builds, in code, the fighter prefabs, the weapon prefabs and the Mission1 scene, and registers
 * them with UnityHost under the paths the game loads. Each fighter gets a Bip001 bone tree and one
 * child per entry of Behaviours, filled with the AnimationList children that Lists describes.
 * Editor Reset and GetAnimList run only after the whole hierarchy exists. Menu prepares a 1Vs1
 * GameMainControl, and StartRound then loads Mission1 and runs three frames. Anim walks a built
 * fighter by the digits of a PlayID.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

// The fight's engine data, built as the designer did in the editor: fighter prefabs "Characters/<n>_<name>",
// weapon prefabs "Weapons/<n>_<name>" (in WeaponStates order) and the scene "Mission1".
public static class FightScene
{
	/// <summary>
	/// Fighter i becomes prefab number i + 1, and Schools is read with the same index, so both
	/// arrays must stay the same length and order.
	/// </summary>
	public static readonly string[] Fighters = { "李龙", "赵虎", "王凤", "陈雪" };
	public static readonly string[] Schools = { "中国功夫", "散打", "散打", "中国功夫" };
	// WeaponStates.Axe .. WoodStick
	public static readonly string[] Weapons = { "斧子", "棒球棍", "警棍", "酒瓶", "匕首", "太刀", "砍刀", "木棍" };

	// The animation lists under each behaviour child, in PlayID order (list n of behaviour m holds PlayIDs m*1000+n*100+i).
	static readonly string[][] Lists =
	{
		new[] { "Idle_List:16" },
		new[] { "BackNormal_List:3", "Special_List:10" },
		new[] { "Move_List:6" },
		new[] { "Normal_Attack_List:3", "Add_Attack_List:2", "Up_Attack_List:1", "Down_Attack_List:1", "Sprint_Attack_List:1", "UpWall_Attack_List:1" },
		new[] { "Beaten_List:8", "Beaten_Sky_List:2" },
		new[] { "Ready:3", "Initiative:21", "Passive:21", "BreakOff:1", "Weapon:4" },
		new[] { "Defense_List:6" },
		new[] { "Weapon_Long_NormalAttack:2", "Weapon_Middle_NormalAttack:2", "Weapon_Short_NormalAttack:2", "Weapon_Long_AddAttack:2", "Weapon_Middle_AddAttack:2", "Weapon_Short_AddAttack:2" },
	};
	/// <summary>
	/// The order must match the rows of Lists and the thousands digit of a PlayID. BuildFighter
	/// also relies on it: index 0 gets looping clips, index 4 is the Character child that takes the
	/// collider and _Beaten.
	/// </summary>
	static readonly string[] Behaviours = { "Idle", "BackNormal", "Move", "Attack", "Character", "Interact", "Defense", "Weapon" };

	// Registers every fight prefab and the scene; `scene` adds to what Mission1 holds.
	public static void Register(Action scene = null)
	{
		for (int i = 0; i < Fighters.Length; i++)
		{
			// The lambda captures this copy. Capturing i would leave every builder reading
			// Fighters.Length after the loop, which is out of range.
			int n = i;
			UnityHost.RegisterPrefab("Characters/" + (n + 1) + "_" + Fighters[n], go => BuildFighter(go, Fighters[n], Schools[n]));
		}
		for (int i = 0; i < Weapons.Length; i++)
			UnityHost.RegisterPrefab("Weapons/" + (i + 1) + "_" + Weapons[i], BuildWeapon);
		// The builder is empty, so the icon prefab is a bare GameObject.
		UnityHost.RegisterPrefab("Game_UI/WeaponIcon", go => { });
		// The extra `scene` action runs after BuildMission1, so it can change objects that are
		// already built, such as MainControl.
		UnityHost.RegisterScene("Mission1", () => { BuildMission1(); if (scene != null) scene(); });
	}

	// The CALMEVIO_Anim of PlayID `playID` in a fighter's prefab (its template, before AnimationList.Awake copies it).
	public static CALMEVIO_Anim Anim(Transform fighter, int playID)
	{
		// For example, PlayID 3100 gives 3100 / 1000 % 10 = 3, which is "Attack". Then 3100 / 100
		// % 10 = 1 picks the second list child (Add_Attack_List), and 3100 % 100 = 0 picks its
		// first entry. This only works because each behaviour's children are exactly its lists, in
		// Lists order.
		var behaviour = fighter.Find(Behaviours[playID / 1000 % 10]);
		return behaviour.GetChild(playID / 100 % 10).GetComponent<AnimationList>().AllCALMEVIO_Anims[playID % 100].Anim;
	}

	/// <summary>
	/// Builds one fighter on an empty root. It adds the bones, the root components and one child
	/// per behaviour, then the lists with their generated clips, then the behaviour, AI and
	/// animation components. Last come the editor Reset calls and AllAnimationsList.GetAnimList, so
	/// each of these runs with every sibling and child already in place.
	/// </summary>
	public static void BuildFighter(GameObject root, string name, string school)
	{
		var t = root.transform;
		var bip = Bones(t);
		root.AddComponent<Animation>();
		var summary = root.AddComponent<CharacterSummary>();
		summary.Name = name;
		summary.School = school;
		// Two of the four names get the first value. Every other name, including any not in
		// Fighters, gets the second.
		summary.Sex = name == "王凤" || name == "陈雪" ? "女" : "男";
		root.AddComponent<CharacterData>();
		root.AddComponent<Controller>();
		// The children are created in Behaviours order, so behaviours[b] pairs with Lists[b].
		var behaviours = Behaviours.Select(b => Child(b, t)).ToArray();
		var character = behaviours[4];
		character.gameObject.AddComponent<CapsuleCollider>();
		character.gameObject.AddComponent<CALMEVIO_CharacterCollider>();
		var target = Child("Target", t).gameObject.AddComponent<_Target>();
		var ai = Child("AI", t).gameObject;
		for (int b = 0; b < Behaviours.Length; b++)
			foreach (var spec in Lists[b])
			{
				// A spec reads "child name:count". For example, "Beaten_List:8" makes a child
				// Beaten_List holding 8 entries, Beaten_List_0 to Beaten_List_7. int.Parse throws
				// if the count is malformed.
				var parts = spec.Split(':');
				var list = Child(parts[0], behaviours[b]).gameObject.AddComponent<AnimationList>();
				// The GameObject and clip name is root.name_behaviour_list_i, the name
				// Animation.IsPlaying is checked against. Clips loop for every Idle list and for
				// any spec starting with "Move".
				list.AllCALMEVIO_Anims = Enumerable.Range(0, int.Parse(parts[1])).Select(i => new CALMEVIO_Anims
				{
					Name = parts[0] + "_" + i,
					Anim = MakeAnim(root.name + "_" + Behaviours[b] + "_" + parts[0] + "_" + i, list.transform, bip, b == 0 || spec.StartsWith("Move")),
				}).ToArray();
			}
		var idle = behaviours[0].gameObject.AddComponent<_Idle>();
		var backNormal = behaviours[1].gameObject.AddComponent<_BackNormal>();
		var move = behaviours[2].gameObject.AddComponent<_Move>();
		var attack = behaviours[3].gameObject.AddComponent<_Attack>();
		// _Beaten sits on the Character child with the collider, not on a separate behaviour
		// child.
		var beaten = character.gameObject.AddComponent<_Beaten>();
		var interact = behaviours[5].gameObject.AddComponent<_Interact>();
		var defense = behaviours[6].gameObject.AddComponent<_Defense>();
		var weapon = behaviours[7].gameObject.AddComponent<_Weapon>();
		var logic = root.AddComponent<CharacterLogic>();
		var aiMain = ai.AddComponent<_AI>();
		ai.AddComponent<AI_Move>();
		ai.AddComponent<AI_Attack>();
		var animation = root.AddComponent<CALMEVIO_Animation>();
		var all = root.AddComponent<AllAnimationsList>();
		root.AddComponent<AnimationPlayForNetwork>();
		// Reset is called in this fixed order, starting with the collider. AllAnimationsList is
		// left out here and gets GetAnimList only after every behaviour has been reset.
		foreach (Component c in new Component[] { character.GetComponent<CALMEVIO_CharacterCollider>(), target, idle, backNormal, move, interact, weapon, attack, beaten, defense, logic, aiMain, animation })
			UnityHost.CallEditorMethod(c, "Reset");
		UnityHost.CallEditorMethod(all, "GetAnimList");
	}

	// Bip001 with the bones the behaviours look up by name; returns Bip001.
	static Transform Bones(Transform root)
	{
		// Positions are local. The left limbs sit at x = -0.2 and the right at +0.2, with the
		// thighs at half that. For example, the left hand ends at (-0.2 - 0.2 + 0, 0.4 - 0.3 -
		// 0.3) = (-0.4, -0.2) from Bip001, which itself is 1 above the root.
		var bip = Child("Bip001", root, 0, 1, 0);
		var head = Child("Bip001 Head", bip, 0, 0.6f, 0);
		Child("Bip001 HeadNub", head, 0, 0.2f, 0);
		foreach (var side in new[] { "L", "R" })
		{
			float x = side == "L" ? -0.2f : 0.2f;
			Child("Bip001 " + side + " Hand", Child("Bip001 " + side + " Forearm", Child("Bip001 " + side + " UpperArm", bip, x, 0.4f, 0), x, -0.3f, 0), 0, -0.3f, 0);
			Child("Bip001 " + side + " Foot", Child("Bip001 " + side + " Calf", Child("Bip001 " + side + " Thigh", bip, x / 2, -0.1f, 0), 0, -0.45f, 0), 0, -0.45f, 0);
		}
		return bip;
	}

	static CALMEVIO_Anim MakeAnim(string name, Transform list, Transform bip, bool loop)
	{
		// The object is created at the scene root and then moved under its list, keeping local
		// values.
		var anim = new GameObject(name).AddComponent<CALMEVIO_Anim>();
		anim.transform.SetParent(list, false);
		anim.Anim.name = name;
		// Every generated clip is one second long.
		anim.Anim.clip = UnityHost.MakeClip(name, 1f);
		anim.Anim.MainBip = bip;
		// the windows the behaviours read: [0] the next move may start, [1] [2] early and late part
		anim.Anim.playState = new[]
		{
			new CALMEVIO_M_M_B { tag = "连招", min = 0.5f, max = 0.9f },
			new CALMEVIO_M_M_B { tag = "前段", min = 0.1f, max = 0.5f },
			new CALMEVIO_M_M_B { tag = "后段", min = 0.5f, max = 0.9f },
		};
		// Clips that do not loop keep the default wrap mode.
		if (loop) anim.Anim.wrapMode = WrapMode.Loop;
		return anim;
	}

	static void BuildWeapon(GameObject go)
	{
		go.AddComponent<BoxCollider>();
		var weapon = go.AddComponent<CALMEVIO_WeaponCollider>();
		// The weapon's "Model" child is an empty transform.
		weapon.WeaponChild = Child("Model", go.transform);
	}

	/// <summary>
	/// Creates a named child at a local position under `parent`. With a null parent it stays at the
	/// scene root.
	/// </summary>
	public static Transform Child(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go.transform;
	}

	/// <summary>
	/// Creates a named child and adds one T to it. Most of the UI below is built this way.
	/// </summary>
	public static T Ui<T>(string name, Transform parent) where T : Component
	{
		return Child(name, parent).gameObject.AddComponent<T>();
	}

	// What Mission1 holds: start positions, the main control with its helpers, the weapon collider, the fight UI,
	// keyboard / handle / touch control and a camera.
	public static void BuildMission1()
	{
		var positions = new GameObject("CharactersFirstPosition").AddComponent<CharactersFirstPosition>();
		var p = positions.transform;
		// Players start at z = -3 and enemies at z = 3, spread along x in steps of 2. Enemy_01
		// sits at (0, 0, 3).
		positions.Player_01.characer = Child("Player_01", p, 0, 0, -3);
		positions.Player_02.characer = Child("Player_02", p, -2, 0, -3);
		positions.Enemy_01.characer = Child("Enemy_01", p, 0, 0, 3);
		positions.Enemy_02.characer = Child("Enemy_02", p, 2, 0, 3);
		positions.Enemy_03.characer = Child("Enemy_03", p, -2, 0, 3);
		positions.Enemy_04.characer = Child("Enemy_04", p, 4, 0, 3);
		positions.Enemy_05.characer = Child("Enemy_05", p, -4, 0, 3);
		// Each enemy is turned 180 degrees about y so that it faces the player side.
		foreach (var pos in new[] { positions.Enemy_01, positions.Enemy_02, positions.Enemy_03, positions.Enemy_04, positions.Enemy_05 })
			pos.characer.rotation = Quaternion.Euler(0, 180, 0);

		// The camera is tagged MainCamera so Camera.main returns it. It stands at (0, 3, -10),
		// behind the players.
		var camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 3, -10);
		new GameObject("WeaponEasyCollider").AddComponent<WeaponEasyCollider>();
		var shadow = new GameObject("Shadow").AddComponent<CALMEVIO_Shadow>();
		shadow.gameObject.AddComponent<MeshRenderer>();
		shadow.ShadowCamera = Ui<Camera>("ShadowCamera", shadow.transform);
		shadow.ShadowPlane = Child("ShadowPlane", shadow.transform);

		var main = new GameObject("MainControl");
		var mainControl = main.AddComponent<MainControl>();
		main.AddComponent<AIControl>();
		main.AddComponent<CharactersDataControl>();
		// PC Control is a child of MainControl and gets its editor Reset when the scene is built.
		UnityHost.CallEditorMethod(Child("PC Control", main.transform).gameObject.AddComponent<PCControl>(), "Reset");

		// the pause control starts before the fight UI hides the touch control, which it looks up
		var pause = new GameObject("PauseControl").AddComponent<Pause>();
		var canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
		pause.PauseButton = Ui<Button>("PauseButton", canvas);
		pause.bt = Child("Pause", canvas).gameObject;
		var ui = canvas.gameObject.AddComponent<Game_UI_Control>();
		var touch = Child("TouchControl", canvas).gameObject;
		var touchControl = touch.AddComponent<TouchControl>();
		var touchMove = Ui<TouchMove>("Move", touch.transform);
		// The touch area is the Move object's own RectTransform, and Point and Limit are its
		// children.
		touchMove.TouchArea = touchMove.gameObject.AddComponent<RectTransform>();
		touchMove.TouchPoint = Ui<RectTransform>("Point", touchMove.transform);
		touchMove.TouchPointLimit = Ui<RectTransform>("Limit", touchMove.transform);
		touchControl.touchMove = touchMove;
		touchControl.move = touchMove.gameObject;
		touchControl.moveLock = Ui<Image>("Lock", touch.transform);
		touchControl.attack = Ui<Button>("Attack", touch.transform);
		touchControl.defense = Ui<Button>("Defense", touch.transform);
		touchControl.sprint = Ui<Button>("Sprint", touch.transform);
		touchControl.interact = Ui<Button>("Interact", touch.transform);
		touchControl.special = Ui<Button>("Special", touch.transform);
		touchControl.specialAdd = Ui<Button>("SpecialAdd", touch.transform);
		var handle = Child("HandleControl", canvas).gameObject;
		UnityHost.CallEditorMethod(handle.AddComponent<HandleControl>(), "Reset");

		// The fight UI keeps the touch GameObject itself, the one the pause control looks up.
		ui.TouchControl = touch;
		ui.PlayID = Child("PlayID", canvas).gameObject;
		ui.CharacterIcon = Ui<Image>("CharacterIcon", ui.PlayID.transform);
		ui.Player_02_Icon = Ui<Image>("Player_02_Icon", ui.PlayID.transform);
		ui.Player_02 = Bar("Player_02", canvas);
		ui.Enemy_01 = Bar("Enemy_01", canvas);
		ui.Enemy_02 = Bar("Enemy_02", canvas);
		ui.Enemy_03 = Bar("Enemy_03", canvas);
		ui.Enemy_04 = Bar("Enemy_04", canvas);
		ui.Enemy_05 = Bar("Enemy_05", canvas);
		ui.Props = Child("Props", canvas).gameObject;
		ui.Props.AddComponent<Game_Prop>();
		ui.Restart_Button = Pressable(Child("Restart", canvas).gameObject);
		ui.Backmenu_Button = Pressable(Child("BackMenu", canvas).gameObject);
		ui.GetRewind_Button = Pressable(Child("GetRewind", canvas).gameObject);

		ui.PauseButton = pause.PauseButton.gameObject;
		ui.Pause = pause.bt;
		// The pause panel has its own Restart and BackMenu, separate from the canvas-level objects
		// of the same names. Paths like Canvas/Pause/... tell them apart.
		pause.RestartButton = Pressable(Child("Restart", pause.bt.transform).gameObject);
		pause.BackMenuButton = Pressable(Child("BackMenu", pause.bt.transform).gameObject);
		pause.PauseButton.onClick.AddListener(pause.UI_Pause);
		Ui<Button>("Continue", pause.bt.transform).onClick.AddListener(pause.UI_Continue);
		Ui<Button>("Handle", pause.bt.transform).onClick.AddListener(pause.UI_Handle);
		// Fills every slot of Tasks, whatever length Pause gives the array.
		for (int i = 0; i < pause.Tasks.Length; i++) pause.Tasks[i] = Ui<Text>("Task_" + i, pause.bt.transform);

		var dialog = Ui<UI_Dialog>("Dialog", canvas);
		ui.Dialog = dialog.gameObject;
		dialog.Lead = Ui<Image>("Lead", dialog.transform);
		dialog.Accessory = Ui<Image>("Accessory", dialog.transform);
		dialog.DiaLog = Ui<Text>("DiaLog", dialog.transform);
		Ui<Button>("Skip", dialog.transform).onClick.AddListener(dialog.UI_Skip);
		dialog.gameReady = Ui<GameReady>("GameReady", canvas);
		// GameReady is inactive when the scene is built.
		dialog.gameReady.gameObject.SetActive(false);

		GameOver(canvas);
	}

	// A health bar with three power marks.
	static characterUIDatas Bar(string name, Transform canvas)
	{
		var bar = new characterUIDatas { mainObj = Child(name, canvas).gameObject };
		bar.healthy = Ui<Image>("Healthy", bar.mainObj.transform);
		// One child per slot of powers, with the array length taken from characterUIDatas.
		for (int i = 0; i < bar.powers.Length; i++) bar.powers[i] = Child("Power_" + i, bar.mainObj.transform).gameObject;
		return bar;
	}

	// The game-over panel's parts that its Start reaches.
	static void GameOver(Transform canvas)
	{
		// The texts, score image and task effects below are created directly under the panel.
		var over = Ui<UI_GameOver>("GameOver", canvas);
		var t = over.transform;
		over.CameraEffect = Ui<Image>("CameraEffect", t);
		over.Effect_Motor1 = Ui<Image>("Effect1", t).gameObject.AddComponent<UI_Motor>();
		over.Effect_Motor2 = Ui<Image>("Effect2", t).gameObject.AddComponent<UI_Motor>();
		over.ReLiveMotor = Ui<UI_MotorCurve>("ReLive", t);
		Ui<UI_Motor>("ReLiveEffect", over.ReLiveMotor.transform);
		over.CloseReLiveButton = Ui<Button>("CloseReLive", t);
		var data = over.GameOverDatas_Data = Ui<UI_Data>("Data", t);
		// Each result text and the score image get their own UI_MotorCurve.
		data.UI_Text = new[] { Ui<Text>("Time", t), Ui<Text>("MaxCombo", t) };
		foreach (var text in data.UI_Text) text.gameObject.AddComponent<UI_MotorCurve>();
		data.UI_Image = new[] { Ui<Image>("Score", t) };
		data.UI_Image[0].gameObject.AddComponent<UI_MotorCurve>();
		for (int i = 0; i < over.GameOver_Task.Length; i++)
			over.GameOver_Task[i] = new TaskDatas { Get_Effect = Ui<UI_MotorCurve>("Task_" + i, t) };
	}

	// The GameMainControl the battle menu leaves (kept over the scene load) with its save data: 1Vs1, unused slots 0 as UI_BattleMode sets them.
	public static GameMainControl Menu(int player, int enemy, string playerWeapon = "", string enemyWeapon = "")
	{
		// game stays null until Build's callback runs. The battle fields are set only after the
		// frame has run.
		GameMainControl game = null;
		UnityHost.Build(() =>
		{
			var go = new GameObject("GameMainControl");
			go.AddComponent<SaveAndLoad>();
			game = go.AddComponent<GameMainControl>();
		});
		UnityHost.Frame();
		game.GameMode = "对战模式";
		game.CharactersVSMode = "1Vs1";
		// There are two player slots and five enemy slots, with unused slots holding 0. weaponIDs
		// lists the player slots first (0, 1) and then the enemies (2 to 6). For example, Menu(0,
		// 2, a, b) puts a at index 0 and b at index 2, the slot for Enemy_01.
		game.PlayerArray = new UnityScript.Lang.Array(new object[] { player, 0 });
		game.EnemyArray = new UnityScript.Lang.Array(new object[] { enemy, 0, 0, 0, 0 });
		game.weaponIDs = new[] { playerWeapon, "", enemyWeapon, "", "", "", "" };
		return game;
	}

	// Loads Mission1 and runs the frames until the round has started (GameReady).
	public static void StartRound()
	{
		// After the load, three frames run, enough for the round to reach GameReady.
		Application.LoadLevel("Mission1");
		UnityHost.Frame(3);
	}

	/// <summary>
	/// MainControl is looked up on every read rather than cached, so after a reload it finds the
	/// new one. It is null when no MainControl exists.
	/// </summary>
	public static MainControl Main { get { return UnityEngine.Object.FindObjectOfType<MainControl>(); } }
}
