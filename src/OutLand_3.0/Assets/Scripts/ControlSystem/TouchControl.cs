/*
 * Bridges the on-screen touch buttons and the joystick to a Controller. The UI callbacks only set
 * flags on Button, and Update forwards the joystick axis and those flags to the controller on each
 * frame. Update then greys out buttons based on the character's power and main state. Last, it
 * clears the one-shot flags, so a single tap is forwarded for one Update. Lock and Sprint are not
 * cleared: Lock toggles on each tap and Sprint follows the button's held state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TouchControl:MonoBehaviour{

	public Controller controller;
	public bool AutoAttack;
	public EasyAttack easyAttack;
	//摇杆，会从摇杆同物体下的酷本上的TouchMove脚本得到信息
	public TouchMove touchMove;
	public Image moveLock;
	public Buttons Button=new Buttons();
	public CharacterLogic characterLogic;
	public CharacterData characterData;
	[Header("按键")]
		public GameObject move;
		public Button attack;
		public Button defense;
		public Button sprint;
		public Button interact;
		public Button special;
		public Button specialAdd;
	private bool TouchSprint;

	public virtual new void  Reset (){
		transform.name="TouchControl";
	}

	/// <summary>
	/// Asks the controller to reset its buttons so that input held when this component is disabled
	/// does not carry on.
	/// </summary>
	public virtual void  OnDisable (){
		if(controller)
			controller.ButtonsReset();
	}

	public virtual void  Update (){
		Move();
		
		if(controller){
			// The axis is passed as (y, x).
			controller.Input_Move(touchMove.Axle.y,touchMove.Axle.x);
			controller.Input_Lock(Button.Lock);
			controller.Input_Sprint(Button.Sprint);
			// With AutoAttack on, a tap reaches the controller only through Input_AutoAttack
			// below, together with the result of easyAttack.AutoAttack().
			if(!AutoAttack){//不是自动攻击按键才判断
				controller.Input_NormalAttack(Button.Attack_Normal);
				controller.Input_AddAttack(Button.Attack_AddNormal);
				controller.Input_UpAttack(Button.Attack_AddUp);
				controller.Input_DownAttack(Button.Attack_AddDown);
			}
			controller.Input_SprintAttack(Button.Attack_Sprint);
			controller.Input_UpWallAttack(Button.Attack_UpWall);
			controller.Input_Interact(Button.Interact);
			controller.Input_Defense(Button.Defense);
			controller.Input_Special(Button.Special);
			controller.Input_SpecialAdd(Button.SpecialAdd);
			if(AutoAttack){
				controller.Input_AutoAttack(Button.Attack_Normal,easyAttack.AutoAttack());
			}
		}

		//检查能量条是否满足采取必杀
		if(characterData){
			// Power 50 enables special and Power 100 enables specialAdd; for example, Power 70
			// leaves special usable and specialAdd greyed out.
			if(characterData.Power>=50)
				special.interactable=true;
			else
				special.interactable=false;
			if(characterData.Power>=100)
				specialAdd.interactable=true;
			else
				specialAdd.interactable=false;
		}

		//检查是否中断
		if(characterLogic){
			// These buttons are re-enabled on every frame and switched off in the Abnormal state.
			// This block runs after the power check, so Abnormal overrides it for special and
			// specialAdd, while defense stays usable.
			attack.interactable=true;
			sprint.interactable=true;
			interact.interactable=true;
			//异常
			if(characterLogic.CharacterMainState==CharacterMainStates.Abnormal){
				attack.interactable=false;
				defense.interactable=true;
				sprint.interactable=false;
				interact.interactable=false;
				special.interactable=false;
				specialAdd.interactable=false;
			}
		}

		// This runs after the flags are forwarded; moving it earlier would clear a tap before the
		// controller sees it.
		AttackReset();
		InteractReset();
		DefenseReset();
		SpecialReset();
		SpecialAddReset();
	}
	
	public virtual void  OnlyBackNormal (){}

	public virtual void  Move (){
		Button.Move=touchMove.Axle;
	}

	public virtual void  UI_Lock (){
		Button.Lock=!Button.Lock;
		if(Button.Lock)
			moveLock.color=new Color(1,1,1,1);
		else
			moveLock.color=new Color(0,0,0,1);
	}

	public virtual void  UI_Sprint (bool buttonDown){
		Button.Sprint=buttonDown;
	}

	/// <summary>
	/// Picks the attack from TouchMove.Angle, which runs from 0 to 180 degrees away from straight
	/// up. An angle of 45 to 135 inclusive gives AddNormal, below 45 gives AddUp and above 135
	/// gives AddDown, and each also sets Attack_Sprint; for example, Angle 30 gives AddUp. A
	/// centred stick sends Normal and Sprint. UpWall is set on every tap.
	/// </summary>
	public virtual void  UI_Attack (){
		if(AutoAttack){
			Button.Attack_Normal=true;
		}else{
			//如果操作摇杆则检测方向
			if(touchMove.Axle!=Vector2.zero){
				//水平方向
				if(!(touchMove.Angle<45)&&!(touchMove.Angle>135)){
					Button.Attack_AddNormal=true;
					Button.Attack_Sprint=true;
				}
				//上
				if(!(touchMove.Angle>=45)){//45~ 0
					Button.Attack_AddUp=true;
					Button.Attack_Sprint=true;
				}
				//下
				if(!(touchMove.Angle<=135)){//135~180
					Button.Attack_AddDown=true;
					Button.Attack_Sprint=true;
				}
			}else{
				Button.Attack_Normal=true;
				Button.Attack_Sprint=true;
			}
		}
		Button.Attack_UpWall=true;
	}

	public virtual void  AttackReset (){
		Button.Attack_Normal=false;
		Button.Attack_AddNormal=false;
		Button.Attack_AddUp=false;
		Button.Attack_AddDown=false;
		Button.Attack_Sprint=false;
		Button.Attack_UpWall=false;
	}

	public virtual void  UI_Interact (){
		Button.Interact=true;
	}

	public virtual void  InteractReset (){
		Button.Interact=false;
	}

	public virtual void  UI_Defense (){
		Button.Defense=true;
	}

	public virtual void  DefenseReset (){
		Button.Defense=false;
	}

	public virtual void  UI_Special (){
		Button.Special=true;
	}

	public virtual void  SpecialReset (){
		Button.Special=false;
	}

	public virtual void  UI_SpecialAdd (){
		Button.SpecialAdd=true;
	}

	public virtual void  SpecialAddReset (){
		Button.SpecialAdd=false;
	}

	public virtual void  Main (){}
}
