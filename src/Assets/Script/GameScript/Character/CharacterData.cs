/*
 * Tracks a fighter's health, power and combo each frame, and mirrors them on the player's UI when
 * a UI_PlayerControl is assigned. Start links this component to the child _Attack and _Beaten
 * components, whose success and miss events raise power and the combo. Start also caches the child
 * CALMEVIO_CharacterData effects. Every Update runs PowerSet, HealthySet, ComboSet and then the
 * child effects. PowerSet must read the pending hit value before HealthySet uses it and sets it
 * back to zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class CharacterData : MonoBehaviour
{
	[Header("角色的计量条,只有MainPlayer才会添加")]
	public UI_PlayerControl playerControl;
	[HideInInspector]
	public Transform head;
	[Range(0, 100)]
	public int Healthy = 100;
	/// <summary>
	/// Health value at the last raised health event; HealthySet compares against it to tell a gain
	/// from a loss.
	/// </summary>
	private int _Healthy = 100;
	[Range(0, 300)]
	public int Power = 0;
	private int _Power = 0;
	/// <summary>
	/// Number of full 100-point power bars, 0 to 3, worked out in PowerSet.
	/// </summary>
	public int PowerNum = 0;
	private _Attack attack;
	private _Beaten beaten;
	/// <summary>
	/// Seconds left before the combo resets; each successful attack sets it to 1.
	/// </summary>
	private float ComboTime;
	public int Combo = 0;
	private CALMEVIO_CharacterData[] CALMEVIO_CharacterDatas;
	[HideInInspector]
	public CharacterLogic characterLogic;
	private UnderworldData underworldData;
	public UnityEvent HealthyMinus;
	public UnityEvent HealthyAdd;
	public UnityEvent HealthyEmpty;
	public UnityEvent HealthyFull;
	private float healthyValue;
	[Header("成就总结")]
	public achievements Achievement;

	public virtual void Awake()
	{
		// Finds the head bone by its rig name under the root transform.
		head = CALMEVIO_Character.GetBones(transform.root, "Bip001 Head");
	}

	public virtual void Start()
	{
		attack = (_Attack)gameObject.GetComponentInChildren(typeof(_Attack));
		attack.AttackSuccessEvent.AddListener(Attacked);
		beaten = (_Beaten)gameObject.GetComponentInChildren(typeof(_Beaten));
		beaten.BeatenMissEvent.AddListener(BeatenMiss);
		var components = gameObject.GetComponentsInChildren(typeof(CALMEVIO_CharacterData));
		CALMEVIO_CharacterDatas = new CALMEVIO_CharacterData[components.Length];
		for (int i = 0; i < CALMEVIO_CharacterDatas.Length; i++)
			CALMEVIO_CharacterDatas[i] = components[i] as CALMEVIO_CharacterData;
		characterLogic = (CharacterLogic)gameObject.GetComponent(typeof(CharacterLogic));
		// Seeding the last-seen values keeps the first frame from raising health events for the
		// inspector starting value.
		_Healthy = Healthy;
		_Power = Power;
		underworldData = (UnderworldData)FindObjectOfType(typeof(UnderworldData));
	}

	public virtual void Update()
	{
		PowerSet();
		HealthySet();
		ComboSet();
		CALMEVIO_CharacterDataSet();
	}

	public virtual void HealthySet()
	{
		if (underworldData)
		{
			if (beaten._BeatenValue > 0)
			{
				if (gameObject.name == "MainPlayer")
				{
					// Example: a 10-point hit with attacker Attack 50 and defender Defense 200
					// gives 10 + 0.5 - 2 = 8.5, so 100 health drops to 91 after the int cast; any
					// result at or below zero still costs 1.
					healthyValue = beaten._BeatenValue + underworldData.CharacterValue.Attack * 0.01f - underworldData.PlayerValue.Defense * 0.01f;
					if (healthyValue <= 0)
						healthyValue = 1;
					Healthy = (int)(Healthy - healthyValue);
				}
				else
				{
					healthyValue = beaten._BeatenValue + underworldData.PlayerValue.Attack * 0.01f - underworldData.CharacterValue.Defense * 0.01f;
					if (healthyValue <= 0)
						healthyValue = 1;
					Healthy = (int)(Healthy - healthyValue);
				}
				// Zeroing uses up the hit so it counts only once; PowerSet has already read it
				// this frame.
				beaten._BeatenValue = 0;
			}
		}
		else
		{
			if (beaten._BeatenValue > 0)
			{
				Healthy = (int)(Healthy - beaten._BeatenValue);
				beaten._BeatenValue = 0;
			}
		}
		if (Healthy >= 0)
			if (playerControl)
				playerControl.HealtyImage.fillAmount = Healthy * 0.01f;
		if (Healthy < 0)
		{
			Debug.LogError("死了");
			Healthy = 0;
		}
		Healthy = Mathf.Clamp(Healthy, 0, 100);
		// At zero health the state becomes Die, unless the character is being interacted with or
		// is still in its Beaten state.
		if (Healthy == 0)
			if (characterLogic.CharacterState != CharacterStates.BeInteract && characterLogic.CharacterState != CharacterStates.Beaten)
				characterLogic.CharacterState = CharacterStates.Die;

		if (_Healthy != Healthy)
		{
			if (_Healthy < Healthy)
				if (HealthyAdd != null)
					HealthyAdd.Invoke();
			if (_Healthy > Healthy)
				if (HealthyMinus != null)
					HealthyMinus.Invoke();
			if (Healthy <= 0)
				if (HealthyEmpty != null)
					HealthyEmpty.Invoke();
			if (Healthy >= 100)
				if (HealthyFull != null)
					HealthyFull.Invoke();
			_Healthy = Healthy;
		}

	}

	public virtual void PowerSet()
	{
		// A hit charges power at five times its damage, and defending while being struck adds 5
		// every frame.
		if (beaten._BeatenValue > 0)
			Power = (int)(Power + beaten._BeatenValue * 5);
		if (beaten.IfDefense && beaten.Beatening)
			Power += 5;
		Power = Mathf.Clamp(Power, 0, 300);
		// Example: Power 250 gives PowerNum 2, a bar filled to 0.5 and a UI count of 1; Power 300
		// gives PowerNum 3 and an empty bar.
		PowerNum = Power / 100 % 10;
		if (playerControl)
		{
			playerControl.PowerImage.fillAmount = (Power - PowerNum * 100) * 0.01f;
			playerControl.PowerNum = PowerNum - 1;
			playerControl.PowerSet();
		}
	}

	public virtual void Attacked()
	{
		Power += 5;
		Combo++;
		ComboTime = 1;
		if (Combo > Achievement.MaxCombos)
			Achievement.MaxCombos = Combo;
	}

	public virtual void BeatenMiss()
	{
		Power += 7;
	}

	public virtual void ComboSet()
	{
		if (ComboTime > 0)
			ComboTime -= Time.deltaTime;
		else
		{
			Combo = 0;
			if (playerControl)
				playerControl.ComboObject.SetActive(false);
		}
		if (playerControl)
			if (Combo > 0)
			{
				playerControl.Combo.text = Combo.ToString();
				// Lerp clamps its factor, so with ComboTime just reset to 1 the text is 40% toward
				// red at size 70, fading to white and size 50 as the timer runs down.
				playerControl.Combo.color = Color.Lerp(Color.white, Color.red, ComboTime - 0.6f);
				playerControl.Combo.fontSize = (int)Mathf.Lerp(50, 90, ComboTime - 0.5f);
				playerControl.ComboObject.SetActive(true);
			}
	}

	public virtual void CALMEVIO_CharacterDataSet()
	{
		for (int i = 0; i < CALMEVIO_CharacterDatas.Length; i++)
		{
			CALMEVIO_CharacterDatas[i].CALMEVIO_CharacterDataSet();
			// Over == 1 marks a finished effect, and setting it to 2 applies its change only once;
			// values changed here are clamped by the next frame's HealthySet and PowerSet.
			if (CALMEVIO_CharacterDatas[i].Over == 1)
			{
				if (CALMEVIO_CharacterDatas[i].HealthyValueMode == DataValueModes.Add)
					Healthy = (int)(Healthy + CALMEVIO_CharacterDatas[i].LocalHealthy);
				if (CALMEVIO_CharacterDatas[i].HealthyValueMode == DataValueModes.Minus)
					Healthy = (int)(Healthy - CALMEVIO_CharacterDatas[i].LocalHealthy);
				if (CALMEVIO_CharacterDatas[i].PowerValueMode == DataValueModes.Add)
					Power = (int)(Power + CALMEVIO_CharacterDatas[i].LocalPower);
				if (CALMEVIO_CharacterDatas[i].PowerValueMode == DataValueModes.Minus)
					Power = (int)(Power - CALMEVIO_CharacterDatas[i].LocalPower);
				CALMEVIO_CharacterDatas[i].Over = 2;
			}
		}
	}

	/// <summary>
	/// Records a win while health stays above zero, together with the remaining health.
	/// </summary>
	public virtual void AchievementSet()
	{
		if (Healthy > 0)
			Achievement.Win = 1;
		Achievement.SelfHealthy = Healthy;
	}

}
