using System;
using System.Linq;
using UnityEngine;

// What the fighter prefabs hold for the exchanges, as the designer set them (attack messages on the attack clips, the
// lying / standing marks on the knock-down and get-up clips, the throw's damage, effects and sounds), the "Effects"
// particle prefabs, and Mission1 with the enemy standing in reach in front of the player.
public static class CombatScene
{
	public static readonly string[] Effects = { "NormalAttackEffect", "FlyWeaponEffect", "ShortWeaponEffect", "MiddleWeaponEffect", "LongWeaponEffect", "GentlyBeatenEffect", "HeavyBeatenEffect", "SpecialBeatenEffect" };
	/// <summary>
	/// Indexed by fighter position alongside FightScene.Fighters, so it needs at least as many
	/// entries as there are fighters. The voice folders follow these ages: 28 picks Man_25~30 and
	/// 22 picks Woman_20~25.
	/// </summary>
	static readonly int[] Years = { 28, 33, 22, 18 };

	/// <summary>
	/// Builds every prefab a round loads, so it has to run before FightScene.StartRound. The enemy
	/// is placed first, so `scene` may still move him or add to Mission1.
	/// </summary>
	public static void Register(Action scene = null, float enemyZ = -2.4f)
	{
		FightScene.Register(() =>
		{
			GameObject.Find("CharactersFirstPosition/Enemy_01").transform.position = new Vector3(0, 0, enemyZ);
			if (scene != null) scene();
		});
		foreach (var name in Effects)
			UnityHost.RegisterPrefab("Effects/" + name, go => go.AddComponent<ParticleSystem>().gameObject.AddComponent<ParticleControl>());
		for (int i = 0; i < FightScene.Fighters.Length; i++)
			Fighter((Transform)Resources.Load("Characters/" + (i + 1) + "_" + FightScene.Fighters[i], typeof(Transform)), Years[i]);
	}

	static void Fighter(Transform t, int years)
	{
		t.GetComponent<CharacterSummary>().Years = years;
		FightScene.Child("Body", t).gameObject.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		t.gameObject.AddComponent<CharacterEffectAndAudio>();
		// Every UnityHost.CallEditorMethod(..., "Reset") in this file comes before the fields are
		// set, because Reset puts the inspector values back to their defaults.
		foreach (int id in new[] { 3000, 3001, 3002, 1101, 1103 })
			Message(FightScene.Anim(t, id), Bones.Hand_R, BeatenModes.Gently_Head);
		Message(FightScene.Anim(t, 3100), Bones.Hand_R, BeatenModes.Heavy_Head);
		foreach (int id in new[] { 7000, 7001 })
			Message(FightScene.Anim(t, id), Bones.Weapon, BeatenModes.Gently_Pelvis);
		// 4002 is the clip a felled fighter lies in; 1000 is the get-up clip that ends in
		// standing.
		Mark(FightScene.Anim(t, 4002), CharacterMainStates.Abnormal);
		Mark(FightScene.Anim(t, 1000), CharacterMainStates.Normal);
		var thrown = FightScene.Anim(t, 5200).gameObject.AddComponent<CALMEVIO_CharacterData>();
		UnityHost.CallEditorMethod(thrown, "Reset");
		// The throw takes 10: the thrown enemy in GrabAndThrow goes from 100 to 90.
		thrown.LocalHealthy = 10;
		Effect(FightScene.Anim(t, 3000), EffectCreateModes.Anim, EffectModes.Normal);
		Effect(FightScene.Anim(t, 4000), EffectCreateModes.Hand, EffectModes.GentlyBeaten);
		foreach (int id in new[] { 6001, 6002, 6003 })
			FightScene.Anim(t, id).Anim.clip = UnityHost.MakeClip(FightScene.Anim(t, id).Anim.name, 1.5f);
		var audio = FightScene.Anim(t, 3000).gameObject.AddComponent<CALMEVIO_Audio>();
		UnityHost.CallEditorMethod(audio, "Reset");
		audio.audioClip = (AudioClip)Resources.Load("Man_20~25/Attack", typeof(AudioClip));
	}

	// The limb whose sphere hits while the clip is between 0.3 and 0.6, and how the one hit reels.
	static void Message(CALMEVIO_Anim anim, Bones bone, BeatenModes mode)
	{
		var message = anim.gameObject.AddComponent<CALMEVIO_Attack_Message>();
		UnityHost.CallEditorMethod(message, "Reset");
		message.Automatic = false;
		message.Bone = bone;
		message.BeatenMode = mode;
		// Both ends are inclusive fractions of the clip, so a test must look after 0.3 of the clip
		// has played.
		message.MessageLimit = new CALMEVIO_M_M_B { min = 0.3f, max = 0.6f };
	}

	// While the clip plays the fighter lies on his back (Abnormal) or stands (Normal).
	static void Mark(CALMEVIO_Anim anim, CharacterMainStates state)
	{
		var mark = anim.gameObject.AddComponent<CALMEVIO_Idle_OverState>();
		UnityHost.CallEditorMethod(mark, "Reset");
		mark.OverState_CharacterMainState.CharacterMainState = state;
		mark.OverState_CharacterFaceState.CharacterFaceState = CharacterFaceStates.Lie;
	}

	static void Effect(CALMEVIO_Anim anim, EffectCreateModes create, EffectModes mode)
	{
		var effect = anim.gameObject.AddComponent<CALMEVIO_Effect>();
		UnityHost.CallEditorMethod(effect, "Reset");
		effect.EffectCreateMode = create;
		effect.EffectMode = mode;
	}

	// Two props beside the player's fist: a crate (Damage) that breaks into its pieces and a sign (HitEffect) that shakes.
	public static void Props()
	{
		var crate = Prop("Crate");
		crate.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		var pieces = FightScene.Child("Pieces", crate.transform);
		pieces.gameObject.AddComponent<Animation>().clip = UnityHost.MakeClip("Break", 0.5f);
		for (int i = 0; i < 2; i++)
		{
			var piece = FightScene.Child("Piece_" + i, pieces).gameObject;
			piece.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			piece.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		}
		var damage = crate.AddComponent<Damage>();
		UnityHost.CallEditorMethod(damage, "Reset");
		damage.Child = FightScene.Child("Broken", crate.transform).gameObject;
		var sign = Prop("Sign");
		sign.AddComponent<Rigidbody>();
		var shake = sign.AddComponent<HitEffect>();
		UnityHost.CallEditorMethod(shake, "Reset");
		shake.child = FightScene.Child("Board", sign.transform);
	}

	static GameObject Prop(string name)
	{
		var go = new GameObject(name);
		// Beside the player's fist, so a punch's sphere reaches the box of 0.4 x 0.4 x 0.2.
		go.transform.position = new Vector3(0.75f, 0.8f, -3.1f);
		go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.2f);
		return go;
	}

	// A 1Vs1 network battle (no AI moves the enemy) with the enemy in reach; `scene` adds props to Mission1.
	public static MainControl Round(Action scene = null, float enemyZ = -2.4f)
	{
		// Register comes first so the prefabs exist before the menu and the round load them.
		Register(scene, enemyZ);
		// With network play no AI drives the enemy, so he only moves when a test presses his
		// controller.
		FightScene.Menu(0, 2, "", "").UseNetwork = true;
		FightScene.StartRound();
		return FightScene.Main;
	}
}
