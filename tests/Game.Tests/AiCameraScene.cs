using UnityEngine;
using UnityEngine.UI;

// What the AI, touch and camera tests add to the fight's engine data.
public static class AiCameraScene
{
	// The designer's strike data on every fighter's plain attacks (PlayIDs 3000-3002): the clip turns to the target early,
	// the right arm reaches forward, the hand sends a hit in the 0.3-0.7 window while the clip steps half a metre in and
	// the body (Bip001) keeps the fighter's facing.
	public static void Punches()
	{
		// These are the loaded prefabs themselves, so the edits must come before the round
		// instantiates the fighters.
		foreach (var name in new[] { "1_李龙", "2_赵虎", "3_王凤", "4_陈雪" })
		{
			var fighter = (Transform)Resources.Load("Characters/" + name, typeof(Transform));
			// The arm sits one metre ahead of the body, which is what makes it reach forward.
			fighter.Find("Bip001").Find("Bip001 R UpperArm").localPosition = new Vector3(0.2f, 0.4f, 1f);
			for (int id = 3000; id < 3003; id++)
			{
				var anim = FightScene.Anim(fighter, id);
				// PosZ goes from 0 to 0.5 over the clip, which is the half-metre step in. RotW
				// stays at 1, so the body turns by nothing.
				anim.Anim.AnimCurveDate.PosZ = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.5f));
				anim.Anim.AnimCurveDate.RotW = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
				// Reset runs first, as the editor does when a component is added, so it cannot
				// overwrite the fields set after it.
				UnityHost.CallEditorMethod(anim.gameObject.AddComponent<CALMEVIO_Lock>(), "Reset");
				var hit = anim.gameObject.AddComponent<CALMEVIO_Attack_Message>();
				UnityHost.CallEditorMethod(hit, "Reset");
				hit.Automatic = false;
				hit.Bone = Bones.Hand_R;
				hit.BeatenMode = BeatenModes.Gently_Head;
				// The hit is sent only between 0.3 and 0.7 of the clip.
				hit.MessageLimit = new CALMEVIO_M_M_B { min = 0.3f, max = 0.7f };
			}
			// Called once all three clips carry their new components.
			UnityHost.CallEditorMethod(fighter.GetComponentInChildren<_Attack>(), "GetAnimList");
		}
	}

	// The easy-attack switch in the fight UI: a toggle that starts on.
	public static void EasyAttack()
	{
		var easy = new GameObject("EasyAttack").AddComponent<EasyAttack>();
		UnityHost.CallEditorMethod(easy, "Reset");
		easy.Open_Toggle = new GameObject("EasyAttackToggle").AddComponent<Toggle>();
		// Set before the listener is added: the toggle fires onValueChanged only on a change, so
		// this does not call UI_OpenOrClose.
		easy.Open_Toggle.isOn = true;
		easy.Open_Toggle.onValueChanged.AddListener(on => easy.UI_OpenOrClose());
	}

	// The touch buttons' On Click () as wired in the inspector (the lock image is a button too).
	public static void TouchButtons()
	{
		var touch = Object.FindObjectOfType<TouchControl>();
		touch.attack.onClick.AddListener(touch.UI_Attack);
		touch.defense.onClick.AddListener(touch.UI_Defense);
		touch.interact.onClick.AddListener(touch.UI_Interact);
		touch.special.onClick.AddListener(touch.UI_Special);
		touch.specialAdd.onClick.AddListener(touch.UI_SpecialAdd);
		// The lock image has no Button of its own, so one is added for UnityHost.Click to reach
		// UI_Lock.
		touch.moveLock.gameObject.AddComponent<Button>().onClick.AddListener(touch.UI_Lock);
	}

	// A finger held on the stick `offset` pixels from its centre (zero lets go): the point follows it and the stick's
	// EventTrigger calls UI_OnDrag (UI_TouchReset on release).
	public static void Stick(float x, float y)
	{
		var stick = Object.FindObjectOfType<TouchMove>();
		if (x == 0 && y == 0) { stick.UI_TouchReset(); return; }
		// The offset is from the stick area's own position. With the area at (0, 0), Stick(0, 50)
		// puts the point at (0, 50).
		stick.TouchPoint.anchoredPosition = new Vector2(stick.TouchArea.anchoredPosition.x + x, stick.TouchArea.anchoredPosition.y + y);
		stick.UI_OnDrag();
	}

	// Mission1's camera rigs, one camera each; rig 01 carries the special-effect system, its clamps open over the arena.
	public static void Cameras()
	{
		var main = Rig<CameraControl_Screen_01>("Camera_01");
		// The clamps hold x and z within -20..20 and y at 10.
		main.Limit = true; main.LimitX = -20; main.LimitX2 = 20; main.LimitY = 10; main.LimitZ = -20; main.LimitZ2 = 20;
		main.gameObject.AddComponent<CameraSpecialEffectSystem>();
		Rig<CameraControl_Screen_02>("Camera_02");
		Rig<CameraControl_Screen_03>("Camera_03");
		Rig<CameraControl_Screen_04>("Camera_04");
		Rig<CameraControl_Screen_05>("Camera_05");
		Rig<CameraControl_Screen_06>("Camera_06");
		Rig<CameraControl_Scene_Arcade_01>("Camera_Arcade");
	}

	static T Rig<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		go.AddComponent<Camera>();
		return go.AddComponent<T>();
	}

	// A demo arena with two fighters placed in it, keyboard control and the two older camera rigs wired to MainPlayer.
	public static void RegisterCameraDemo()
	{
		UnityHost.RegisterScene("CameraDemo", () =>
		{
			new GameObject("WeaponEasyCollider").AddComponent<WeaponEasyCollider>();
			var player = Place("Characters/1_李龙", "MainPlayer", "Target_Player", Vector3.zero);
			Place("Characters/3_王凤", "Enemy_01", "Target_Enemy", new Vector3(3, 0, 3));
			var keys = new GameObject("PC Control").AddComponent<PCControl>();
			// Reset before the controller is assigned, so it cannot clear it.
			UnityHost.CallEditorMethod(keys, "Reset");
			keys.controller = player.GetComponent<Controller>();
			var follow = Rig<MainCameraFollow>("FollowCamera");
			follow.Target = player;
			follow.Limit = true; follow.LimitX = -20; follow.LimitX2 = 20; follow.LimitY = 10; follow.LimitZ = -20; follow.LimitZ2 = 20;
			// This rig takes the _Target child, while FollowCamera takes the fighter's root.
			Rig<CharacterCamera>("CharacterCamera").Target = player.GetComponentInChildren<_Target>();
		});
	}

	/// <summary>
	/// The fighter's _Target child is renamed on the instance, never on the prefab.
	/// </summary>
	static Transform Place(string prefab, string name, string target, Vector3 at)
	{
		var fighter = (Transform)Object.Instantiate((Transform)Resources.Load(prefab, typeof(Transform)), at, Quaternion.identity);
		fighter.name = name;
		fighter.GetComponentInChildren<_Target>().name = target;
		return fighter;
	}
}
