/*
 * Forwards a quick interaction with PlayID to the root's CharacterLogic, but only while the attack
 * message on the same object is inside its active window (state 1). The delayed form waits 0.1
 * seconds before checking.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class CALMEVIO_QuickInteract : MonoBehaviour {
	private CALMEVIO_Attack_Message Message;

	private CharacterLogic characterLogic;

	private _Target target;

	public CharacterStates TriggerState;

	public int PlayID;

	public virtual void Start() {
		Message = (CALMEVIO_Attack_Message)GetComponent(typeof(CALMEVIO_Attack_Message));
		characterLogic = (CharacterLogic)transform.root.GetComponent(typeof(CharacterLogic));
		target = (_Target)transform.root.GetComponentInChildren(typeof(_Target));
	}

	public virtual void QuickInteract(TargetDate target) {
		if (characterLogic != null && Message != null && Message.MessageLimit.state == 1) {
			characterLogic.QuickInteract(PlayID, target);
		}
	}

	public virtual void QuickInteractYield() {
		// The target is read from the root's _Target now, but the window state is checked only
		// after the delay.
		StartCoroutine(QuickInteract(0.1f, target.Target));
	}

	public virtual IEnumerator QuickInteract(float t, TargetDate target) {
		yield return new WaitForSeconds(t);
		if (characterLogic != null && Message != null && Message.MessageLimit.state == 1) {
			characterLogic.QuickInteract(PlayID, target);
		}
	}
}
