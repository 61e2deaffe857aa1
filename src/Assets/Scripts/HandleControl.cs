/*
 * Turns keyboard input into Controller calls every frame. WASD gives a direction, E toggles a lock
 * that stays held, LeftShift sprints, and X sets attack flags in Button. Update passes those flags
 * on, and AttackReset clears them at the end of the same frame.
 */
using UnityEngine;

[System.Serializable]
public class HandleControl : MonoBehaviour {
	public Controller controller;
	public Buttons Button=new Buttons();
	
	// zdgj
	public bool AutoAttack;
	public EasyAttack easyAttack;
	
	Vector2 axle;
	bool Lock=false;
	
	public virtual void Reset ()
	{
		transform.name="HandleControl";
	}

	public virtual void Update ()
	{
		if (controller) {
			axle=Vector2.zero;
			// When opposite keys are held, the later check wins: S beats W and D beats A.
			if(Input.GetKey(KeyCode.W)){axle.y=1;}
			if(Input.GetKey(KeyCode.S)){axle.y=-1;}
			if(Input.GetKey(KeyCode.A)){axle.x=-1;}
			if(Input.GetKey(KeyCode.D)){axle.x=1;}
			controller.Input_Move(axle.y,axle.x);
			if(Input.GetKeyDown(KeyCode.E)){Lock=!Lock;}
			controller.Input_Lock(Lock);
			controller.Input_Sprint(Input.GetKey(KeyCode.LeftShift));					
			// AttackSet runs before the flags are sent, so an X press reaches the controller in
			// the frame it happens.
			if (Input.GetKeyDown(KeyCode.X)) {
				AttackSet ();
			}
			if (!AutoAttack) {
				controller.Input_NormalAttack(Button.Attack_Normal);				
				controller.Input_AddAttack(Button.Attack_AddNormal);
				controller.Input_UpAttack(Button.Attack_AddUp);
				controller.Input_DownAttack(Button.Attack_AddDown);
			}
			controller.Input_SprintAttack(Input.GetKeyDown(KeyCode.X));
			controller.Input_UpWallAttack(Input.GetKeyDown(KeyCode.X));	
			controller.Input_Interact(Input.GetKeyDown(KeyCode.Y));					
			controller.Input_Defense(Input.GetKeyDown(KeyCode.B));						
			controller.Input_Special(Input.GetKeyDown(KeyCode.O));	
			controller.Input_SpecialAdd(Input.GetKeyDown(KeyCode.P));	
			if (AutoAttack) {
				if (easyAttack) {
				controller.Input_AutoAttack(Input.GetKeyDown(KeyCode.X),easyAttack.AutoAttack());		
				}
			}
		}
		AttackReset();
	}
	
	/// <summary>
	/// With AutoAttack only Attack_Normal is set. Otherwise a horizontal, up or down direction each
	/// adds its own flag, so a diagonal sets two, and with no direction it falls back to a normal
	/// attack. Attack_UpWall is set in every case.
	/// </summary>
	public virtual void AttackSet ()
	{
		if (AutoAttack) {
			Button.Attack_Normal=true;
		} else {
			if (axle != Vector2.zero) {
				if (axle.x != 0) {
					Button.Attack_AddNormal=true;
					Button.Attack_Sprint=true;
				}
				if (axle.y > 0) {
					Button.Attack_AddUp=true;
					Button.Attack_Sprint=true;
				}
				if (axle.y < 0) {
					Button.Attack_AddDown=true;
					Button.Attack_Sprint=true;
				}
			} else {
				Button.Attack_Normal=true;
				Button.Attack_Sprint=true;
			}
		}
		Button.Attack_UpWall=true;
	}
 	
	public virtual void AttackReset ()
	{
		Button.Attack_Normal= false;
		Button.Attack_AddNormal=false;
		Button.Attack_AddUp=false;
		Button.Attack_AddDown=false;
		Button.Attack_Sprint=false;
		Button.Attack_UpWall=false;
	}
	
}
