/*
 * Tracks how far the linked CALMEVIO_Anim has played: Over resets to 0 when the absolute time is
 * zero and switches to 1 once it goes past EffectAnimTime.
 */
using System;

using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Effect")]
public class CALMEVIO_Effect : MonoBehaviour {
	public CALMEVIO_Anim Anim;

	public EffectCreateModes EffectCreateMode;

	public float EffectAnimTime = 0.3f;

	[HideInInspector]
	public int Over;

	[HideInInspector]
	public float AnimTime;

	public EffectModes EffectMode;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}

	public virtual void CALMEVIOEffect() {
		AnimTime = Mathf.Abs(Anim.Anim.norTime);
		if (Mathf.Abs(Anim.Anim.norTime) == 0) {
			Over = 0;
		}
		// Over latches at 1 until the time returns to exactly zero, so it marks that the threshold
		// was crossed at least once in this play-through.
		if (Over == 0 && !(Mathf.Abs(Anim.Anim.norTime) <= EffectAnimTime)) {
			Over = 1;
		}
	}
}
