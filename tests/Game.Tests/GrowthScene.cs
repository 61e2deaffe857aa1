/*
 * Tests use these helpers to build the main menu's character panel in two stages. The first stage
 * is a GameSystem object holding the save, player values, props, characters and game control; one
 * frame then runs. Next, the optional hook edits that data. The last stage is the canvas, where
 * the roster, equipment and skill scripts sit on one panel object. Tests click the public buttons
 * and read the scripts' fields. Restart destroys every root object and calls Open again, so the
 * second session's data comes only through what the first wrote out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScenes;
using static SceneParts;

// The character panel of the main menu as the designer wired it: the objects kept from the start scene (save and
// player values, props, fighters, story progress), and one panel object holding roster, equipment and skill scripts
// (they find each other with GetComponent) with their lists, texts and buttons.
public class GrowthScene
{
	public SaveAndLoad Save;
	public MainPropControl Props;
	public UnderworldData World;
	public GameMainControl Game;
	public UI_CharacterSet Roster;
	public UI_EquipmentSet Equipment;
	public UI_SkillSet Skill;
	public GameObject RechargePanel;
	/// <summary>
	/// Built in Menu with their click listeners bound to the panel scripts' methods, so tests press
	/// these rather than call the methods.
	/// </summary>
	public Button Strengthen, Advance, AdvanceTab, SkillUp, SkillAdvance, SkillAdvanceTab, OpenRoster, LevelUp, Back;

	/// <summary>
	/// Reads through Save on every access, so after Restart a test must take Gd from the returned
	/// scene.
	/// </summary>
	public GameData Gd { get { return Save.gameData; } }

	// Starts on a fresh save, lets `before` give the player what an earlier session left, then builds the menu.
	public static GrowthScene Open(Action<GrowthScene> before = null)
	{
		// Fighter prefabs are registered before either build, so the menu scripts can instantiate
		// models as soon as they start.
		Prefabs();
		var s = new GrowthScene();
		UnityHost.Build(() =>
		{
			var system = new GameObject("GameSystem");
			s.Save = system.AddComponent<SaveAndLoad>();
			s.World = system.AddComponent<UnderworldData>();
			s.Props = system.AddComponent<MainPropControl>();
			system.AddComponent<MainCharacterControl>();
			s.Game = system.AddComponent<GameMainControl>();
		});
		// One frame lets the system components start before `before` changes their data and before
		// any menu script reads it.
		UnityHost.Frame();
		if (before != null) before(s);
		// The menu is built only after the hook, so the panel scripts see the edited values on
		// their first start.
		UnityHost.Build(s.Menu);
		// Two frames let the panel scripts start and show their first state before the test checks
		// texts.
		UnityHost.Frame(2);
		return s;
	}

	// A new start from the same save: this session's objects go, and the game starts again from the saved file.
	public static GrowthScene Restart()
	{
		// Destroys root objects only, which takes their children with them. The `t` check skips
		// transforms already gone when a root destroyed earlier in the loop took them down.
		// DestroyImmediate clears them before Open builds objects with the same names, so later
		// finds by name do not reach old ones.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) if (t && !t.parent) UnityEngine.Object.DestroyImmediate(t.gameObject);
		return Open();
	}

	/// <summary>
	/// Returns -1 when no prop has that Name. The tests use this one index for both PropsSet and
	/// the save's PropsNum.
	/// </summary>
	public int Prop(string name) { return Array.FindIndex(Props.PropsSet, p => p.Name == name); }

	/// <summary>
	/// Found by name, so it works only once the roster has cloned an entry called
	/// Character_&lt;id&gt;.
	/// </summary>
	public static Toggle Fighter(int id) { return GameObject.Find("Character_" + id).GetComponent<Toggle>(); }

	// Clicks "yes" on the dialog Underworld.DebugIfSure opened; it shrinks away.
	public static void Confirm()
	{
		Assert.True(UnityHost.Click(UnityEngine.Object.FindObjectOfType<UI_IfSure>().Enter));
		// Two seconds let the dialog finish shrinking before the next assertion.
		UnityHost.Seconds(2);
	}

	// The texts Underworld.DebugText is showing.
	public static string Shown() { return string.Join("|", ((UI_Debug[])UnityEngine.Object.FindObjectsOfType(typeof(UI_Debug))).Select(d => d.GetComponent<Text>().text)); }

	static void Prefabs()
	{
		GameScenes.RegisterPrefabs();
		// Each row holds the prefab name, the fighting school and the summary text.
		string[,] fighters = { { "1_李龙", "截拳道", "城南长大的街头拳手，出手快，从不服输。" }, { "2_赵虎", "摔跤", "码头帮的头目，力大无穷，擅长摔投。" },
			{ "3_王凤", "跆拳道", "夜市里的女拳手，腿法凌厉。" }, { "4_陈雪", "合气道", "冷静的大学生，借力打力。" } };
		for (int i = 0; i < 4; i++)
		{
			// A copy of the loop index, so each prefab callback reads its own row rather than the
			// final value of i.
			int f = i;
			UnityHost.RegisterPrefab("UI_Characters/" + fighters[f, 0], go =>
			{
				go.AddComponent<Animation>();
				var summary = go.AddComponent<CharacterSummary>();
				// Drops the leading digit and underscore, so "1_李龙" becomes "李龙", the text the
				// roster summary shows.
				summary.Name = fighters[f, 0].Substring(2);
				// Rows 0 and 1 get one sex value, rows 2 and 3 the other.
				summary.Sex = f < 2 ? "男" : "女";
				summary.School = fighters[f, 1];
				summary.Summary = fighters[f, 2];
				var look = go.AddComponent<CharacterLook>();
				// Nests Pelvis, Spine and Head in a chain under the model.
				look.Pelvis = Go("Pelvis", go.transform).transform;
				look.Spine = Go("Spine", look.Pelvis).transform;
				look.Head = Go("Head", look.Spine).transform;
			});
		}
	}

	void Menu()
	{
		var canvas = Go("Canvas", null).AddComponent<Canvas>().transform;
		// Starts inactive and is shared by all three scripts; tests check activeSelf to see that a
		// script opened it.
		var recharge = Panel("充值", canvas, out RechargePanel, false);
		var panel = Go("角色", canvas).transform;
		// Roster, equipment and skill scripts share this one object, so GetComponent on it finds
		// each of them.
		Roster = panel.gameObject.AddComponent<UI_CharacterSet>();
		Equipment = panel.gameObject.AddComponent<UI_EquipmentSet>();
		Skill = panel.gameObject.AddComponent<UI_SkillSet>();

		// 角色
		var r = Roster;
		r.RechargeUIGameObject = recharge;
		var icon = Go("CharacterTemp", Go("角色列表", panel).transform);
		icon.AddComponent<Toggle>();
		// Runs UI_Toggle's Reset, as the editor does when the component is added.
		UnityHost.CallEditorMethod(icon.AddComponent<UI_Toggle>(), "Reset");
		Fill(icon.AddComponent<UI_Data>(), 2, 1, 2, 2);
		r.characterIcon_Temp = icon;
		r.NewCharacterUnlock = Go("新角色", panel);
		r.Idle = UnityHost.MakeClip("Idle", 2f, WrapMode.Loop);
		r.CharacterPos = Go("CharacterPos", null).transform;
		r.mainCamera = Go("Main Camera", null).transform;
		r.CharacterNaturesObj = new[] { Panel("简介", panel, out _, false), Panel("属性", panel, out _, false) };
		r.characterSummary = Data("Summary", panel, 4, 2, values: 2);
		r.PlayerDatas = Data("PlayerDatas", panel, 7, 1, values: 2);
		r.Button_Equip_On = Pressable(Go("编队", panel));
		r.Button_Equip_Off = Pressable(Go("取消编队", panel));
		r.ModeButton = Go("ModeButton", panel).AddComponent<RectTransform>();
		r.ModeWindows = new[] { Go("Mode_0", panel).transform, Go("Mode_1", panel).transform };
		r.ModeUIs = new[] { Panel("模式_0", panel, out _, false), Panel("模式_1", panel, out _, false) };
		OpenRoster = Clickable(Go("角色按钮", canvas), r.UI_Open);
		LevelUp = Clickable(Go("升级", panel), r.UI_AddCharacterLevel);
		Back = Clickable(Go("返回", panel), r.UI_Back);

		// 装备
		var e = Equipment;
		// The entry the equipment script clones for each part; tests reach the clones through
		// EquipmentDatas[i].toggle.
		e.EquipmentData_GameObject_Temp = Part("PartTemp", Go("装备列表", panel).transform);
		e.Strengthen_Obj = Go("强化页", panel);
		e.Advanced_Obj = Go("进阶页", panel);
		e.RechargeUIGameObject = recharge;
		e.SelectEquipment = Data("SelectEquipment", e.Strengthen_Obj.transform, 4, 1, values: 2);
		e.NextEquipment = Data("NextEquipment", e.Strengthen_Obj.transform, 4, 1, values: 2);
		e.SelectEquipmentState = Data("SelectEquipmentState", e.Advanced_Obj.transform, 4, 1, values: 2);
		e.NextEquipmentState = Data("NextEquipmentState", e.Advanced_Obj.transform, 4, 1, values: 2);
		e.Makings = Data("Makings", e.Advanced_Obj.transform, 2, 1, values: 2);
		e.FinalEquipmentState = Data("FinalEquipmentState", panel, 4, 1, values: 2);
		e.MoneyData = Data("EquipmentMoney", panel, 4, 0, values: 2);
		Strengthen = Clickable(Go("强化", e.Strengthen_Obj.transform), e.UI_Strengthen);
		Advance = Clickable(Go("进阶", e.Advanced_Obj.transform), e.UI_Advanced);
		// Passes mode 1, the advance view; tests click this tab before Advance.
		AdvanceTab = Clickable(Go("进阶标签", panel), () => e.UI_EquipmentMode(1));

		// 技能
		var k = Skill;
		k.SkillData_GameObject_Temp = Part("SkillTemp", Go("技能列表", panel).transform);
		k.Strengthen_Obj = Go("技能升级页", panel);
		k.Advanced_Obj = Go("技能进阶页", panel);
		k.RechargeUIGameObject = recharge;
		// Ten texts; the tests read index 1 for the stage and level and index 9 for the skill
		// points left.
		k.SelectSkill = Data("SelectSkill", k.Strengthen_Obj.transform, 10, 1, values: 2);
		// The skill script uses equipment-named fields for its state displays.
		k.SelectEquipmentState = Data("SelectSkillState", k.Advanced_Obj.transform, 3, 1, values: 2);
		k.NextEquipmentState = Data("NextSkillState", k.Advanced_Obj.transform, 3, 1, values: 2);
		k.Makings = Data("SkillMakings", k.Advanced_Obj.transform, 2, 1, values: 2);
		k.FinalEquipmentState = Data("FinalSkillState", panel, 3, 1, values: 2);
		k.MoneyData = Data("SkillMoney", panel, 4, 0, values: 2);
		SkillUp = Clickable(Go("技能升级", k.Strengthen_Obj.transform), k.UI_Strengthen);
		SkillAdvance = Clickable(Go("技能进阶", k.Advanced_Obj.transform), k.UI_Advanced);
		SkillAdvanceTab = Clickable(Go("技能进阶标签", panel), () => k.UI_EquipmentMode(1));
	}

	// A list entry the scripts clone: a toggle with its name text and icon.
	static GameObject Part(string name, Transform parent)
	{
		var go = Go(name, parent);
		go.AddComponent<RectTransform>();
		go.AddComponent<Toggle>();
		Fill(go.AddComponent<UI_Data>(), 1, 1, values: 2);
		return go;
	}
}
