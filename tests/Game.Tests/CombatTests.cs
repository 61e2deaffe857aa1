using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : HostTest
{
	static CharacterData Data(CharacterControls fighter) { return fighter.Character.GetComponent<CharacterData>(); }

	static int Playing(CharacterControls fighter) { return fighter.characterLogic.allAnimationsList.PlayID; }

	// The opponent's controller pressed for one frame, as its AI or network input does.
	static void Opponent(CharacterControls enemy, System.Action<Controller, bool> press)
	{
		press(enemy.controller, true);
		UnityHost.Frame();
		press(enemy.controller, false);
	}

	// The punch's window puts the message sphere on the fist; the enemy takes the hit by UnderworldData's formula
	// (1 + attack 300 x 0.01 - defence x 0.01), gains power, the attacker gains power and a combo.
	[Fact]
	public void PunchHurtsTheEnemyInReach()
	{
		CombatScene.Register();
		var game = FightScene.Menu(0, 2, "", "");
		game.UseNetwork = true;
		var world = game.gameObject.AddComponent<UnderworldData>();
		FightScene.StartRound();
		// Set once the round has started, before the punch. The blow costs 1 + 300 x 0.01 - 12 x
		// 0.01 = 3.88, which leaves 100 - 3.88 = 96.
		world.PlayerValue.Attack = 300;
		var main = FightScene.Main;
		var player = main.Player_01Data;
		var enemy = main.Enemy_01Data;

		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Seconds(0.5f);
		Assert.Equal(CharacterStates.Beaten, enemy.characterLogic.CharacterState);
		Assert.Equal(4000, Playing(enemy));
		Assert.Equal(12, world.CharacterValue.Defense);
		Assert.Equal(96, Data(enemy).Healthy);
		Assert.Equal(5, Data(enemy).Power);
		Assert.Equal(5, Data(player).Power);
		Assert.Equal(1, Data(player).Combo);
		NoScriptErrors();
	}

	// A heavy blow fells the enemy: its clip lays him on his back (Ground_Lie, lying idle 1). At 0 health he dies once
	// down and two seconds later his logic stops (1Vs2: the other enemy keeps the round going).
	[Fact]
	public void HeavyBlowFellsAndTheLastBlowKills()
	{
		CombatScene.Register();
		var game = FightScene.Menu(0, 2, "", "");
		game.UseNetwork = true;
		// With two enemies the round goes on after this one dies, so his logic can be seen to
		// stop.
		game.CharactersVSMode = "1Vs2";
		FightScene.StartRound();
		var enemy = FightScene.Main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.LeftArrow);
		UnityHost.Seconds(0.5f);
		Assert.Equal(4002, Playing(enemy));
		UnityHost.Seconds(1.5f);
		Assert.Equal(CharacterIdleStates.Ground_Lie, enemy.characterLogic.CharacterIdleState);
		Assert.Equal(1, Playing(enemy));

		// One health left, so the next punch kills him. Health stops at 0 and does not go
		// negative.
		Data(enemy).Healthy = 1;
		UnityHost.TapKey(KeyCode.RightArrow);
		// Long enough to lie down and then wait the two seconds before the logic is switched off.
		UnityHost.Seconds(4f);
		Assert.Equal(0, Data(enemy).Healthy);
		Assert.Equal(CharacterStates.Die, enemy.characterLogic.CharacterState);
		Assert.False(enemy.characterLogic.enabled);
		Assert.Contains("关闭了逻辑", UnityHost.Log);
		NoScriptErrors();
	}

	// Props: the punch's sphere breaks a crate (Damage: hidden, pieces shown, merged once its clip ends) and shakes a sign (HitEffect).
	[Fact]
	public void PunchBreaksACrateAndShakesASign()
	{
		// The enemy stands at z 3, out of reach, so only the props take the punch.
		CombatScene.Round(CombatScene.Props, 3);
		var crate = (Damage)Object.FindObjectOfType(typeof(Damage));
		var sign = (HitEffect)Object.FindObjectOfType(typeof(HitEffect));
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Seconds(0.4f);
		Assert.False(crate.Enabled);
		Assert.False(crate.GetComponent<BoxCollider>().enabled);
		Assert.False(crate.Render.enabled);
		Assert.Equal(0, crate.Child.transform.localPosition.y);
		Assert.NotEqual(0, sign.child.localEulerAngles.y);
		UnityHost.Seconds(1f);
		Assert.Contains("合并了Damage", UnityHost.Log);
		Assert.Equal(Quaternion.identity, sign.child.rotation);
		NoScriptErrors();
	}

	// The crate's GetAnimation takes its pieces' object as the broken part (hidden until it breaks); StartDamage
	// from code breaks it as a blow does: off, pieces shown, merged once its clip ends.
	[Fact]
	public void CrateFindsItsPiecesAndBreaksFromCode()
	{
		// GetAnimation runs inside the scene callback, before the round starts. It moves the
		// pieces to local y 500 until the crate breaks.
		CombatScene.Round(() => { CombatScene.Props(); UnityHost.CallEditorMethod(Object.FindObjectOfType<Damage>(), "GetAnimation"); }, 3);
		var crate = Object.FindObjectOfType<Damage>();
		Assert.Equal(("Pieces", 500f), (crate.Child.name, crate.Child.transform.localPosition.y));
		crate.StartDamage();
		UnityHost.Seconds(0.2f);
		Assert.Equal((false, 0f), (crate.Enabled, crate.Child.transform.localPosition.y));
		UnityHost.Seconds(1f);
		Assert.Contains("合并了Damage", UnityHost.Log);
		NoScriptErrors();
	}

	// Q defends; a blocked blow takes no health and gives 5 + 7 power; the fifth block in a row counters (5112 / 5212) in a moment of slow time.
	[Fact]
	public void FiveBlocksCounter()
	{
		var main = CombatScene.Round();
		var player = main.Player_01Data;
		var enemy = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.Q);
		for (int i = 0; i < 4; i++)
		{
			// Frames between the blows let each attack finish, so every blow counts as a separate
			// block.
			Opponent(enemy, (c, down) => c.Input_NormalAttack(down));
			UnityHost.Frame(62);
		}
		Assert.Equal(CharacterStates.Defense, player.characterLogic.CharacterState);
		Assert.Equal(100, Data(player).Healthy);
		// Four blocks at 5 + 7 each give 4 x 12 = 48.
		Assert.Equal(48, Data(player).Power);
		Opponent(enemy, (c, down) => c.Input_NormalAttack(down));
		UnityHost.Frame(22);
		Assert.Equal(0.1f, Time.timeScale);
		UnityHost.Frame(10);
		Assert.Equal(5112, Playing(player));
		Assert.Equal(5212, Playing(enemy));
		Assert.Equal(CharacterStates.BeInteract, enemy.characterLogic.CharacterState);
		// After these frames the slow time is over and the time scale is back to 1.
		UnityHost.Frame(60);
		Assert.Equal(1f, Time.timeScale);
		NoScriptErrors();
	}

	// Felled by the enemy's heavy blow, the player gets up with Q (_BackNormal 1000) and stands again.
	[Fact]
	public void FelledPlayerGetsUpWithDefence()
	{
		var main = CombatScene.Round();
		var player = main.Player_01Data;
		Opponent(main.Enemy_01Data, (c, down) => c.Input_AddAttack(down));
		UnityHost.Seconds(2f);
		Assert.Equal(CharacterIdleStates.Ground_Lie, player.characterLogic.CharacterIdleState);
		UnityHost.TapKey(KeyCode.Q);
		UnityHost.Frame();
		Assert.Equal(CharacterStates.BackNormal, player.characterLogic.CharacterState);
		Assert.Equal(1000, Playing(player));
		UnityHost.Seconds(1.2f);
		Assert.Equal(CharacterStates.Idle, player.characterLogic.CharacterState);
		Assert.Equal(CharacterIdleStates.Ground_Stand, player.characterLogic.CharacterIdleState);
		NoScriptErrors();
	}

	// I needs 50 power, O 100: with 40 nothing starts; with 150 I plays 1101 (-50) and O 李龙's kung fu 1103 (-100),
	// special hits that cost the enemy 1 + 5 and 1 + 10.
	[Fact]
	public void SpecialsSpendPower()
	{
		var main = CombatScene.Round();
		var player = main.Player_01Data;
		Data(player).Power = 40;
		UnityHost.TapKey(KeyCode.I);
		Assert.Equal(CharacterStates.Idle, player.characterLogic.CharacterState);
		Assert.Equal(40, Data(player).Power);

		Data(player).Power = 150;
		UnityHost.TapKey(KeyCode.I);
		UnityHost.Frame();
		Assert.Equal(1101, Playing(player));
		Assert.Equal(100, Data(player).Power);
		UnityHost.Seconds(1.2f);
		UnityHost.TapKey(KeyCode.O);
		UnityHost.Frame();
		Assert.Equal(1103, Playing(player));
		// The landed 1101 gave 5 back, so O starts from 105 and 105 - 100 = 5.
		Assert.Equal(5, Data(player).Power);
		UnityHost.Seconds(1.2f);
		// 100 - (1 + 5) - (1 + 10) = 83.
		Assert.Equal(83, Data(main.Enemy_01Data).Healthy);
		NoScriptErrors();
	}

	// P with the enemy inside the grab bound: both play their paired clips (5100 / 5200) and the thrown one loses 10.
	[Fact]
	public void GrabAndThrow()
	{
		var main = CombatScene.Round();
		var enemy = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.P);
		UnityHost.Frame();
		Assert.Equal(CharacterStates.Interact, main.Player_01Data.characterLogic.CharacterState);
		Assert.Equal(5100, Playing(main.Player_01Data));
		Assert.Equal(5200, Playing(enemy));
		UnityHost.Seconds(1.5f);
		Assert.Equal(90, Data(enemy).Healthy);
		Assert.Equal(CharacterStates.Idle, enemy.characterLogic.CharacterState);
		NoScriptErrors();
	}

	// Weapons: P beside an axe on the ground picks it up (5401) into the weapon hand; the arrows then swing it (7000);
	// P again throws it (5402) back onto the ground's weapon list, flying.
	[Fact]
	public void PickUpSwingAndThrowAWeapon()
	{
		var player = CombatScene.Round(() =>
		{
			var axe = (GameObject)Object.Instantiate(Resources.Load("Weapons/1_斧子", typeof(GameObject)));
			axe.transform.SetParent(GameObject.Find("WeaponEasyCollider").transform);
			axe.transform.position = new Vector3(0, 0, -2.5f);
		}, 3).Player_01Data;
		var axe = (CALMEVIO_WeaponCollider)Object.FindObjectOfType(typeof(CALMEVIO_WeaponCollider));
		UnityHost.TapKey(KeyCode.P);
		UnityHost.Frame();
		Assert.Equal(5401, Playing(player));
		UnityHost.Seconds(1.1f);
		Assert.True(player.weapon.HasWeapon);
		Assert.Equal("WeaponHand", axe.transform.parent.name);
		Assert.False(axe.Enabled);

		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Frame();
		Assert.Equal(7000, Playing(player));
		UnityHost.Seconds(1.2f);
		UnityHost.TapKey(KeyCode.P);
		UnityHost.Frame();
		Assert.Equal(5402, Playing(player));
		UnityHost.Seconds(1.1f);
		Assert.False(player.weapon.HasWeapon);
		Assert.Equal("WeaponEasyCollider", axe.transform.parent.name);
		Assert.True(axe.Enabled);
		// Thrown, not dropped: it is still above 1 m after 1.1 s.
		Assert.True(axe.transform.position.y > 1);
		NoScriptErrors();
	}

	// A landed punch opens the attack effect at the fist (CALMEVIO_Effect on the clip) and the enemy's hit effect;
	// the clip's CALMEVIO_Audio sounds as its message window opens; the voices come from the folders of each fighter's
	// sex and age (李龙 28: Man_25~30, 王凤 22: Woman_20~25), played on four chances in ten.
	[Fact]
	public void HitShowsEffectsAndPlaysVoices()
	{
		// A fixed seed makes the four-in-ten voice rolls the same on every run, so both voices
		// play.
		UnityHost.SeedRandom(1);
		var main = CombatScene.Round();
		var player = main.Player_01Data;
		var enemy = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Seconds(0.5f);
		var open = Object.FindObjectsOfType(typeof(ParticleControl)).Cast<ParticleControl>().Where(e => e.Open).ToList();
		Assert.Equal(new[] { "GentlyBeatenEffect(Clone)", "NormalAttackEffect(Clone)" }, open.Select(e => e.name).OrderBy(n => n));
		Assert.True((player.attack.AttackPos - open.Single(e => e.name.StartsWith("Normal")).transform.position).magnitude < 0.01f);
		var swing = player.attack.NormalAttack.Anims[0].GetComponentInChildren<AudioSource>();
		Assert.Equal("Attack", UnityHost.PlayedClips(swing).Single().name);
		var voices = UnityHost.PlayedClips(player.Character.Find("HumanAudioSource").GetComponent<AudioSource>())
			.Concat(UnityHost.PlayedClips(enemy.Character.Find("HumanAudioSource").GetComponent<AudioSource>())).ToList();
		Assert.Contains(Resources.Load("Man_25~30/Attack", typeof(AudioClip)), voices);
		Assert.Contains(Resources.Load("Woman_20~25/Beaten", typeof(AudioClip)), voices);
		UnityHost.Seconds(6f);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(ParticleControl)).Cast<ParticleControl>(), e => e.Open);
		NoScriptErrors();
	}

	// A grab begun in the air (P in a punch's combo window, lifted as the up-wall attack lifts) counts, once over, as an
	// interaction and a sky interaction.
	[Fact]
	public void GrabFromTheAirCountsASkyInteraction()
	{
		var player = CombatScene.Round().Player_01Data;
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Frame(2);
		// Two frames in, the punch's combo window is open. The lift makes the grab that follows
		// start in the air.
		player.characterLogic.CharacterCollider.AddUpForceWold(0, 2.2f, 0.25f);
		UnityHost.Seconds(0.5f);
		UnityHost.TapKey(KeyCode.P);
		UnityHost.Seconds(2f);
		Assert.Equal(CharacterStates.Idle, player.characterLogic.CharacterState);
		Assert.Equal(1, Data(player).Achievement.InteractTimes);
		Assert.Equal(1, Data(player).Achievement.SkyInteractTimes);
		NoScriptErrors();
	}

	// Knocked back while still touching the attacker, the enemy bounces straight back along the line between them, also
	// away from the arena's middle (here 3 m to the side).
	[Fact]
	public void KnockBackBouncesStraightOffTheAttacker()
	{
		var enemy = CombatScene.Round(() =>
		{
			// Both fighters move 3 m to the side, so the line between them misses the arena's
			// middle. A bounce straight off the attacker keeps x at 3.
			foreach (var name in new[] { "Player_01", "Enemy_01" })
				GameObject.Find("CharactersFirstPosition/" + name).transform.position += new Vector3(3, 0, 0);
		}).Enemy_01Data.Character;
		float z = enemy.position.z;
		UnityHost.TapKey(KeyCode.RightArrow);
		UnityHost.Seconds(1f);
		Assert.Equal(3, enemy.position.x, 3);
		Assert.True(enemy.position.z - z > 0.1f);
		NoScriptErrors();
	}
}
