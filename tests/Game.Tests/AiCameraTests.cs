using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AiCameraTests : HostTest
{
	// A battle against the AI at the menu's difficulty, with the strike data on the fighters.
	static MainControl AiRound(string difficulty, System.Action scene = null)
	{
		FightScene.Register(scene);
		AiCameraScene.Punches();
		FightScene.Menu(0, 2, "", "").Difficulty = difficulty;
		FightScene.StartRound();
		return FightScene.Main;
	}

	// The enemy's AI, set from the menu's difficulty, walks up to the idle player and beats them (within 30 s of
	// its random choices); CloseAI stops it.
	[Fact]
	public void EnemyAiBeatsTheIdlePlayerUntilClosed()
	{
		// A fixed seed makes the AI's choices the same every run.
		UnityHost.SeedRandom(1);
		var main = AiRound("最难");
		var enemy = main.Enemy_01Data.ai;
		var health = main.Player_01Data.characterData;
		Assert.Equal(AIModes.Free, enemy.AIMode);
		Assert.Equal(AI_Levels.VeryHard, enemy.AI_Level);
		// At most 120 × 0.25 s = 30 s, ending as soon as the player's health drops below 100.
		for (int i = 0; i < 120 && health.Healthy == 100; i++)
			UnityHost.Seconds(0.25f);
		Assert.True(health.Healthy < 100);

		main.GetComponent<AIControl>().CloseAI();
		// The 2 s wait lets any strike already under way land before the health is read. After
		// that, 5 s must pass with no change.
		UnityHost.Seconds(2f);
		int closed = health.Healthy;
		UnityHost.Seconds(5f);
		Assert.Equal(AIModes.OnlyIdle, enemy.AIMode);
		Assert.Equal(closed, health.Healthy);
		NoScriptErrors();
	}

	// With the scene's ifNav the enemy's move target follows a NavMeshAgent that walks to its slot by the player.
	// Seeded: on some of the AI's random choices the enemy's punch knocks the player away from the agent's last destination.
	[Fact]
	public void EnemyWalksBehindItsNavMeshAgent()
	{
		UnityHost.SeedRandom(1);
		var main = AiRound("简单", () => Object.FindObjectOfType<AIControl>().ifNav = true);
		var agent = GameObject.Find("AI_MoveTarget_Nav").GetComponent<NavMeshAgent>();
		float closest = float.MaxValue;
		// 40 × 0.25 s = 10 s. The closest approach is tracked, not the final distance, because a
		// punch can knock the player away.
		for (int i = 0; i < 40; i++)
		{
			UnityHost.Seconds(0.25f);
			closest = System.Math.Min(closest, (main.Enemy_01Data.Character.position - main.Player_01Data.Character.position).magnitude);
		}
		Assert.True(closest < 4f);
		// The agent's last destination must lie within 1.5 m of the player.
		Assert.True((agent.destination - main.Player_01Data.Character.position).magnitude < 1.5f);
		NoScriptErrors();
	}

	// Easy attack takes the player's school combos as attack buttons (散打: AAA, ABC, AD); RightArrow starts the first hit.
	[Fact]
	public void EasyAttackPlaysTheSchoolsCombos()
	{
		FightScene.Register(AiCameraScene.EasyAttack);
		FightScene.Menu(1, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		var player = FightScene.Main.Player_01Data;
		var easy = Object.FindObjectOfType<EasyAttack>();
		// The digits follow the letters in the comment above: 1 is A, 2 is B, 3 is C, 4 is D.
		Assert.Equal(new[] { "111", "123", "14" }, easy.attackNormalStatesInfo);
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Frame(2);
		Assert.Equal(3000, player.characterLogic.allAnimationsList.PlayID);
		NoScriptErrors();
	}

	static CharacterControls TouchRound()
	{
		// The platform is set before the scene is built, so the round starts with Android as its
		// platform.
		UnityHost.SetPlatform(RuntimePlatform.Android);
		FightScene.Register(AiCameraScene.TouchButtons);
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		return FightScene.Main.Player_01Data;
	}

	/// <summary>
	/// PlayIDs used below: 2001 is a stick move, 2002 a sprint, and 3000/3100/3200/3300 the plain,
	/// add, up and down attacks.
	/// </summary>
	static int Playing(CharacterControls fighter) { return fighter.characterLogic.allAnimationsList.PlayID; }

	static Button Touch(string name) { return GameObject.Find("Canvas/TouchControl/" + name).GetComponent<Button>(); }

	// The stick moves the player; Attack picks the plain, add, up or down attack by the stick's angle; Lock, Sprint,
	// Defense and Interact reach the player's controller.
	[Fact]
	public void TouchStickAndButtonsDriveThePlayer()
	{
		var player = TouchRound();
		var touch = Object.FindObjectOfType<TouchControl>();
		var start = player.Character.position;
		AiCameraScene.Stick(0, 50);
		UnityHost.Frame(30);
		Assert.Equal(2001, Playing(player));
		Assert.True((player.Character.position - start).magnitude > 1f);
		AiCameraScene.Stick(0, 0);
		UnityHost.Frame(5);

		// (0, 0) releases the stick, which gives the plain attack. (40, 10) leans mostly sideways
		// for the add attack. (10, 40) and (10, -40) lean up and down.
		float[][] sticks = { new float[] { 0, 0 }, new float[] { 40, 10 }, new float[] { 10, 40 }, new float[] { 10, -40 } };
		int[] ids = { 3000, 3100, 3200, 3300 };
		for (int i = 0; i < ids.Length; i++)
		{
			AiCameraScene.Stick(sticks[i][0], sticks[i][1]);
			Assert.True(UnityHost.Click(Touch("Attack")));
			UnityHost.Frame(2);
			Assert.Equal(ids[i], Playing(player));
			AiCameraScene.Stick(0, 0);
			// The 1.5 s lets each attack end, so the next tap starts its own clip.
			UnityHost.Seconds(1.5f);
		}

		Assert.True(UnityHost.Click(Touch("Lock")));
		UnityHost.Frame();
		Assert.True(player.controller.Button.Lock);
		// Once the lock is on, the lock image shows opaque white.
		Assert.Equal(new Color(1, 1, 1, 1), touch.moveLock.color);
		AiCameraScene.Stick(0, 50);
		touch.UI_Sprint(true);
		UnityHost.Frame(3);
		Assert.Equal(2002, Playing(player));
		touch.UI_Sprint(false);
		AiCameraScene.Stick(0, 0);
		UnityHost.Seconds(1f);
		Assert.True(UnityHost.Click(Touch("Defense")));
		UnityHost.Frame();
		Assert.Equal(CharacterStates.Defense, player.characterLogic.CharacterState);
		UnityHost.Seconds(1.5f);
		Assert.True(UnityHost.Click(Touch("Interact")));
		UnityHost.Frame();
		Assert.Equal(CharacterStates.Interact, player.characterLogic.CharacterState);
		NoScriptErrors();
	}

	// The special buttons open at 50 / 100 power and close while the player is down.
	[Fact]
	public void SpecialButtonsFollowPowerAndState()
	{
		var player = TouchRound();
		// At zero power the Special button takes no click.
		Assert.False(UnityHost.Click(Touch("Special")));
		player.characterData.Power = 50;
		UnityHost.Frame();
		// At 50 power Special opens but SpecialAdd, which needs 100, stays closed.
		Assert.True(Touch("Special").interactable);
		Assert.False(Touch("SpecialAdd").interactable);
		player.characterData.Power = 100;
		UnityHost.Frame();
		Assert.True(UnityHost.Click(Touch("SpecialAdd")));
		// Abnormal puts the player down, which closes the attack and special buttons.
		player.characterLogic.CharacterMainState = CharacterMainStates.Abnormal;
		UnityHost.Frame();
		Assert.False(Touch("Attack").interactable);
		Assert.False(Touch("SpecialAdd").interactable);
		NoScriptErrors();
	}

	static Vector3 At(string camera) { return GameObject.Find(camera).transform.position; }

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Positions count as equal within 0.2 m.
		Assert.True((expected - actual).magnitude < 0.2f, expected + " != " + actual);
	}

	// MainControl hands MainPlayer to every rig; after the player runs back and stops, the followers sit at their
	// offsets (where no clamp holds them) and the framing rigs look at the middle of the player and the enemy.
	[Fact]
	public void CameraRigsFollowAndFrameThePlayer()
	{
		FightScene.Register(AiCameraScene.Cameras);
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		var player = FightScene.Main.Player_01Data.Character;
		var enemy = FightScene.Main.Enemy_01Data.Character;
		UnityHost.PressKey(KeyCode.S);
		UnityHost.Seconds(2f);
		UnityHost.ReleaseKey(KeyCode.S);
		UnityHost.Seconds(4f);
		var p = player.position;
		// Each follower keeps its own offset from the player. Rig 01, for example, sits at (0,
		// 2.5, +2). The arcade rig follows only in x, at a fixed z of 5.
		Near(new Vector3(p.x, 2.5f, p.z + 2), At("Camera_01"));
		Near(new Vector3(p.x - 0.5f, 2, p.z + 5), At("Camera_03"));
		Near(new Vector3(p.x - 3, 2, p.z + 1), At("Camera_04"));
		Near(new Vector3(p.x - 3.5f, 2.5f, p.z - 1.5f), At("Camera_06"));
		Near(new Vector3(p.x, 4, 5), At("Camera_Arcade"));
		var middle = (p + enemy.position) * 0.5f + Vector3.up;
		foreach (var name in new[] { "Camera_02", "Camera_05" })
		{
			var cam = GameObject.Find(name).transform;
			Assert.True(Vector3.Angle(cam.forward, middle - cam.position) < 2f);
			// The framing rigs stay at a height of 2, checked to 3 decimals.
			Assert.Equal(2f, cam.position.y, 3);
		}
		var wide = GameObject.Find("Camera_05").transform;
		// Both fighters must fall within 30° of the wide rig's view direction.
		Assert.True(Vector3.Angle(wide.forward, p - wide.position) < 30f && Vector3.Angle(wide.forward, enemy.position - wide.position) < 30f);
		Assert.InRange(At("Camera_02").x, -5.5f, 3f);
		Assert.InRange(At("Camera_02").z, -0.15f, 3.5f);
		NoScriptErrors();
	}

	// CameraSpecialEffectSystem: inside the player's clip window the effect takes the camera from rig 01 (pan and shake),
	// after it the rig follows again.
	[Fact]
	public void CameraShakesInTheClipsEffectWindow()
	{
		FightScene.Register(AiCameraScene.Cameras);
		var clip = FightScene.Anim((Transform)Resources.Load("Characters/1_李龙", typeof(Transform)), 3000);
		var effect = clip.gameObject.AddComponent<CALMEVIO_CameraEffect>();
		UnityHost.CallEditorMethod(effect, "Reset");
		effect.EffectMin = 0.2f;
		effect.EffectMax = 0.6f;
		effect.CameraEffectData.HorizontalMove = true;
		effect.CameraEffectData.HorizontalMoveSpeed = 2;
		effect.CameraEffectData.VerticalShake = new ShakeData { times = "@0.3#", time = 0.3f, speed = 5, length = 10 };
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		// The 3 s lets the rig settle before its resting position is taken.
		UnityHost.Seconds(3f);
		var rig = Object.FindObjectOfType<CameraControl_Screen_01>();
		var system = rig.GetComponent<CameraSpecialEffectSystem>();
		var rest = rig.transform.position;

		UnityHost.TapKey(KeyCode.RightArrow);
		// The 0.4 s after the tap is chosen to fall between EffectMin 0.2 and EffectMax 0.6.
		UnityHost.Seconds(0.4f);
		Assert.True(system.Enabled);
		Assert.False(rig.Enabled);
		Assert.True(system.CameraEffectData.VerticalShake.time > 0);
		Assert.True((rig.transform.position - rest).magnitude > 0.2f);
		// By now the effect window is well past, so the rig should be back at rest.
		UnityHost.Seconds(3f);
		Assert.False(system.Enabled);
		Near(rest, rig.transform.position);
		NoScriptErrors();
	}

	// MainCameraFollow keeps behind MainPlayer inside its clamps; CharacterCamera frames MainPlayer and the enemy.
	[Fact]
	public void FollowAndCharacterCamerasTrackMainPlayer()
	{
		FightScene.Register();
		AiCameraScene.RegisterCameraDemo();
		Application.LoadLevel("CameraDemo");
		var player = GameObject.Find("MainPlayer").transform;
		UnityHost.PressKey(KeyCode.D);
		UnityHost.Seconds(2f);
		UnityHost.ReleaseKey(KeyCode.D);
		UnityHost.Seconds(4f);
		var p = player.position;
		Near(new Vector3(p.x, 2.5f, p.z + 2), At("FollowCamera"));
		var cam = GameObject.Find("CharacterCamera").transform;
		var enemy = GameObject.Find("Enemy_01").transform.position;
		Assert.True(Vector3.Angle(cam.forward, (p + enemy) * 0.5f + Vector3.up - cam.position) < 2f);
		Assert.True(Vector3.Angle(cam.forward, p - cam.position) < 30f && Vector3.Angle(cam.forward, enemy - cam.position) < 30f);
		NoScriptErrors();
	}

	// The rigs with their Limit switch off (limits left at zero) follow a target away from the map's origin.
	[Fact]
	public void RigsWithoutLimitFollowAnywhere()
	{
		Transform target = null;
		UnityHost.Build(() =>
		{
			target = Make("Target").transform;
			target.position = new Vector3(5, 0, 5);
			Make<CameraControl_Screen_01>("Camera_01").Target = target;
			Make<MainCameraFollow>("FollowCamera").Target = target;
		});
		UnityHost.Seconds(3f);
		// The target is at (5, 0, 5), so the rig lands at (5, 2.5, 7): the same (0, 2.5, +2)
		// offset, with zero limits not pinning it to the origin.
		Near(new Vector3(5, 2.5f, 7), At("Camera_01"));
		Near(new Vector3(5, 2.5f, 7), At("FollowCamera"));
		NoScriptErrors();
	}

	// Camera_Regist_Move, once started, flies to its move target, stops there and tells Closed once.
	[Fact]
	public void RegistCameraStopsAtItsMoveTargetAndClosesOnce()
	{
		Camera_Regist_Move move = null;
		int closed = 0;
		UnityHost.Build(() =>
		{
			move = Make<Camera_Regist_Move>("RegistCamera");
			move.Target = Make("Player").transform;
			move.MoveTarget = Make("MoveTarget").transform;
			move.MoveTarget.position = new Vector3(0, 1, -3);
			move.Closed.AddListener(() => closed++);
		});
		move.UI_BejinMove();
		UnityHost.Seconds(8f);
		// Over 8 s, Closed fires exactly once, not again after the camera stops.
		Assert.Equal(1, closed);
		Near(move.MoveTarget.position, move.transform.position);
		NoScriptErrors();
	}

	// Easy attack on a felled enemy picks its next combo among the school's ground combos (here more of them than the
	// standing ones); when the enemy stands again mid-attack the standing combos take over.
	[Fact]
	public void EasyAttackTurnsToTheStandingCombosWhenTheEnemyRises()
	{
		UnityHost.SeedRandom(1);
		FightScene.Register(AiCameraScene.EasyAttack);
		FightScene.Menu(1, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		var easy = Object.FindObjectOfType<EasyAttack>();
		var enemy = FightScene.Main.Enemy_01Data.characterLogic;
		// Five single-hit ground combos against the school's three standing ones.
		easy.attackAbnormalStatesInfo = new[] { "1", "1", "1", "1", "1" };
		enemy.CharacterMainState = CharacterMainStates.Abnormal;
		UnityHost.TapKey(KeyCode.RightArrow);
		// Waits at most 20 frames.
		for (int i = 0; i < 20 && easy.MainState < 3; i++)
			UnityHost.Frame();
		Assert.True(easy.MainState >= 3);
		// The enemy stands again while the attack is still running.
		enemy.CharacterMainState = CharacterMainStates.Normal;
		UnityHost.Frame();
		Assert.Equal(CharacterStates.Attack, FightScene.Main.Player_01Data.characterLogic.CharacterState);
		NoScriptErrors();
	}
}
