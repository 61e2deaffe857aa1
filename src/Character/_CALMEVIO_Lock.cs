/*
 * Holds the lock-on window and its smoothing, side and sort settings, and reports where the
 * animation is relative to that window.
 */
using System;

using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Components/CALMEVIO_Lock")]
public class CALMEVIO_Lock : MonoBehaviour {
	private CALMEVIO_Anim Anim;

	[Range(0f,1f)]
	public float LockMin = 0.05f;

	[Range(0f,1f)]
	public float LockMax = 0.2f;

	public float LockSmooth = 20;

	public CALMEVIO_Character.CharacterSides LockSide = CALMEVIO_Character.CharacterSides.Forward;

	public bool Sort;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}

	/// <summary>
	/// Anim is private and not serialized, so the link made in Reset is not kept and is fetched
	/// again here.
	/// </summary>
	public virtual void Start() {
		if (Anim == null) {
			Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
		}
	}

	public virtual int CALMEVIOLock() {
		int AnimState = 0;
		// With the defaults 0.05 and 0.2: time 0.05 gives 0, 0.1 gives 1, 0.2 gives 1 and 0.25
		// gives 2.
		if (!(Mathf.Abs(Anim.Anim.norTime) <= LockMin) && !(Mathf.Abs(Anim.Anim.norTime) > LockMax)) {
			AnimState = 1;
		}
		if (!(Mathf.Abs(Anim.Anim.norTime) <= LockMax)) {
			AnimState = 2;
		}
		return AnimState;
	}
}
