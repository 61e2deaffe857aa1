/*
 * Tests use these builders for the main menu's extra panels, all placed on one shared canvas. Base
 * runs first: it registers prefabs and sets the static Canvas and Save that the other builders
 * parent to or extend. The statics keep their last values until Base runs again. Each builder
 * creates its panel inside a UnityHost.Build callback and keeps the script in a local. It returns
 * that script, and any buttons a test must press come back through out parameters. Tutorial adds
 * player values beside the save and builds two leads whose steps point at buttons, either held
 * directly or found by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameScenes;
using static SceneParts;

// The main menu's extra panels (tasks, leaderboard, dojo, sweep missions, tutorial), wired as the designer did.
public static class MenuExtrasScene
{
	/// <summary>
	/// Set by Base; every other builder parents its panel here.
	/// </summary>
	public static Transform Canvas;
	public static SaveAndLoad Save;
	/// <summary>
	/// Set by Sweep to the menu button that refreshes the sweep team.
	/// </summary>
	public static Button OpenSweep;

	// The fighters' menu prefabs, the floating message (engine data) and the menu's lasting controllers.
	public static void Base()
	{
		GameScenes.RegisterPrefabs();
		UnityHost.Build(() =>
		{
			Canvas = Ui("Canvas", null).transform;
			Canvas.gameObject.AddComponent<Canvas>();
			Save = new GameObject("SaveAndLoad").AddComponent<SaveAndLoad>();
			new GameObject("MainPropControl").AddComponent<MainPropControl>();
			new GameObject("MainCharacterControl").AddComponent<MainCharacterControl>();
		});
	}

	// The texts Underworld.DebugText is showing.
	public static string[] Messages()
	{
		// One entry per live UI_Debug, taken from the Text it holds, in the order
		// FindObjectsOfType returns them.
		return Object.FindObjectsOfType(typeof(UI_Debug)).Select(d => ((UI_Debug)d).text.text).ToArray();
	}

	public static UI_Task Tasks()
	{
		// Assigned inside the callback and returned after Build, which relies on Build running the
		// callback before it returns.
		UI_Task task = null;
		UnityHost.Build(() =>
		{
			new GameObject("DataStatistics").AddComponent<DataStatistics>();
			task = Ui("Task", Canvas).AddComponent<UI_Task>();
			task.waring_Obj = Ui("RedDot", Canvas);
			var row = Data("TaskRow", task.transform, 7, 4);
			row.UI_Button = new[] { Clickable(Ui("Claim", row.transform)).button };
			row.GameObjects = new[] { Ui("CanClaim", row.transform) };
			task.TaskDataTemp = row.gameObject;
			// `as Sprite` gives null if the resource is missing or of another type.
			task.moneyIcon = Resources.Load("游戏币", typeof(Sprite)) as Sprite;
			task.rmbIcon = Resources.Load("钻石", typeof(Sprite)) as Sprite;
		});
		return task;
	}

	// The leaderboard and its four tab buttons (each calls UI_StatesModeSet with its index).
	public static UI_ChartsListControl Charts(out Button[] tabs)
	{
		UI_ChartsListControl charts = null;
		// Made outside the callback because C# lambdas cannot capture an out parameter; it is
		// copied into `tabs` after Build.
		var t = new Button[4];
		UnityHost.Build(() =>
		{
			charts = Ui("Charts", Canvas).AddComponent<UI_ChartsListControl>();
			var row = Ui("Row", Ui("List", charts.transform).transform);
			Data("RowData", row.transform, 2, 2);
			charts.ChartsListData_Obj_Temp = row;
			for (int i = 0; i < 4; i++)
			{
				// A copy per iteration, so the tabs pass 0, 1, 2 and 3. Capturing i itself would
				// give every tab 4.
				int id = i;
				t[i] = Button("Tab" + i, charts.transform);
				t[i].onClick.AddListener(() => charts.UI_StatesModeSet(id));
			}
		});
		tabs = t;
		return charts;
	}

	public static UI_Dojo Dojo(out Button back)
	{
		UI_Dojo dojo = null;
		Button b = null;
		UnityHost.Build(() =>
		{
			dojo = Ui("Dojo", Canvas).AddComponent<UI_Dojo>();
			var list = Ui("DojoButtons", dojo.transform);
			for (int i = 0; i < 4; i++) Clickable(Ui("Dojo" + i, list.transform));
			dojo.ButtonParents = new[] { list };
			// The info panel sits under the canvas, not the dojo. It is hidden only after its Back
			// button is added.
			dojo.InfoObj = Data("DojoInfo", Canvas, 2, 0).gameObject;
			b = Button("Back", dojo.InfoObj.transform);
			b.onClick.AddListener(dojo.UI_Back);
			dojo.InfoObj.SetActive(false);
			// Runs the dojo's editor-only GetUIButtons once the four Dojo buttons exist under
			// ButtonParents.
			UnityHost.CallEditorMethod(dojo, "GetUIButtons");
		});
		back = b;
		return dojo;
	}

	// SweepControl lives on from the start scene; the sweep panel is the menu's.
	public static UI_SweepMode Sweep()
	{
		// SweepControl is built and given a frame on its own before the panel exists, as an object
		// carried over from the start scene.
		UnityHost.Build(() => new GameObject("SweepControl").AddComponent<SweepControl>());
		UnityHost.Frame();
		UI_SweepMode s = null;
		UnityHost.Build(() =>
		{
			s = Ui("SweepMode", Canvas).AddComponent<UI_SweepMode>();
			var t = s.transform;
			var mission = Data("Mission", Ui("Missions", t).transform, 3, 2);
			Clickable(mission.gameObject);
			s.missionObj_Temp = mission.gameObject;
			s.RefreshButton = Clickable(Ui("Refresh", t));
			s.RefreshInfo = Ui("RefreshInfo", t).AddComponent<Text>();
			s.CharacterMainSlot_Temp = Ui("Slots", t);
			var slot = Data("Slot", t, 0, 0);
			var image = slot.gameObject.AddComponent<Image>();
			slot.UI_Image = new[] { image };
			Clickable(slot.gameObject);
			var drop = slot.gameObject.AddComponent<UI_DropDown>();
			// The same image both holds the slot and receives the drop; HasGet then fires
			// EventDone.Event_Do.
			drop.containerImage = drop.receivingImage = image;
			drop.HasGet.AddListener(slot.gameObject.AddComponent<EventDone>().Event_Do);
			s.CharacterSlotObj_Temp = slot.gameObject;
			s.CharacterIconTemp = Resources.Load("钻石", typeof(Sprite)) as Sprite;
			s.MissionInfoMainData = Data("MissionInfo", t, 3, 2);
			var fighter = Data("Fighter", Ui("Fighters", t).transform, 1, 0);
			fighter.UI_Image = new[] { fighter.gameObject.AddComponent<Image>() };
			// UI_DragUp makes each fighter entry the thing dragged onto a slot.
			fighter.gameObject.AddComponent<UI_DragUp>();
			s.CharacterObj_Temp = fighter.gameObject;
			var perform = Data("Perform", Ui("Performing", t).transform, 2, 0);
			perform.GameObjects = new[] { Ui("Done", perform.transform) };
			Clickable(perform.gameObject);
			s.PerformMissionObj_Temp = perform.gameObject;
			s.PerformMissionInfo = Data("PerformInfo", t, 5, 2);
			s.PerformMissionInfo_Obj = s.PerformMissionInfo.gameObject;
			s.PerformMissionInfo_Obj.SetActive(false);
			s.PerformMissionCharacter_Temp = Data("PerformFighter", t, 0, 1).gameObject;
			s.Button_StartSweep = Button("Start", t);
			s.Button_StartSweep.onClick.AddListener(s.SweepBegin);
			s.Button_StartSweep.interactable = false;
			s.CompleteData = Data("Complete", t, 2, 2);
			s.Button_GetReward = Clickable(Ui("GetReward", s.CompleteData.transform));
			var panel = s.CompleteData.gameObject;
			// Collecting the reward hides the completion panel; the local `panel` is what the
			// lambda captures.
			s.Button_GetReward.button.onClick.AddListener(() => panel.SetActive(false));
			s.CompleteTag = Ui("CompleteTag", t);
			// the menu's sweep button: its On Click shows the sweep team on the panel
			OpenSweep = Button("Button_Sweep", Canvas);
			OpenSweep.onClick.AddListener(s.CharacterSet_Refresh);
		});
		return s;
	}

	public class Lead
	{
		public GameLeadSystem System;
		public UnderworldData Values;
		public GameLead Lv1, Lv2;
		public Button Task, Dojo;
		public GameObject TaskPanel, DojoPanel;
	}

	// Level 1's lead: open the tasks (a button it holds), then the dojo (a button found by name), then a reward
	// step that gives diamonds and experience. Level 2's lead points at the sweep button.
	public static Lead Tutorial()
	{
		// Registered under the names the lead scripts load; each gets a RectTransform so it is
		// placed as a UI element.
		UnityHost.RegisterPrefab("GameLead_Button", go => { go.AddComponent<RectTransform>(); Clickable(go); });
		UnityHost.RegisterPrefab("GameLead_LockBackGround", go => { go.AddComponent<RectTransform>(); go.AddComponent<Image>(); });
		var l = new Lead();
		UnityHost.Build(() =>
		{
			// Added to the save's object, so player values sit beside SaveAndLoad.
			l.Values = Save.gameObject.AddComponent<UnderworldData>();
			var sys = new GameObject("GameLeadSystem");
			l.System = sys.AddComponent<GameLeadSystem>();
			var set = sys.AddComponent<GameLeadDataSet>();
			var exp = sys.AddComponent<GameLeadLvAndExperience>();
			// The amount SetExperience hands out when the reward step starts.
			exp.Experience = 300;
			l.Task = Opener("Button_Task", new Vector3(100, 50, 0), out l.TaskPanel);
			l.Dojo = Opener("Button_Dojo", new Vector3(-120, 80, 0), out l.DojoPanel);
			var sweep = Button("Button_Sweep", Canvas);

			l.Lv1 = Ui("引导_1", Canvas).AddComponent<GameLead>();
			var menu = Ui("Step_菜单", l.Lv1.transform);
			var find = menu.AddComponent<GameLeadFind>();
			find.findName = "Button_Dojo";
			// Steps run in array order: the held task button first, then the dojo button that
			// GameLeadFind looks up by name.
			menu.AddComponent<UI_Lead>().LeadDatas = new[] {
				new leadData { name = "打开任务", targetButton = l.Task },
				new leadData { name = "打开道场", targetFind = find } };
			var reward = Ui("Step_奖励", l.Lv1.transform).AddComponent<GameLeadEvent>();
			reward.gameLead = l.Lv1;
			reward.onStart.AddListener(() => set.SetRMB(100));
			reward.onStart.AddListener(exp.SetExperience);
			// Level 1 shows the menu steps first and the reward step after them.
			l.Lv1.Step_Objs = new[] { menu, reward.gameObject };

			l.Lv2 = Ui("引导_2", Canvas).AddComponent<GameLead>();
			var step = Ui("Step_扫荡", l.Lv2.transform);
			// Points at this local sweep button, not at OpenSweep from Sweep.
			step.AddComponent<UI_Lead>().LeadDatas = new[] { new leadData { name = "打开扫荡", targetButton = sweep } };
			l.Lv2.Step_Objs = new[] { step };
		});
		return l;
	}

	/// <summary>
	/// Places a button at a local position with a hidden panel that its click shows. The lambda
	/// captures `p`, because the out parameter cannot be captured.
	/// </summary>
	static Button Opener(string name, Vector3 at, out GameObject panel)
	{
		var b = Button(name, Canvas);
		b.transform.localPosition = at;
		var p = panel = Ui(name + "_Panel", Canvas);
		p.SetActive(false);
		b.onClick.AddListener(() => p.SetActive(true));
		return b;
	}

	public static Button Button(string name, Transform parent)
	{
		var go = Ui(name, parent);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	// A button the script watches through UI_Button.Pressed.
	public static UI_Button Clickable(GameObject go)
	{
		// An Image is added only when missing, so a button made by Button() keeps its single Image
		// before Pressable wraps it.
		if (!go.GetComponent<Image>()) go.AddComponent<Image>();
		return Pressable(go);
	}
}
