/*
 * Stores the current input in a Buttons object. Input_ methods write single flags and ButtonsReset
 * clears them all. Most flags copy the pressed state directly. Sprint stays on for half a second
 * after a press, and the auto attack sets at most one of four attack flags by id.
 */
using System;

using UnityEngine;

[Serializable]
public class Controller : MonoBehaviour {
	public Buttons Button = new Buttons();

	/// <summary>
	/// Sprint_Timer is not cleared, so a later Input_Sprint call can turn sprint back on while time
	/// is left.
	/// </summary>
	public virtual void ButtonsReset() {
		Button.Move = Vector2.zero;
		Button.Lock = false;
		Button.Sprint = false;
		Button.Attack_Normal = false;
		Button.Attack_AddNormal = false;
		Button.Attack_AddUp = false;
		Button.Attack_AddDown = false;
		Button.Attack_Sprint = false;
		Button.Attack_UpWall = false;
		Button.Special = false;
		Button.SpecialAdd = false;
		Button.Defense = false;
		Button.Interact = false;
	}

	public virtual void Input_Move(float v, float h) {
		// v goes into x and h into y.
		Button.Move = new Vector2(v,h);
	}

	public virtual void Input_Lock(bool buttonDown) {
		Button.Lock = buttonDown;
	}

	public virtual void Input_Sprint(bool buttonDown) {
		// The timer only counts down while this is called, so it must be called every frame; at 60
		// frames per second a press keeps Sprint true for about 30 calls.
		if (buttonDown) {
			Sprint_Timer = 0.5f;
		}
		if (!(Sprint_Timer <= 0)) {
			Sprint_Timer -= Time.deltaTime;
			Button.Sprint = true;
		}
		else {
			Button.Sprint = false;
		}
	}

	private float Sprint_Timer;

	public virtual void Input_NormalAttack(bool buttonDown) {
		Button.Attack_Normal = buttonDown;
	}

	public virtual void Input_AddAttack(bool buttonDown) {
		Button.Attack_AddNormal = buttonDown;
	}

	public virtual void Input_UpAttack(bool buttonDown) {
		Button.Attack_AddUp = buttonDown;
	}

	public virtual void Input_DownAttack(bool buttonDown) {
		Button.Attack_AddDown = buttonDown;
	}

	public virtual void Input_SprintAttack(bool buttonDown) {
		Button.Attack_Sprint = buttonDown;
	}

	public virtual void Input_UpWallAttack(bool buttonDown) {
		Button.Attack_UpWall = buttonDown;
	}

	public virtual void Input_Interact(bool buttonDown) {
		Button.Interact = buttonDown;
	}

	public virtual void Input_Defense(bool buttonDown) {
		Button.Defense = buttonDown;
	}

	public virtual void Input_Special(bool buttonDown) {
		Button.Special = buttonDown;
	}

	public virtual void Input_SpecialAdd(bool buttonDown) {
		Button.SpecialAdd = buttonDown;
	}

	public virtual void Input_AutoAttack(bool buttonDown, int id) {
		// The four attack flags are cleared first so that only the chosen one can be set; an id
		// outside 1 to 4 leaves all four false.
		Button.Attack_Normal = false;
		Button.Attack_AddNormal = false;
		Button.Attack_AddUp = false;
		Button.Attack_AddDown = false;
		if (id == 1) {
			Button.Attack_Normal = buttonDown;
		}
		if (id == 2) {
			Button.Attack_AddNormal = buttonDown;
		}
		if (id == 3) {
			Button.Attack_AddUp = buttonDown;
		}
		if (id == 4) {
			Button.Attack_AddDown = buttonDown;
		}
	}
}
