/*
 * Decides whether an attack is live and where its hit point is. MessageLimitSet turns the
 * animation's normalized time into a state (0 before the window, 1 inside, 2 after) that other
 * components read. CALMEVIOAttackMessage picks a point from the chosen bone; for limb bones and
 * the weapon, BoneMessageSet first asks basic whether the limb is pushed far enough out along a
 * direction relative to the character. When the check fails, a far-off point 500 units up is
 * returned instead.
 */
using System;

using UnityEngine;

[Serializable]
public class CALMEVIO_Attack_Message : MonoBehaviour {
	public CALMEVIO_Anim Anim;

	public bool Automatic = true;

	public AttackMessageModes AttackMessageMode;

	public float Distance = 0.3f;

	public Bones Bone;

	private Vector3 Direction;

	public CALMEVIO_M_M_B MessageLimit;

	public BeatenModes BeatenMode;

	/// <summary>
	/// Reset runs when the component is added or reset in the editor; it links the animation
	/// component on the same object.
	/// </summary>
	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}

	/// <summary>
	/// With min 0.2 and max 0.5: time 0.1 gives 0, 0.3 gives 1, 0.5 gives 1 and 0.6 gives 2; the
	/// absolute value means negative time is treated the same.
	/// </summary>
	public virtual void MessageLimitSet() {
		MessageLimit.state = 0;
		if (!(Mathf.Abs(Anim.Anim.norTime) <= MessageLimit.min) && !(Mathf.Abs(Anim.Anim.norTime) > MessageLimit.max)) {
			MessageLimit.state = 1;
		}
		if (!(Mathf.Abs(Anim.Anim.norTime) <= MessageLimit.max)) {
			MessageLimit.state = 2;
		}
	}

	public virtual Vector3 CALMEVIOAttackMessage(Transform character, Transform Head, Transform Hand_LT, Transform Fore_LT, Transform Upper_LT, Transform Hand_RT, Transform Fore_RT, Transform Upper_RT, Transform Foot_LT, Transform Calf_LT, Transform Thigh_LT, Transform Foot_RT, Transform Calf_RT, Transform Thigh_RT, Vector3 Weapon_P) {
		// This point far above the origin is returned when no bone matches or the limb is not
		// extended.
		Vector3 AttackPoint = Vector3.up * 500;
		if (Bone == Bones.Head) {
			// Head skips the extension check and always returns its position.
			AttackPoint = Head.position;
		} else if (Bone == Bones.Fore_L) {
			if (BoneMessageSet(character, Fore_LT, Upper_LT)) {
				AttackPoint = Fore_LT.position;
			}
		} else if (Bone == Bones.Hand_L) {
			if (BoneMessageSet(character, Hand_LT, Upper_LT)) {
				AttackPoint = Hand_LT.position;
			}
		} else if (Bone == Bones.Fore_R) {
			if (BoneMessageSet(character, Fore_RT, Upper_RT)) {
				AttackPoint = Fore_RT.position;
			}
		} else if (Bone == Bones.Hand_R) {
			if (BoneMessageSet(character, Hand_RT, Upper_RT)) {
				AttackPoint = Hand_RT.position;
			}
		} else if (Bone == Bones.Calf_L) {
			if (BoneMessageSet(character, Calf_LT, Thigh_LT)) {
				AttackPoint = Calf_LT.position;
			}
		} else if (Bone == Bones.Foot_L) {
			if (BoneMessageSet(character, Foot_LT, Thigh_LT)) {
				AttackPoint = Foot_LT.position;
			}
		} else if (Bone == Bones.Calf_R) {
			if (BoneMessageSet(character, Calf_RT, Thigh_RT)) {
				AttackPoint = Calf_RT.position;
			}
		} else if (Bone == Bones.Foot_R) {
			if (BoneMessageSet(character, Foot_RT, Thigh_RT)) {
				AttackPoint = Foot_RT.position;
			}
		} else if (Bone == Bones.Weapon) {
			// Weapon reuses the right arm's extension test but returns the weapon point passed in.
			if (BoneMessageSet(character, Hand_RT, Upper_RT)) {
				AttackPoint = Weapon_P;
			}
		}
		return AttackPoint;
	}

	public virtual bool BoneMessageSet(Transform character, Transform bone, Transform targetBone) {
		bool CALMEVIOAttackState = false;
		// With Automatic off the extension test is skipped and the result is always true; with it
		// on, a mode not listed below leaves the result false.
		if (Automatic) {
			if (AttackMessageMode == AttackMessageModes.Forward) {
				Direction = character.forward;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			} else if (AttackMessageMode == AttackMessageModes.Back) {
				Direction = -character.forward;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			} else if (AttackMessageMode == AttackMessageModes.Left) {
				Direction = -character.right;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			} else if (AttackMessageMode == AttackMessageModes.Right) {
				Direction = character.right;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			} else if (AttackMessageMode == AttackMessageModes.Up) {
				Direction = character.up;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			} else if (AttackMessageMode == AttackMessageModes.Down) {
				Direction = -character.up;
				if (basic(Direction, character, bone, targetBone)) {
					CALMEVIOAttackState = true;
				}
			}
		}
		else {
			CALMEVIOAttackState = true;
		}
		return CALMEVIOAttackState;
	}

	public virtual bool basic(Vector3 dir, Transform character, Transform bone, Transform targetBone) {
		// Projects the vector from the base bone (upper arm or thigh) to the limb bone onto dir.
		// E.g. with Distance 0.3, a projection 0.4 long along dir passes, but the same length
		// against dir fails because the dot product is negative.
		Vector3 projection = Vector3.Project(bone.position - targetBone.position, dir);
		float sqrLength = projection.sqrMagnitude;
		// Squared lengths are compared, so no square root is needed.
		float sqrDistance = Distance * Distance;
		bool extended = false;
		if (!(sqrLength <= sqrDistance) && !(Vector3.Dot(projection, dir) <= 0)) {
			extended = true;
		}
		return extended;
	}
}
