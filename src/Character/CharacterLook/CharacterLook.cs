/*
 * Each late update, after animation has posed the rig, this turns a head bone, and a spine bone if
 * one is set, toward a target transform. It builds pelvis-relative axes, measures the angles
 * between them and the head-to-target direction, and writes those angles into local Euler angles
 * divided by per-bone weights. GetBones looks up a transform by name anywhere under the root
 * object.
 */
using System;

using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CharacterLook")]
public class CharacterLook : MonoBehaviour {
	public bool Open;

	public float EyeHeight;

	private Vector3 toOther;

	public Transform Pelvis;

	public Transform Head;

	public float HeadWeight;

	public Transform Spine;

	public float SpineWeight;

	private float angleHorizontal;

	private float angleVertical;

	/// <summary>
	/// Defaults: the head gets the full angle (divided by 1) and the spine gets one fifth (divided
	/// by 5).
	/// </summary>
	public CharacterLook() {
		HeadWeight = 1;
		SpineWeight = 5;
	}

	public Transform target;

	private Vector3 forward;

	private Vector3 left;

	private Vector3 up;

	public virtual void LateUpdate() {
		// Pelvis is not checked here, so it must be assigned whenever the look is active.
		if (!target || !Open || !Head) {
			return;
		}
		// Pelvis local axes are remapped: up acts as forward, forward as left and negative right
		// as up, so this depends on how the rig's pelvis bone is oriented.
		forward = Pelvis.up;
		Debug.DrawLine(Pelvis.position, Pelvis.position + forward, Color.blue);
		left = Pelvis.forward;
		Debug.DrawLine(Pelvis.position, Pelvis.position + left, Color.red);
		up = -Pelvis.right;
		Debug.DrawLine(Pelvis.position, Pelvis.position + up, Color.green);
		toOther = (target.position - Head.position).normalized;
		Debug.DrawLine(Head.position, target.position, Color.red);
		// Vector3.Angle returns 0 to 180 degrees, and 90 means the target is square to that axis;
		// e.g. angleHorizontal 60 gives head x = (90 - 60) / 1 = 30 and y = 30 / 5 = 6.
		angleHorizontal = Vector3.Angle(left, toOther);
		angleVertical = Vector3.Angle(up, toOther);
		if (Head) {
			// Each axis is written and then re-read, so only one component changes per assignment.
			Vector3 euler = Head.localEulerAngles;
			euler.x = (90 - angleHorizontal) / HeadWeight;
			Head.localEulerAngles = euler;
			euler = Head.localEulerAngles;
			euler.y = (90 - angleHorizontal) / (5 * HeadWeight);
			Head.localEulerAngles = euler;
			euler = Head.localEulerAngles;
			// EyeHeight is added only for the head's vertical tilt, not the spine's.
			euler.z = (90 - angleVertical + EyeHeight) / HeadWeight;
			Head.localEulerAngles = euler;
		}
		if (Spine) {
			Vector3 euler = Spine.localEulerAngles;
			euler.x = (90 - angleHorizontal) / SpineWeight;
			Spine.localEulerAngles = euler;
			euler = Spine.localEulerAngles;
			euler.y = (90 - angleHorizontal) / (5 * SpineWeight);
			Spine.localEulerAngles = euler;
			euler = Spine.localEulerAngles;
			euler.z = (90 - angleVertical) / SpineWeight;
			Spine.localEulerAngles = euler;
		}
	}

	public virtual Transform GetBones(string boneName) {
		Transform bone = null;
		Component[] components = transform.root.gameObject.GetComponentsInChildren<Transform>();
		Transform[] bones = new Transform[components.Length];
		for (int i = 0; i < bones.Length; i += 1) {
			bones[i] = components[i] as Transform;
			// If several transforms share the name, the last one found wins; null is returned when
			// none match.
			if (bones[i].name == boneName) {
				bone = bones[i];
			}
		}
		return bone;
	}
}
