/*
 * Holds a movement window and speed, and reports 0 before MoveMin, 1 within the window and 2 after
 * MoveMax of normalized animation time.
 */
using System;

using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Move")]
public class CALMEVIO_Move : MonoBehaviour {
	private CALMEVIO_Anim Anim;

	[Range(0f,1f)]
	public float MoveMin = 0.15f;

	[Range(0f,1f)]
	public float MoveMax = 0.7f;

	public float Speed = 3;

	public bool Sort;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}

	public virtual void Start() {
		if (Anim == null) {
			Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
		}
	}

	public virtual int CALMEVIOMove() {
		int AnimState = 0;
		// With the defaults 0.15 and 0.7: time 0.5 gives 1, 0.15 gives 0 and 0.8 gives 2.
		if (!(Mathf.Abs(Anim.Anim.norTime) <= MoveMin) && !(Mathf.Abs(Anim.Anim.norTime) > MoveMax)) {
			AnimState = 1;
		}
		if (!(Mathf.Abs(Anim.Anim.norTime) <= MoveMax)) {
			AnimState = 2;
		}
		return AnimState;
	}
}
