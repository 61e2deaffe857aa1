/*
 * ModesMenu registers a MainMenu scene and loads it at once. The scene's builder creates the save,
 * the controllers, the player card and the equipment and skill panels, then calls the given action
 * to add either the story panel or the battle panel. WithStory and WithBattle choose that action.
 * Once the scene is built, the public fields give tests handles to its parts. The lookup methods
 * scan every loaded Button or Text and return the first match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static GameScenes;
using static SceneParts;

// The main menu's parts that story and battle mode use, wired as the designer did in the inspector.
public class ModesMenu
{
	/// <summary>
	/// These fields are assigned inside the scene builder, so they stay null until LoadScene runs
	/// it.
	/// </summary>
	public SaveAndLoad Save;
	public GameMainControl Game;
	public MainCharacterControl Fighters;
	public MainPropControl Props;
	public LoadScene Loader;
	public UI_Card Card;
	public Transform Canvas;

	public UI_StoryMode Story;
	/// <summary>
	/// Entry i is the select button of map i and calls UI_missionIDSet(i).
	/// </summary>
	public Button[] MissionSelect = new Button[4];
	public Button StoryModeButton, OpenFighters, StoryStart;
	public Button[] CarrySlots = new Button[4];

	public UI_BattleMode Battle;
	public Button BattleModeButton, Difficulty, BattleStart;

	/// <summary>
	/// The empty Loading scene gives scene changes that go through it something to load.
	/// </summary>
	public static void RegisterAssets()
	{
		GameScenes.RegisterPrefabs();
		UnityHost.RegisterScene("Loading", () => { });
	}

	// The menu scene: its controllers, the player card and the equipment / skill panels the card refreshes
	// (only present here: they belong to the character-growth screens).
	public ModesMenu(Action<ModesMenu> panels)
	{
		// The builder runs during the LoadScene call at the end of this constructor, and panels
		// runs last so the story or battle parts can use the card, the canvas and the controllers.
		RegisterAssets();
		UnityHost.RegisterScene("MainMenu", () =>
		{
			Canvas = Ui("Canvas", null).transform;
			Canvas.gameObject.AddComponent<Canvas>();
			var root = new GameObject("Main").transform;
			Save = Add<SaveAndLoad>("SaveAndLoad", root);
			Game = Add<GameMainControl>("GameMainControl", null);
			Fighters = Add<MainCharacterControl>("MainCharacterControl", null);
			Props = Add<MainPropControl>("MainPropControl", null);
			Loader = Add<LoadScene>("LoadScene", null);
			Card = Add<UI_Card>("Card", Canvas);
			Card.cardDataSample = Data("CardSample", Canvas, 5, 1);
			Card.cardData = Data("CardData", Canvas, 9, 2);
			// The card's only clickable object is Full, and it carries a UI_Button.
			Card.cardData.GameObjects = new[] { Clickable(Ui("Full", Canvas)).gameObject };
			Card.cardData.GameObjects[0].AddComponent<UI_Button>();
			var eq = Add<UI_EquipmentSet>("Equipment", root);
			eq.MoneyData = Data("EquipmentMoney", root, 2, 0);
			// Disabling these components stops their Unity per-frame callbacks, while the objects
			// still exist for the card to refresh.
			eq.enabled = false;
			var sk = Add<UI_SkillSet>("Skill", root);
			sk.MoneyData = Data("SkillMoney", root, 2, 0);
			sk.enabled = false;
			panels(this);
		});
		UnityHost.LoadScene("MainMenu");
	}

	public static ModesMenu WithStory() { return new ModesMenu(m => m.BuildStory()); }

	public static ModesMenu WithBattle() { return new ModesMenu(m => m.BuildBattle()); }

	void BuildStory()
	{
		var s = Story = Add<UI_StoryMode>("StoryMode", Canvas);
		StoryModeButton = Clickable(Ui("StoryModeButton", Canvas), s.OpenRefresh);
		var scroll = Add<ScrollRect>("Chapters", s.transform);
		((RectTransform)scroll.transform).sizeDelta = new Vector2(300, 400);
		s.MissionParent = (RectTransform)scroll.transform;
		s.Mission = Ui("Content", null).transform as RectTransform;
		s.Mission.SetParent(scroll.transform);
		s.Mission.gameObject.AddComponent<GridLayoutGroup>();
		// The one chapter built here becomes the template, ChapterObj_Temp, under the grid.
		var chapter = Add<UI_MissionSet>("Chapter", s.Mission);
		s.ChapterObj_Temp = (RectTransform)chapter.transform;
		chapter.LockedObj = Ui("Locked", chapter.transform);
		chapter.Bound = Ui("Bound", chapter.transform);
		chapter.Mission_Objs = new[] { Ui("Info", chapter.transform) };
		chapter.MissionIDText = Add<Text>("ID", chapter.transform);
		chapter.MissionNameText = Add<Text>("Name", chapter.transform);
		chapter.MissionInfoText = Add<Text>("Info", chapter.transform);
		chapter.BackGround = Add<Image>("BackGround", chapter.transform);
		Clickable(Ui("Button", chapter.transform), chapter.UI_MissionGet);

		s.cam = Add<Camera>("Camera", null);
		s.missionMapFirstPos = (RectTransform)Ui("MapsFirst", s.transform).transform;
		s.missionMapTargets = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// A C# for loop shares one variable across its iterations, so without this copy every
			// select lambda would see 4.
			int id = i;
			var map = Add<UI_Mission_Map_Set>("Map" + i, s.transform);
			map.LockedObj = Ui("Locked", map.transform);
			map.Mission_Objs = new[] { Ui("Info", map.transform) };
			map.Map = Add<Image>("Map", map.transform);
			map.CharacterIDIcon = Add<Image>("Enemy", map.transform);
			map.Select = MissionSelect[i] = Clickable(Ui("Select", map.transform), () => s.UI_missionIDSet(id));
			s.missionMapTargets[i] = (RectTransform)Ui("MapTarget" + i, s.transform).transform;
		}
		s.missionData = Data("MissionData", s.transform, 4, 0);
		s.missionMap = Add<Image>("MissionMap", s.transform);
		s.missionMapName = Add<Text>("MissionName", s.transform);
		s.tasks_Obj = new[] { Add<Text>("Task1", s.transform), Add<Text>("Task2", s.transform), Add<Text>("Task3", s.transform) };

		s.characterPoss = Add<Image>("Poss", s.transform);
		s.motorCurve = s.characterPoss.gameObject.AddComponent<UI_MotorCurve>();
		OpenFighters = Clickable(Ui("ChangeFighter", s.transform), s.UI_OpenCharactersList);
		s.characterButton = (RectTransform)OpenFighters.transform;
		s.characterList = (RectTransform)Ui("FighterList", s.transform).transform;
		s.characterIcon = Icon("Fighter", s.characterList).gameObject;
		s.CloseCharactersListButton = Clickable(Ui("CloseFighters", s.transform), s.UI_CloseCharactersList).gameObject;

		s.PropList = (RectTransform)Ui("PropList", s.transform).transform;
		var prop = Icon("Prop", s.PropList);
		prop.Value_int = new int[1];
		prop.Value_String = new string[2];
		prop.UI_Text = new[] { Add<Text>("Num", prop.transform) };
		s.propTemp = prop.gameObject;
		s.ClosePropListButton = Clickable(Ui("CloseProps", s.transform), s.UI_ClosePropList).gameObject;
		for (int i = 0; i < 4; i++)
		{
			int id = i;
			// A carry slot click opens the prop list first and then picks slot id; id is copied
			// per iteration for the same reason as above.
			CarrySlots[i] = Clickable(Ui("Carry" + i, s.transform), () => { s.UI_OpenPropList(); s.UI_GetCarryProp(id); });
			var icon = CarrySlots[i].gameObject.AddComponent<Image>();
			// The slot icon starts fully transparent.
			icon.color = new Color(1, 1, 1, 0);
			s.carryProps[i] = new carryPropDatas { Icon = icon };
		}
		s.BackGroundMask = Ui("Mask", s.transform);
		// The start button carries the UI_Button that the story panel holds as UI_StartGame.
		StoryStart = Clickable(Ui("StartGame", s.transform));
		s.UI_StartGame = StoryStart.gameObject.AddComponent<UI_Button>();
	}

	void BuildBattle()
	{
		Battle = BattleModePanel(Canvas);
		BattleModeButton = Battle.ButtonData_BattleMode.UI_Button[0];
		// The difficulty button is looked up by its child name, so a renamed child makes
		// GetComponent throw here.
		Difficulty = Battle.transform.Find("DifficultyButton").GetComponent<Button>();
		BattleStart = Battle.StartButton.GetComponent<Button>();
	}

	// ---- lookups in the built menu ----

	public Button Find(string name)
	{
		// FindObjectsOfType skips inactive objects, so a hidden button is not found; if two
		// buttons share a name, the one returned is whichever comes first.
		foreach (var button in UnityEngine.Object.FindObjectsOfType(typeof(Button)))
			if (button.name == name) return (Button)button;
		return null;
	}

	public bool Shown(string text)
	{
		// Only an exact, whole-text match on an active Text counts.
		foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
			if (t.text == text) return true;
		return false;
	}

	/// <summary>
	/// Chapter ids are zero-based, while the names start at 1: id 0 finds Chapter_1.
	/// </summary>
	public Button ChapterButton(int id) { return Find("Chapter_" + (id + 1)); }

	/// <summary>
	/// i indexes Battle.Characters, so it must be below that array's length.
	/// </summary>
	public Button BattleSlot(int i) { return Battle.Characters[i].characterButton.button; }

	public Button BattleWeaponSlot(int i) { return Battle.Characters[i].weaponButton.button; }

	// The fighter / weapon icons of the battle list ("C_<i>" / the weapon's name) hold their button as a child.
	public Button ListIcon(string name)
	{
		// The icon's own name is matched through its parent, so the first active button under an
		// object with that name is returned.
		foreach (Button button in UnityEngine.Object.FindObjectsOfType(typeof(Button)))
			if (button.transform.parent && button.transform.parent.name == name) return button;
		return null;
	}
}
