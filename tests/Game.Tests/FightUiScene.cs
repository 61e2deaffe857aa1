using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static FightScene;

// What Mission1 holds for the HUD and the game over beyond FightScene's parts, wired as the designer did in the
// inspector: the player's bar (UI_PlayerControl), the carried-item slots, a pickup, and the whole game-over panel
// (revive, result, reward, defeat with GameOverControl). "Loading" and "DebugIfSure" are play/'s.
public static class FightUiScene
{
	/// <summary>
	/// Call before Menu: Menu builds into the scenes registered here, and FightScene calls Build
	/// once its own parts of Mission1 are up.
	/// </summary>
	public static void Register()
	{
		GameScenes.Register();
		UnityHost.RegisterScene("MainMenu", () => { });	// what the menu holds is the menu's tests' part
		FightScene.Register(Build);
	}

	// The objects the menu keeps over the scene load (each keeps itself) besides FightScene.Menu's, with `carried` in the item slots.
	public static GameMainControl Menu(int player, int enemy, params string[] carried)
	{
		var game = FightScene.Menu(player, enemy);
		UnityHost.Build(() =>
		{
			// The Loading scene loads whatever level LoadScene holds, so a restart from the pause
			// menu lands back in Mission1.
			new GameObject("LoadScene").AddComponent<LoadScene>().LevelName = "Mission1";
			new GameObject("MainPropControl").AddComponent<MainPropControl>();
			new GameObject("MainCharacterControl").AddComponent<MainCharacterControl>();
			new GameObject("DataStatistics").AddComponent<DataStatistics>();
			new GameObject("ResultUnity").AddComponent<ResultUnity>();
		});
		// The slots are filled only after this frame, once the new objects have had their first
		// frame.
		UnityHost.Frame();
		ResultUnity.Resultcode = string.Empty;	// a new game process: no payment answered yet
		// what UI_StoryMode leaves in the slots it filled
		var props = Object.FindObjectOfType<MainPropControl>();
		// Name i goes to slot i. An unknown name makes First throw, and more names than slots run
		// past CarryProps.
		for (int i = 0; i < carried.Length; i++)
		{
			var prop = props.PropsSet.First(p => p.Name == carried[i]);
			props.CarryProps[i].id = prop.id;
			props.CarryProps[i].Icon = prop.Icon;
			props.CarryProps[i].Name = prop.Name;
		}
		return game;
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so the path must name an active one; otherwise
	/// GetComponent is called on null.
	/// </summary>
	public static Button Button(string path) { return GameObject.Find(path).GetComponent<Button>(); }

	// the designer's art, by name
	static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Needs a "Canvas" with Game_UI_Control and a "GameOver" child holding UI_GameOver, both
	/// already built by FightScene.
	/// </summary>
	static void Build()
	{
		var canvas = GameObject.Find("Canvas").transform;
		var ui = canvas.GetComponent<Game_UI_Control>();

		var bar = Ui<UI_PlayerControl>("PlayerBar", ui.PlayID.transform);
		bar.HealtyImage = Ui<Image>("Healthy", bar.transform);
		bar.PowerImage = Ui<Image>("Power", bar.transform);
		// One image per power point. The test reads 200 power as two full points of three.
		for (int i = 0; i < bar.PowerPoints.Length; i++) bar.PowerPoints[i] = Ui<Image>("Point_" + i, bar.transform);
		bar.PowerIng = Art("气满");
		bar.UnPower = Art("气空");
		bar.Combo = Ui<Text>("Combo", bar.transform);
		// The combo's show and hide act on the Combo text's own object.
		bar.ComboObject = bar.Combo.gameObject;

		var props = ui.Props.GetComponent<Game_Prop>();
		for (int i = 0; i < props.CarryPropsOfGame.Length; i++)
		{
			// A `for` loop shares one variable across its lambdas. Without this copy, every slot
			// would call UI_PropEffect with CarryPropsOfGame.Length.
			int id = i;
			var slot = props.CarryPropsOfGame[i];
			slot.button = Ui<Button>("Prop_" + i, ui.Props.transform);
			slot.icon = slot.button.gameObject.AddComponent<Image>();
			slot.button.onClick.AddListener(() => props.UI_PropEffect(id));
		}

		// A root object, so GameObject.Find("Power_Middle") reaches it and a pickup shows as the
		// object being gone.
		var pickup = Ui<SceneProp>("Power_Middle", null);
		pickup.transform.position = new Vector3(0, 0.5f, -1);
		// As a trigger it reports the fighter walking in without blocking him.
		pickup.gameObject.AddComponent<SphereCollider>().isTrigger = true;

		GameOver(canvas.Find("GameOver").GetComponent<UI_GameOver>(), ui);
	}

	static void GameOver(UI_GameOver over, Game_UI_Control ui)
	{
		var t = over.transform;
		over.GameOverTag = Ui<Image>("Tag", t);
		over.WinImage = Art("胜利");
		over.FailImage = Art("失败");
		over.Icon_Get = Art("完成");
		over.Icon_UGet = Art("未完成");
		// Index 0 is "D" and index 4 is "S", lowest rank first.
		over.ScoreIcons = "DCBAS".Select(c => Art(c.ToString())).ToArray();

		// revive: opened with a loss; its motor's effect is found as UI_GameOver starts, so it closes one frame later
		var relive = over.ReLiveMotor.gameObject;
		over.ReLiveUIGameObject = Panel(relive, true);
		Ui<Button>("ReLive", relive.transform).onClick.AddListener(over.UI_ReLive);
		// SetParent with false keeps the button's local layout, and the button is reached as
		// Canvas/GameOver/ReLive/CloseReLive.
		over.CloseReLiveButton.transform.SetParent(relive.transform, false);

		// result: time, max combo, tasks, rank, then the button to the reward
		var data = over.GameOverDatas_Data;
		over.GameOverDatasUIGameObject = Panel(data.gameObject, true);
		over.GameOverDatasMotor = data.gameObject.AddComponent<UI_MotorCurve>();
		foreach (var text in data.UI_Text) text.transform.SetParent(data.transform, false);
		// Only the rank image, UI_Image[0], is shown on the result panel.
		data.UI_Image[0].transform.SetParent(data.transform, false);
		var next = Ui<Button>("Next", data.transform);
		next.onClick.AddListener(over.UI_GameOver_Reward);
		// Hidden at first. GameObjects[0] is how the tests reach it.
		next.gameObject.SetActive(false);
		data.GameObjects = new[] { next.gameObject };
		for (int i = 0; i < over.GameOver_Task.Length; i++)
		{
			var task = over.GameOver_Task[i];
			task.Get_Effect.transform.SetParent(data.transform, false);
			task.Get_Icon = task.Get_Effect.gameObject.AddComponent<Image>();
			task.Info_Text = Ui<Text>("Info_" + i, data.transform);
			task.Info_Effect = task.Info_Text.gameObject.AddComponent<UI_TextLerp>();
		}

		// reward: experience, task points, money; collecting it pays and asks to go on
		var reward = Ui<UI_Data>("Reward", t);
		over.GameOverRewardUIGameObject = Panel(reward.gameObject, true);
		over.GameOverReward_Motor = reward.gameObject.AddComponent<UI_MotorCurve>();
		over.GameOverReward_Data = reward;
		reward.UI_Text = new[] { Ui<Text>("Experience", reward.transform), Ui<Text>("Point", reward.transform), Ui<Text>("Money", reward.transform) };
		// Moved so the button is found as Canvas/GameOver/Reward/GetRewind.
		ui.GetRewind_Button.transform.SetParent(reward.transform, false);
		ui.GetRewind_Button.GetComponent<Button>().onClick.AddListener(over.UI_GetGameOver_Reward);

		// defeat: the credits and the way back to the menu; closed from the start (its Start points LoadScene at the menu)
		var defeat = Ui<GameOverControl>("Defeat", t);
		// Not closed by UIGameObject. It is deactivated below before any frame, so its Start
		// cannot run until the panel opens.
		over.GameOverControl = Panel(defeat.gameObject, false);
		over.GameOverMotor = defeat.gameObject.AddComponent<UI_MotorCurve>();
		defeat.info = Ui<Text>("Developers", defeat.transform);
		Ui<Button>("BackMenu", defeat.transform).onClick.AddListener(defeat.UI_BackMenu);
		defeat.gameObject.SetActive(false);
	}

	/// <summary>
	/// The UIGameObject sits on the panel it controls. `closeOnStart` says whether it shuts itself
	/// on start.
	/// </summary>
	static UIGameObject Panel(GameObject panel, bool closeOnStart)
	{
		var node = panel.AddComponent<UIGameObject>();
		node.UIObj = panel;
		node.CloseOnStart = closeOnStart;
		return node;
	}
}
