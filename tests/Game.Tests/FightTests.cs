using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : HostTest
{
	// Battle mode 1Vs1 from the menu's GameMainControl: Mission1 builds both fighters at their start points, teamed,
	// armed (李龙 is fighter 0, the id the unused slots hold), AI at the chosen difficulty and data on.
	[Fact]
	public void BattleModeBuildsTheFightersAndStartsTheRound()
	{
		FightScene.Register();
		// Menu ids index Fighters: 0 is 李龙 and 2 is 王凤, as asserted below.
		FightScene.Menu(0, 2, "木棍", "匕首").Difficulty = "超难";
		FightScene.StartRound();

		var main = FightScene.Main;
		var player = GameObject.Find("MainPlayer");
		var enemy = GameObject.Find("Enemy_01");
		Assert.Equal("李龙", player.GetComponent<CharacterSummary>().Name);
		Assert.Equal("王凤", enemy.GetComponent<CharacterSummary>().Name);
		// Enemy_01's start point as BuildMission1 places it.
		Assert.Equal(new Vector3(0, 0, 3), enemy.transform.position);
		Assert.Equal("Enemy", main.Enemy_01Data.attack.MessageSend.tag);
		Assert.Equal("Player", main.Enemy_01Data.beaten.OtherSideTag);
		Assert.True(main.Enemy_01Data.weapon.HasWeapon);
		Assert.True(main.Player_01Data.weapon.HasWeapon);
		Assert.Equal(AI_Levels.VeryHard, main.Enemy_01Data.ai.AI_Level);
		Assert.Equal(AIModes.Disabled, main.Player_01Data.ai.AIMode);
		// On a desktop platform, the PC control drives player 1's Controller.
		Assert.Same(main.Player_01Data.controller, main.GetComponentInChildren<PCControl>().controller);
		Assert.Contains("设置了数据", UnityHost.Log);
		NoScriptErrors();
	}

	// The designer left MainControl set for 2Vs2 in the editor; the menu's 1Vs1 builds only its two fighters.
	[Fact]
	public void SmallerModeBuildsOnlyItsFighters()
	{
		FightScene.Register(() =>
		{
			// Reset runs after the mode changes, so MainControl's editor state matches 2Vs2 before
			// the menu's 1Vs1 is applied.
			FightScene.Main.CharactersVSMode = "2Vs2";
			UnityHost.CallEditorMethod(FightScene.Main, "Reset");
		});
		FightScene.Menu(0, 2, "", "");
		FightScene.StartRound();

		Assert.NotNull(GameObject.Find("MainPlayer"));
		Assert.Null(GameObject.Find("SecondPlayer"));
		Assert.Null(FightScene.Main.Enemy_02);
		// Only two fighters in the scene: the player and Enemy_01.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(CharacterSummary)).Length);
		NoScriptErrors();
	}

	// A network battle: the enemy is not moved by AI, so nothing but the keys acts.
	static MainControl Round()
	{
		FightScene.Register();
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		return FightScene.Main;
	}

	static int Playing(CharacterControls fighter)
	{
		return fighter.characterLogic.allAnimationsList.PlayID;
	}

	// W/A/S/D run, arrows attack (3000/3100/3200/3300), E locks on the enemy, LeftShift sprints, Q defends.
	[Fact]
	public void KeyboardDrivesThePlayer()
	{
		var main = Round();
		var player = main.Player_01Data;
		var start = player.Character.position;
		UnityHost.PressKey(KeyCode.W);
		UnityHost.Frame(30);
		Assert.Equal(CharacterStates.Move, player.characterLogic.CharacterState);
		// 2001 is the Move behaviour, Move_List, clip 1.
		Assert.Equal(2001, Playing(player));
		Assert.True(player.Character.GetComponent<Animation>().IsPlaying(FightScene.Anim(player.Character, 2001).Anim.name));
		Assert.True((player.Character.position - start).magnitude > 1f);
		UnityHost.ReleaseKey(KeyCode.W);
		UnityHost.Frame(5);

		// Attack behaviour, first clip of lists 0 to 3: Normal, Add, Up and Down.
		int[] ids = { 3000, 3100, 3200, 3300 };
		KeyCode[] keys = { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow };
		for (int i = 0; i < keys.Length; i++)
		{
			UnityHost.TapKey(keys[i]);
			UnityHost.Frame(2);
			Assert.Equal(ids[i], Playing(player));
			// 1.5 s is longer than the 1 s clip, so the fighter is back in Idle.
			UnityHost.Seconds(1.5f);
			Assert.Equal(CharacterStates.Idle, player.characterLogic.CharacterState);
		}

		UnityHost.TapKey(KeyCode.E);
		Assert.True(player.controller.Button.Lock);
		Assert.Equal("Enemy_01", player.target.Target.character.name);

		UnityHost.PressKey(KeyCode.LeftShift);
		UnityHost.Frame(3);
		// 2002 is Move_List clip 2, the sprint.
		Assert.Equal(2002, Playing(player));
		UnityHost.ReleaseKey(KeyCode.LeftShift);
		UnityHost.Seconds(1f);
		UnityHost.TapKey(KeyCode.Q);
		UnityHost.Frame();
		Assert.Equal(CharacterStates.Defense, player.characterLogic.CharacterState);
		NoScriptErrors();
	}

	// PlayID 3000 plays the Attack list's first clip; its windows and "over" follow the clip time, its timed event
	// fires once per play, and its PosZ curve moves the fighter through CharacterController.Move.
	[Fact]
	public void AttackClipPlaysItsWindowsEventAndRootMotion()
	{
		FightScene.Register();
		// The prefab template is edited before the round, so the fighter spawned from it carries
		// the curve and the event.
		var template = FightScene.Anim(((Transform)Resources.Load("Characters/1_李龙", typeof(Transform))), 3000);
		// PosZ rises from 0 to 2 over the 1 s clip, so one full play moves z by 2.
		template.Anim.AnimCurveDate.PosZ = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2));
		template.gameObject.AddComponent<CALMEVIO_AnimEvents>().AnimEvents = new[] { new animEvent { name = "出拳", time = 0.5f } };
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		var player = FightScene.Main.Player_01Data;
		var anim = player.attack.NormalAttack.Anims[0];
		int fired = 0;
		anim.GetComponent<CALMEVIO_AnimEvents>().AnimEvents[0].@event.AddListener(() => fired++);
		float z = player.Character.position.z;

		UnityHost.TapKey(KeyCode.RightArrow);
		// At 0.3 s, window [1] (0.1–0.5) is open, while window [0] (0.5–0.9) and the event at 0.5
		// are still ahead.
		UnityHost.Seconds(0.3f);
		Assert.Equal(1, anim.Anim.playing);
		Assert.Equal(1, anim.Anim.playState[1].state);
		Assert.Equal(0, anim.Anim.playState[0].state);
		Assert.Equal(0, fired);
		// At 0.7 s in total, window [0] is open and the event has fired once.
		UnityHost.Seconds(0.4f);
		Assert.Equal(1, anim.Anim.playState[0].state);
		Assert.Equal(1, fired);
		// At 1.2 s the clip is over and the event has not fired a second time.
		UnityHost.Seconds(0.5f);
		Assert.Equal(1, fired);
		Assert.Equal(z + 2, player.Character.position.z, 1);
		Assert.Equal(CharacterStates.Idle, player.characterLogic.CharacterState);

		UnityHost.TapKey(KeyCode.RightArrow);
		// A second play fires the event again, so the count is per play.
		UnityHost.Seconds(1.2f);
		Assert.Equal(2, fired);
		NoScriptErrors();
	}

	// Story mode: the mission's fighters from StoryMission data; the round starts only once the dialog is skipped.
	[Fact]
	public void StoryModeStartsAfterTheDialog()
	{
		FightScene.Register();
		var game = FightScene.Menu(0, 0, "", "");
		game.GameMode = "剧情模式";
		// MainCharacterID 1 gives 赵虎 (Fighters[1]), whereas mission characterIDs count from 1,
		// hence the -1 below.
		game.MainCharacterID = 1;
		game.StoryMission_MissionID = 1;
		FightScene.StartRound();
		var main = FightScene.Main;
		// Mission index 1 matches StoryMission_MissionID = 1.
		var mission = game.StoryMissions[0]._missions[1];
		Assert.Equal("赵虎", main.Player_01Data.characterLogic.GetComponent<CharacterSummary>().Name);
		Assert.Equal(FightScene.Fighters[mission.Enemy_01.characterID - 1], main.Enemy_01Data.Character.GetComponent<CharacterSummary>().Name);
		// The enemy's AI stays disabled until the dialog is skipped.
		Assert.Equal(AIModes.Disabled, main.Enemy_01Data.ai.AIMode);

		Assert.True(UnityHost.Click(GameObject.Find("Canvas/Dialog/Skip").GetComponent<UnityEngine.UI.Button>()));
		UnityHost.Frame(3);
		Assert.Equal(AIModes.Free, main.Enemy_01Data.ai.AIMode);
		Assert.True(GameObject.Find("Canvas/TouchControl").activeSelf);
		NoScriptErrors();
	}

	// The handle, swapped in from the pause panel on a touch device, drives the same Controller.
	[Fact]
	public void HandleTakesOverTheTouchController()
	{
		// On Android the PC control is left without a controller.
		UnityHost.SetPlatform(RuntimePlatform.Android);
		var player = Round().Player_01Data;
		Assert.Null(FightScene.Main.GetComponentInChildren<PCControl>().controller);
		// The order matters: open pause, choose the handle, then continue.
		Assert.True(UnityHost.Click(GameObject.Find("Canvas/PauseButton").GetComponent<UnityEngine.UI.Button>()));
		Assert.True(UnityHost.Click(GameObject.Find("Canvas/Pause/Handle").GetComponent<UnityEngine.UI.Button>()));
		Assert.True(UnityHost.Click(GameObject.Find("Canvas/Pause/Continue").GetComponent<UnityEngine.UI.Button>()));
		Assert.Same(player.controller, Object.FindObjectOfType<HandleControl>().controller);
		UnityHost.PressKey(KeyCode.D);
		UnityHost.Frame(10);
		Assert.Equal(2001, Playing(player));
		NoScriptErrors();
	}

	// An emergency task (TemporaryTask) builds its mission's fighters and weapons as MainControl wakes.
	[Fact]
	public void TemporaryTaskBuildsItsMission()
	{
		FightScene.Register();
		// DontDestroyOnLoad keeps the task alive through the load of Mission1, and Enabled is set
		// before the load.
		UnityHost.Build(() => Object.DontDestroyOnLoad(new GameObject("TemporaryTask").AddComponent<TemporaryTask>().gameObject));
		UnityHost.Frame();
		var task = Object.FindObjectOfType<TemporaryTask>();
		task.Enabled = true;
		FightScene.StartRound();
		var main = FightScene.Main;
		Assert.Equal(FightScene.Fighters[task.Missions[0].Enemy_01.characterID - 1], main.Enemy_01Data.Character.GetComponent<CharacterSummary>().Name);
		Assert.True(main.Enemy_01Data.weapon.HasWeapon);
		NoScriptErrors();
	}

	// The designer's SetAnimName names the attack and interaction lists as GetAnimList / GetWeaponAnimList look for them:
	// behaviours added afresh (Reset, GetAnimList) find the plain, weapon and interaction lists.
	[Fact]
	public void SetAnimNameKeepsTheListsFound()
	{
		FightScene.Register();
		var fighter = (Transform)Resources.Load("Characters/1_李龙", typeof(Transform));
		var attack = fighter.GetComponentInChildren<_Attack>();
		var interact = fighter.GetComponentInChildren<_Interact>();
		UnityHost.CallEditorMethod(attack, "SetAnimName");
		UnityHost.CallEditorMethod(interact, "SetAnimName");
		// Fresh components go on the same objects, so they search the same lists the renamed ones
		// use.
		var freshAttack = attack.gameObject.AddComponent<_Attack>();
		var freshInteract = interact.gameObject.AddComponent<_Interact>();
		UnityHost.CallEditorMethod(freshAttack, "Reset");
		UnityHost.CallEditorMethod(freshInteract, "GetAnimList");
		Assert.Same(attack.NormalAttack.AnimList, freshAttack.NormalAttack.AnimList);
		Assert.Same(attack.Weapon_Long_NormalAttack.AnimList, freshAttack.Weapon_Long_NormalAttack.AnimList);
		Assert.Same(attack.Weapon_Short_AddAttack.AnimList, freshAttack.Weapon_Short_AddAttack.AnimList);
		Assert.Same(interact.ReadyAnim, freshInteract.ReadyAnim);
		Assert.Same(interact.WeaponsAnims, freshInteract.WeaponsAnims);
	}

	// A fighter whose designer left the up-wall attack list empty still punches.
	[Fact]
	public void PunchWithoutAnUpWallList()
	{
		FightScene.Register();
		((Transform)Resources.Load("Characters/1_李龙", typeof(Transform))).GetComponentInChildren<_Attack>().UpWallAttack.AnimList = null;
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Frame(2);
		Assert.Equal(3000, Playing(FightScene.Main.Player_01Data));
		NoScriptErrors();
	}

	// E with no one else in the scene to lock on: the lock holds and nothing breaks.
	[Fact]
	public void LockWithNoOneElseInTheScene()
	{
		FightScene.Register();
		// Dojo holds one fighter and no MainControl, so there is no one to lock on.
		UnityHost.RegisterScene("Dojo", () =>
		{
			new GameObject("WeaponEasyCollider").AddComponent<WeaponEasyCollider>();
			var fighter = (Transform)Object.Instantiate((Transform)Resources.Load("Characters/1_李龙", typeof(Transform)));
			new GameObject("PC Control").AddComponent<PCControl>().controller = fighter.GetComponent<Controller>();
		});
		Application.LoadLevel("Dojo");
		UnityHost.TapKey(KeyCode.E);
		UnityHost.Frame(3);
		Assert.True(Object.FindObjectOfType<Controller>().Button.Lock);
		NoScriptErrors();
	}

	// 1Vs3 with Enemy_02 dead: the player's target is the nearest live enemy, not Enemy_03 listed after the dead one; lifted
	// off the ground (as the up-wall attack lifts) the ground target (TargetSort) is chosen the same way.
	[Fact]
	public void NearestLiveEnemyIsTargetedPastADeadOne()
	{
		FightScene.Register();
		var game = FightScene.Menu(0, 2, "", "");
		game.UseNetwork = true;
		game.CharactersVSMode = "1Vs3";
		FightScene.StartRound();
		var main = FightScene.Main;
		var target = main.Player_01Data.target;
		// Health 0 counts as dead.
		main.Enemy_02Data.characterData.Healthy = 0;
		UnityHost.Frame();
		Assert.Equal("Enemy_01", target.Target.character.name);
		main.Player_01Data.characterLogic.CharacterCollider.AddUpForceWold(0, 2.2f, 0.25f);
		UnityHost.Frame(5);
		Assert.Equal("Enemy_01", target.TargetSort.character.name);
		NoScriptErrors();
	}

	// A clip that turns the root (R_Rot), playing alone, turns the body bone (Bip001) by its rotation curves.
	[Fact]
	public void RootTurningClipTurnsTheBody()
	{
		FightScene.Register();
		var idle = FightScene.Anim((Transform)Resources.Load("Characters/1_李龙", typeof(Transform)), 0).Anim;
		idle.R_Rot = true;
		// (0, 0.7071, 0, 0.7071) is a 90° turn about y, because 0.7071 ≈ sin 45° = cos 45°.
		idle.AnimCurveDate.RotY = new AnimationCurve(new Keyframe(0, 0.7071f), new Keyframe(1, 0.7071f));
		idle.AnimCurveDate.RotW = new AnimationCurve(new Keyframe(0, 0.7071f), new Keyframe(1, 0.7071f));
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		var player = FightScene.Main.Player_01Data.Character;
		// The body bone must sit within 1° of the root turned 90° about y.
		Assert.True(Quaternion.Angle(player.rotation * Quaternion.Euler(0, 90, 0), player.Find("Bip001").rotation) < 1f);
		NoScriptErrors();
	}
}
