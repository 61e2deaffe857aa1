/*
 * Runs one character's behaviour as a state machine driven by the CharacterState field. Each
 * frame, Update first ticks every behaviour component, then copies the controller's buttons. It
 * then calls CharacterStateControl, which runs the current state's per-frame logic and tries the
 * transitions that state and pose allow. Each transition sets CharacterState and calls the Reset
 * helpers of the other behaviours, so the behaviour being left does not carry stale flags into the
 * next state. Being in the air or on the ground is decided by comparing the transform's y with
 * GroundHeight. LateUpdate lets the Interact component force the Interact or BeInteract state
 * after every character's Update has run.
 */
using UnityEngine;

/// <summary>
/// 角色主逻辑
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class CharacterLogic : MonoBehaviour
{
	/// <summary>
	/// 角色的静态状态,正常,异常
	/// </summary>
	public CharacterMainStates CharacterMainState;
	
	/// <summary>
	/// 角色的状态,仰躺,趴
	/// </summary>
	public CharacterFaceStates CharacterFaceState;
	
	/// <summary>
	/// 角色的高度
	/// </summary>
	public float GroundHeight;
	
	/// <summary>
	/// 角色的判定组件状态
	/// </summary>
	public CharacterStates CharacterState;
	
	//角色的Transform
	private Transform character;
	
	/// <summary>
	/// 角色判定组件
	/// </summary>
	public CALMEVIO_CharacterCollider CharacterCollider;
	
	/// <summary>
	/// 控制器
	/// </summary>
	[Header("控制")]
	public Controller controller;
	
	/// <summary>
	/// 玩家按键值
	/// </summary>
	public Buttons Button = new Buttons ();
	
	/// <summary>
	/// 播放动画
	/// </summary>
	[Header("动画")]
	public AllAnimationsList allAnimationsList;
	
	/// <summary>
	/// 目标选择
	/// </summary>
	[Header("行为")]
	public _Target Target;
	
	/// <summary>
	/// 待机行为
	/// </summary>
	public _Idle Idle;
	
	/// <summary>
	/// 恢复到站立状态
	/// </summary>
	public _BackNormal BackNormal;
	
	/// <summary>
	/// 移动
	/// </summary>
	public _Move Move;
	
	/// <summary>
	/// 攻击
	/// </summary>
	public _Attack Attack;
	
	/// <summary>
	/// 被攻击
	/// </summary>
	public _Beaten Beaten;
	
	/// <summary>
	/// 交互
	/// </summary>
	public _Interact Interact;
	
	/// <summary>
	/// 防御
	/// </summary>
	public _Defense Defense;
	
	/// <summary>
	/// 武器
	/// </summary>
	public _Weapon Weapon;

	/// <summary>
	/// Healthy gates getting up in CanBackNormal, and Power gates the two special inputs in
	/// CanSpecial.
	/// </summary>
	[Header("属性")]
	public CharacterData characterData;
	
	/// <summary>
	/// 角色待机状态
	/// </summary>
	public CharacterIdleStates CharacterIdleState;
	private IdleStates _IdleState;
	/// <summary>
	/// Seconds spent in the Die state; MainSet clears it only when the component is enabled, so a
	/// re-enabled character waits the full 2 seconds again.
	/// </summary>
	private float dieTime;
	
	/// <summary>
	/// 角色恢复到站立状态
	/// </summary>
	public CharacterBackNormalStates CharacterBackNormalState;
	
	//可否攻击
	private bool canAttack;
	
	//可否交互
	private bool canInteract;
	
	/// <summary>
	/// 角色移动状态
	/// </summary>
	public CharacterMoveStates CharacterMoveState;
	
	/// <summary>
	/// 角色受攻击状态
	/// </summary>
	public CharacterBeatenStates CharacterBeatenState;
	/// <summary>
	/// 受击冷却
	/// </summary>
	private float BeatenCD;
	
	/// <summary>
	/// 特殊交互
	/// </summary>
	public bool SpecialInteract;
	
	/// <summary>
	/// 交互的目标
	/// </summary>
	public TargetDate InteractTarget;
	
	//移动是否撞墙
	private bool HitWall;
	
	//撞墙的法线向量
	private Vector3 HitNormal;
	
	//撞墙的点
	private Vector3 HitPoint;
	
	//临时角色
	private CharacterLogic other;
	
	///重置组件!
	public virtual void Reset ()
	{
		// Unity calls Reset when the component is added or reset in the inspector. Awake, MainSet
		// and several state methods use CharacterCollider, allAnimationsList, characterData,
		// BackNormal and Target without null checks, so these must end up assigned.
		// allAnimationsList and characterData are looked up only on this object, not in its
		// children.
		CharacterCollider = this.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider)) as CALMEVIO_CharacterCollider;
		controller = this.gameObject.GetComponentInChildren(typeof(Controller)) as Controller;
		allAnimationsList = this.gameObject.GetComponent(typeof(AllAnimationsList)) as AllAnimationsList;
		Target = this.gameObject.GetComponentInChildren(typeof(_Target)) as _Target;
		Idle = this.gameObject.GetComponentInChildren(typeof(_Idle)) as _Idle;
		BackNormal = this.gameObject.GetComponentInChildren(typeof(_BackNormal)) as _BackNormal;
		Move = this.gameObject.GetComponentInChildren(typeof(_Move)) as _Move;
		Attack = this.gameObject.GetComponentInChildren(typeof(_Attack)) as _Attack;
		Beaten = this.gameObject.GetComponentInChildren(typeof(_Beaten)) as _Beaten;
		Interact = this.gameObject.GetComponentInChildren(typeof(_Interact)) as _Interact;
		Defense = this.gameObject.GetComponentInChildren(typeof(_Defense)) as _Defense;
		Weapon = this.gameObject.GetComponentInChildren(typeof(_Weapon)) as _Weapon;
		characterData = GetComponent(typeof(CharacterData)) as CharacterData;
		
		// Assigns layer index 8 to the root object only; child objects keep their own layers.
		gameObject.layer = 8;
	}
	
	/// <summary>
	/// 主启动
	/// </summary>
	[ContextMenu("MainSet")]
	public virtual void MainSet ()
	{
		// Mirrors this component's enabled flag onto the collider, the animation list, the data
		// and the legacy animation component, so disabling the logic also stops them.
		CharacterCollider.enabled = this.enabled;
		allAnimationsList.enabled = this.enabled;
		characterData.enabled = this.enabled;
		animation.enabled = this.enabled;
		
		// When MainSet runs from the Die branch, enabled is already false, so dieTime keeps its
		// value.
		if (enabled)
			dieTime = 0;
	}

	///角色的状态控制
	public virtual void CharacterStateControl ()
	{
		// Inside a case, later Can checks can overwrite a state set by an earlier one in the same
		// frame unless their own guards return early. CanInteract, for example, returns once the
		// state is Beaten or BackNormal.
		switch (CharacterState) {
		case CharacterStates.Idle:
			IdleState ();
			CanBeaten ();
			// Airborne poses allow only being interacted with; none of them can start moving,
			// attacking or defending.
			if (CharacterIdleState == CharacterIdleStates.Sky_Stand)
				CanBeInteract ();
			if (CharacterIdleState == CharacterIdleStates.Sky_Lie)
				CanBeInteract ();
			if (CharacterIdleState == CharacterIdleStates.Sky_Stomach)
				CanBeInteract ();
			// Ground_Stand is the only idle pose that can start moving, attacking, interacting,
			// defending, using a weapon or a special.
			if (CharacterIdleState == CharacterIdleStates.Ground_Stand) {
				CanMove ();
				CanAttack ();
				CanInteract ();
				CanBeInteract ();
				CanDefense ();
				CanWeapon ();
				CanSpecial ();
			}
			// Lying face up or face down on the ground allows getting up through CanBackNormal.
			if (CharacterIdleState == CharacterIdleStates.Ground_Lie) {
				CanBackNormal ();
				CanBeInteract ();
			}
			if (CharacterIdleState == CharacterIdleStates.Ground_Stomach) {
				CanBeInteract ();
				CanBackNormal ();
			}
			break;
		case CharacterStates.BackNormal:
			BackNormalState ();
			CanSpecial ();
			break;
		case CharacterStates.Move:
			MoveState ();
			CanAttack ();
			CanBeaten ();
			// In the air during Move, starting an interaction also needs the canInteract flag that
			// MoveState copied from the Move component.
			if (character.position.y > GroundHeight)
				if (canInteract)
					CanInteract ();
			// Grounded transitions need y to equal GroundHeight exactly. While HitWall is set,
			// interaction, weapon and special checks are skipped.
			if (character.position.y == GroundHeight) {
				if (!HitWall) {
					CanInteract ();
					CanBeInteract ();
					CanWeapon ();
					CanSpecial ();
				}
				CanDefense ();
			}
			break;
		case CharacterStates.Attack:
			AttackState ();
			// AttackChange lets an attack be cancelled into an interaction.
			if (Attack.AttackChange)
				CanInteract ();
			CanBeaten ();
			CanSpecial ();
			break;
		case CharacterStates.Beaten:
			BeatenState ();
			// A character hit in the air can recover through CanBackNormal, which uses the Sky_Any
			// recovery kind set in BackNormalUpdate.
			if (character.position.y > GroundHeight) {
				CanBackNormal ();
				CanBeInteract ();
			}
			if (character.position.y == GroundHeight) {
				CanBeInteract ();
				CanSpecial ();
			}
			break;
		case CharacterStates.Interact:
			// SpecialInteract selects the linked two-character flow started by QuickInteract over
			// the ordinary one.
			if (SpecialInteract)
				QuickInteractState ();
			else
				InteractState ();
			// Only the initiating side can be hit here; BeInteract has no CanBeaten call, and
			// CanBeaten itself returns for BeInteract.
			CanBeaten ();
			break;
		case CharacterStates.BeInteract:
			if (SpecialInteract)
				QuickInteractState ();
			else
				InteractState ();
			break;
		case CharacterStates.Defense:
			DefenseState ();
			CanBeInteract ();
			CanSpecial ();
			break;
		// Keeps playing the idle or death pose until more than 2 seconds have built up and the
		// body is at or below ground height. At 60 fps that takes about 121 frames. It then
		// disables this component, and MainSet switches off the sibling components too.
		case CharacterStates.Die:
			IdleState ();
			dieTime += Time.deltaTime;
			if (dieTime > 2)
				if (character.position.y <= GroundHeight) {
					IdleState ();
					enabled = false;
					MainSet ();
					Debug.Log ("关闭了逻辑");
				}
			break;
		}
	}



	/// <summary>
	/// 初始化
	/// </summary>
	public virtual void Awake ()
	{
		// GroundHeight is copied once here, so later changes on the collider are not seen.
		// CharacterCollider must already be assigned, by Reset or the inspector. UpCharacter is
		// subscribed so that sprinting into a character can be handled like hitting a wall.
		character = transform;
		characterData = GetComponent(typeof(CharacterData)) as CharacterData;
		GroundHeight = CharacterCollider.GroundHeight;
		CharacterCollider.HitCharacter.AddListener(UpCharacter);
	}

	/// <summary>
	/// 检测输入
	/// </summary>
	public virtual void Update ()
	{
		// Button is refreshed only after these updates, so they read the previous frame's input,
		// while CharacterStateControl reads the current one.
		TargetUpdate ();//目标更新
		IdleUpdate ();//待机状态更新
		BackNormalUpdate ();//恢复到站立状态更新
		AttackUpdate ();//攻击更新
		BeatenUpdate ();//被攻击更新
		InteractUpdate ();//交互更新
		DefenseUpdate ();//防御更新
		WeaponUpdate ();//武器更新
		// Without a controller, Button keeps its last value, which starts as a default Buttons
		// instance.
		if (controller)
			Button = controller.Button;
		CharacterStateControl ();
	}

	/// <summary>
	/// 角色移动后更新
	/// </summary>
	public virtual void LateUpdate ()
	{
		// InteractLateUpdate runs last, so an interaction role set by another character during
		// Update overrides whatever state this frame chose.
		TargetLateUpdate ();//目标移动后更新
		MoveLateUpdate ();//移动更新
		InteractLateUpdate ();//交互移动后更新
	}

	/// <summary>
	/// 目标更新
	/// </summary>
	public virtual void TargetUpdate ()
	{
		// Target selection runs only in the two standing poses, in the air or on the ground.
		if (Target)
			if (CharacterIdleState == CharacterIdleStates.Sky_Stand || CharacterIdleState == CharacterIdleStates.Ground_Stand)
				Target.TargetUpdate (Button.Lock);
	}

	/// <summary>
	/// 目标移动后更新
	/// </summary>
	public virtual void TargetLateUpdate ()
	{
		if (Target)
			Target.TargetLateUpdate ();
	}

	/// <summary>
	/// 待机状态更新
	/// </summary>
	public virtual void IdleUpdate ()
	{
		// The two IdleUpdate overloads return the updated main state and face state, which feed
		// the pose derivation below.
		if (Idle) {
			CharacterMainState = Idle.IdleUpdate (CharacterMainState);
			CharacterFaceState = Idle.IdleUpdate (CharacterFaceState);
		}
		// Derives the pose: Normal gives Stand whatever the face state is, and Abnormal gives Lie
		// or Stomach from the face state. y above GroundHeight gives Sky and y equal to it gives
		// Ground. For example, Abnormal and Lie at GroundHeight + 0.5 gives Sky_Lie. If y is below
		// GroundHeight, no branch matches and the previous pose stays.
		if (CharacterMainState == CharacterMainStates.Normal)
			if (character.position.y > GroundHeight)
				CharacterIdleState = CharacterIdleStates.Sky_Stand;

		if (CharacterMainState == CharacterMainStates.Abnormal && CharacterFaceState == CharacterFaceStates.Lie)
			if (character.position.y > GroundHeight)
				CharacterIdleState = CharacterIdleStates.Sky_Lie;

		if (CharacterMainState == CharacterMainStates.Abnormal && CharacterFaceState == CharacterFaceStates.Stomach)
			if (character.position.y > GroundHeight)
				CharacterIdleState = CharacterIdleStates.Sky_Stomach;

		if (CharacterMainState == CharacterMainStates.Normal)
			if (character.position.y == GroundHeight)
				CharacterIdleState = CharacterIdleStates.Ground_Stand;

		if (CharacterMainState == CharacterMainStates.Abnormal && CharacterFaceState == CharacterFaceStates.Lie)
			if (character.position.y == GroundHeight)
				CharacterIdleState = CharacterIdleStates.Ground_Lie;

		if (CharacterMainState == CharacterMainStates.Abnormal && CharacterFaceState == CharacterFaceStates.Stomach)
			if (character.position.y == GroundHeight)
				CharacterIdleState = CharacterIdleStates.Ground_Stomach;
			
		// Mirrors the pose into the Idle component's own enum so that its animation selection
		// matches.
		if (Idle) {
			switch (CharacterIdleState) {
			case CharacterIdleStates.Sky_Stand:
				Idle.Do = IdleStates.SkyStand;
				break;
			case CharacterIdleStates.Sky_Lie:
				Idle.Do = IdleStates.SkyLie;
				break;
			case CharacterIdleStates.Sky_Stomach:
				Idle.Do = IdleStates.SkyStomach;
				break;
			case CharacterIdleStates.Ground_Stand:
				Idle.Do = IdleStates.GroundStand;
				break;
			case CharacterIdleStates.Ground_Lie:
				Idle.Do = IdleStates.GroundLie;
				break;
			case CharacterIdleStates.Ground_Stomach:
				Idle.Do = IdleStates.GroundStomach;
				break;
            }
            _IdleState = Idle.Do;
        }
	}

	/// <summary>
	/// 待机状态
	/// </summary>
	public virtual void IdleState ()
	{
		// In the Die state, the Idle component is flagged as dead before IdleStay picks the
		// animation id copied below.
		if (Idle) {
			if (CharacterState == CharacterStates.Die)
				Idle.Die = true;
			Idle.IdleStay ();//待机状态
			allAnimationsList.PlayID = Idle.PlayID;
		}
	}

	/// <summary>
	/// 待机状态重置
	/// </summary>
	public virtual void IdleReset ()
	{
		if (Idle)
			Idle.IdleReset ();
	}

	/// <summary>
	/// 待机状态重置2
	/// </summary>
	public virtual void IdleReset2 ()
	{
		// Sets a 0.2 second down buffer on the Idle component; MoveState calls this when a wall
		// climb ends.
		if (Idle)
			Idle.DownBufferTime = 0.2f;
	}

	/// <summary>
	/// 恢复到站立状态更新
	/// </summary>
	public virtual void BackNormalUpdate ()
	{
		// Maps the lying poses to a recovery kind, where every airborne pose shares Sky_Any.
		// Standing poses leave the previous value in place.
		if (CharacterIdleState == CharacterIdleStates.Sky_Lie || CharacterIdleState == CharacterIdleStates.Sky_Stomach)
			CharacterBackNormalState = CharacterBackNormalStates.Sky_Any;

		if (CharacterIdleState == CharacterIdleStates.Ground_Lie)
			CharacterBackNormalState = CharacterBackNormalStates.Ground_Lie;

		if (CharacterIdleState == CharacterIdleStates.Ground_Stomach)
			CharacterBackNormalState = CharacterBackNormalStates.Ground_Stomach;

		if (BackNormal)
			BackNormal.CharacterBackNormalState = CharacterBackNormalState;
	}

	/// <summary>
	/// 可否转换到恢复到正常状态
	/// </summary>
	public virtual void CanBackNormal ()
	{
		// A character with zero or less health cannot get up. The Defense button is the input
		// handed to the recovery entry check.
		if (characterData.Healthy > 0)
			if (BackNormal.BackNormalEnter (Button.Defense)) {//恢复到正常状态逻辑进入
				CharacterState = CharacterStates.BackNormal;
				IdleReset ();
				MoveReset ();
				AttackReset ();
				BeatenReset ();
				// Hits are switched off during recovery; BackNormalOver switches them back on.
				BeatenEnabled (false);
				InteractReset ();
				InteractReset (false);
				DefenseReset ();
			}
	}

	/// <summary>
	/// 恢复到站立状态
	/// </summary>
	public virtual void BackNormalState ()
	{
		// BackNormalStay returns true when recovery has finished, unlike AttackStay, which returns
		// false to end.
		if (BackNormal.BackNormalStay ())//恢复到正常状态逻辑维持
			BackNormalOver ();//逻辑结束

		allAnimationsList.PlayID = BackNormal.PlayID;

		// Clears every frame any hit registered during recovery.
		BeatenReset ();
	}

	/// <summary>
	/// 恢复到站立状态结束
	/// </summary>
	public virtual void BackNormalOver ()
	{
		IdleReset ();
		MoveReset ();
		AttackReset ();
		BeatenReset ();
		// BeatenReset2 is called in addition to BeatenReset only on this exit path, in
		// CanBeInteract and in no other transition.
		BeatenReset2 ();
		BeatenEnabled (true);
		InteractReset ();
		DefenseReset ();
		CharacterState = CharacterStates.Idle;
	}

	/// <summary>
	/// 可否转换到技能状态
	/// </summary>
	public virtual void CanSpecial ()
	{
		// Specials need a grounded Normal character. Special needs Power of 50 or more, and
		// SpecialAdd needs 100 or more. With Power 70, pressing only SpecialAdd passes false for
		// both. A special reuses the BackNormal state and component.
		if (CharacterMainState == CharacterMainStates.Normal)
			if (character.position.y == GroundHeight)
				if (BackNormal.SpecialEnter (characterData.Power >= 50 && Button.Special, characterData.Power >= 100 && Button.SpecialAdd)) {//可否转换到技能状态
					CharacterState = CharacterStates.BackNormal;
					IdleReset ();
					MoveReset ();
					AttackReset ();
					BeatenReset ();
					BeatenEnabled (false);
					InteractReset ();
					InteractReset (false);
					DefenseReset ();
				}
	}

	/// <summary>
	/// 移动状态LateUpdate更新
	/// </summary>
	public virtual void MoveLateUpdate ()
	{
		// Passes the locked target's position and the sorted target's position. Each one falls
		// back to one unit in front of the character when there is no target.
		if (Move)
			Move.MoveLateUpdate (Target && Target.Target.character ? Target.Target.character.position : transform.position + transform.forward, Target && Target.TargetSort.character ? Target.TargetSort.character.position : transform.position + transform.forward);
	}

	/// <summary>
	/// 可否转换到移动状态
	/// </summary>
	public virtual void CanMove ()
	{
		if (Move)
			if (Move.MoveEnter (Button.Move, Button.Sprint)) {
				CharacterState = CharacterStates.Move;
				IdleReset ();
			}
	}

	/// <summary>
	/// 移动状态
	/// </summary>
	public virtual void MoveState ()
	{
		if (Move) {
			// MoveStay is given HitWall, then the branch on Move.Do decides whether to keep
			// running, sprinting or climbing. LockRun replaces Run or Sprint while Lock is held.
			Move.MoveStay (Button.Move, Button.Sprint, HitWall);
			switch (Move.Do) {
			case MainMoveStates.Run:
				CharacterMoveState = Button.Lock ? CharacterMoveStates.LockRun : CharacterMoveStates.Run;
				// Running ends when the run check fails or the stick is centred.
				if (!Move.MoveStay (Button.Move, true, true, Button.Lock, Target && Target.Target.character ? Target.Target.character.position : transform.position + transform.forward) || Button.Move == Vector2.zero)
					MoveOver ();
				break;
			case MainMoveStates.Sprint:
				CharacterMoveState = Button.Lock ? CharacterMoveStates.LockRun : CharacterMoveStates.Sprint;
				// Sprinting ends when the sprint check fails or the Sprint button is released.
				if (!Move.SprintStay (Button.Move, Button.Sprint, true, true, Button.Lock, Target && Target.Target.character ? Target.Target.character.position : transform.position + transform.forward) || !Button.Sprint)
					MoveOver ();
				break;
			case MainMoveStates.UpWall:
				CharacterMoveState = CharacterMoveStates.UpWall;
				// Turns the character toward the recorded wall or character contact point at speed
				// 10 while climbing.
				CALMEVIO_Character.RotateTo (transform, HitPoint, 10, CALMEVIO_Character.CharacterSides.Forward, true);
				if (!Move.UpWallStay (Button.Attack_UpWall, Button.Interact)) {
					MoveOver ();
					// HitWall is cleared only here, in MoveReset, or by a later collision setting
					// it again.
					HitWall = false;
					IdleReset2 ();
				}
				break;
			}
			// These flags let CanAttack and CanInteract use the wall routes while HitWall is set.
			canAttack = Move.CanAttack;
			canInteract = Move.CanInteract;
			allAnimationsList.PlayID = Move.PlayID;
			allAnimationsList.PlaySpeed = Move.PlaySpeed;
		}
	}

	/// <summary>
	/// 移动状态结束
	/// </summary>
	public virtual void MoveOver ()
	{
		// MoveOver ends the move and returns to Idle. MoveReset is used when another state takes
		// over: it also clears HitWall and the wall flags but leaves CharacterState alone.
		CharacterMoveState = CharacterMoveStates.None;
		if (Move)
			Move.MoveExit ();
		IdleReset ();
		CharacterState = CharacterStates.Idle;
	}

	/// <summary>
	/// 移动状态重置
	/// </summary>
	public virtual void MoveReset ()
	{
		CharacterMoveState = CharacterMoveStates.None;
		if (Move)
			Move.MoveReset ();
		HitWall = false;
		canAttack = false;
		canInteract = false;
	}

	/// <summary>
	/// 攻击更新
	/// </summary>
	public virtual void AttackUpdate ()
	{
		// Runs in every state, with the four separate attack buttons, unlike the single combined
		// flag AttackState passes.
		if (Attack) {
			Attack.AttackUpdate ();
			Attack.AttackStay (Button.Attack_Normal, Button.Attack_AddNormal, Button.Attack_AddUp, Button.Attack_AddDown);
		}
	}

	/// <summary>
	/// 可否转换到攻击状态
	/// </summary>
	public virtual void CanAttack ()
	{
		// There are three entry routes. Against a wall, entry needs the climb's canAttack flag.
		// Holding Sprint allows only the sprint attack. Otherwise the normal attack buttons are
		// used.
		if (HitWall) {
			if (canAttack)
				if (Attack)
					if (Attack.AttackUpWallEnter (canAttack)) {//攻击逻辑进入
						CharacterState = CharacterStates.Attack;
						IdleReset ();
						MoveReset ();
						InteractReset (false);
					}
		} else if (Button.Sprint) {
			if (Attack)
				if (Attack.AttackSprintEnter (Button.Attack_Sprint)) {//攻击逻辑进入
					CharacterState = CharacterStates.Attack;
					IdleReset ();
					MoveReset ();
					InteractReset (false);
				}
		} else if (Attack) {
			if (Attack.AttackEnter (Button.Attack_Normal, Button.Attack_AddNormal, Button.Attack_AddUp, Button.Attack_AddDown)) {//攻击逻辑进入
				CharacterState = CharacterStates.Attack;
				IdleReset ();
				MoveReset ();
				InteractReset (false);
			}
		}
	}

	/// <summary>
	/// 攻击状态
	/// </summary>
	public virtual void AttackState ()
	{
		if (Attack) {
			// AttackStay returning false ends the attack; the four buttons are merged into one
			// flag here.
			if (!Attack.AttackStay (Button.Attack_Normal || Button.Attack_AddNormal || Button.Attack_AddUp || Button.Attack_AddDown))//攻击逻辑维持
				AttackOver ();//逻辑结束

			allAnimationsList.PlayID = Attack.PlayID;
		}
	}

	/// <summary>
	/// 攻击状态结束
	/// </summary>
	public virtual void AttackOver ()
	{
		// AttackOver resets only Idle and Move before returning to Idle.
		IdleReset ();
		MoveReset ();
		CharacterState = CharacterStates.Idle;
	}

	/// <summary>
	/// 攻击状态重置
	/// </summary>
	public virtual void AttackReset ()
	{
		if (Attack)
			Attack.AttackReset ();
	}

	/// <summary>
	/// 受击冷却更新
	/// </summary>
	public virtual void BeatenUpdate ()
	{
		// Counts down in seconds and can end slightly below zero.
		if (BeatenCD > 0)
			BeatenCD -= Time.deltaTime;
	}

	/// <summary>
	/// 判断当前的行为和动画状态让角色可否被攻击
	/// </summary>
	public virtual void CanBeaten ()
	{
		// Defending blocks the hit entirely. Beatening is set from outside this check, for example
		// by another character's UpCharacter.
		if (CharacterState == CharacterStates.BackNormal || CharacterState == CharacterStates.BeInteract)
			return;

		if (Defense && Defense.Defenseing)
			Debug.Log ("防御");
		else if (Beaten)
			if (Beaten.Enabled)
				if (Beaten.Beatening) {//被攻击逻辑进入
					CharacterState = CharacterStates.Beaten;
					IdleReset ();
					MoveReset ();
					AttackReset ();
					if (!SpecialInteract)
						InteractReset ();
					DefenseReset ();
					// BeatenOver sets the cooldown to 2, below the threshold. It exceeds 4 on
					// entry only when 1.5 increments from BeatenState remain because the beaten
					// state ended some other way, for example 2 + 1.5 + 1.5 = 5, minus elapsed
					// time.
					if (BeatenCD > 4)
						ThrowWeapon ();
				}
	}

	/// <summary>
	/// 被攻击状态
	/// </summary>
	public virtual void BeatenState ()
	{
		// The hit kind is recomputed only while Beatening is true: any airborne pose gives
		// Sky_Any, standing gives Ground_Stand, and lying gives Ground_FallDown.
		if (Beaten)
			if (Beaten.Beatening) {
				switch (CharacterIdleState) {
				case CharacterIdleStates.Sky_Stand:
					CharacterBeatenState = CharacterBeatenStates.Sky_Any;
					break;
				case CharacterIdleStates.Sky_Lie:
					CharacterBeatenState = CharacterBeatenStates.Sky_Any;
					break;
				case CharacterIdleStates.Sky_Stomach:
					CharacterBeatenState = CharacterBeatenStates.Sky_Any;
					break;
				case CharacterIdleStates.Ground_Stand:
					CharacterBeatenState = CharacterBeatenStates.Ground_Stand;
					break;
				case CharacterIdleStates.Ground_Lie:
					CharacterBeatenState = CharacterBeatenStates.Ground_FallDown;
					break;
				case CharacterIdleStates.Ground_Stomach:
					CharacterBeatenState = CharacterBeatenStates.Ground_FallDown;
					break;
				}
				// Adds 1.5 for each frame in which Beatening is true.
				BeatenCD += 1.5f;
			}
		if (Beaten)
			if (Beaten.BeatenStay (CharacterBeatenState, CharacterFaceState))//被攻击逻辑维持
				BeatenOver ();//逻辑结束
		if (Beaten)
			allAnimationsList.PlayID = Beaten.PlayID;
	}

	/// <summary>
	/// 被攻击状态结束
	/// </summary>
	public virtual void BeatenOver ()
	{
		IdleReset ();
		MoveReset ();
		AttackReset ();
		InteractReset ();
		CharacterBeatenState = CharacterBeatenStates.None;
		CharacterState = CharacterStates.Idle;
		BeatenCD = 2;
	}

	/// <summary>
	/// 被攻击状态重置
	/// </summary>
	public virtual void BeatenReset ()
	{
		if (Beaten)
			Beaten.BeatenReset ();
		CharacterBeatenState = CharacterBeatenStates.None;
	}

	/// <summary>
	/// 被攻击状态重置2
	/// </summary>
	public virtual void BeatenReset2 ()
	{
		if (Beaten)
			Beaten.BeatenReset2 ();
		CharacterBeatenState = CharacterBeatenStates.None;
	}

	/// <summary>
	/// 被攻击状态启用
	/// </summary>
	public virtual void BeatenEnabled (bool _Enabled)
	{
		if (Beaten)
			Beaten.Enabled = _Enabled;
	}

	/// <summary>
	/// 交互
	/// </summary>
	public virtual void InteractUpdate ()
	{//交互状态更新
		if (Interact) {
			// Disabled every frame and re-enabled only when Ready. CanInteract and CanBeInteract,
			// later in the frame, can enable it again.
			Interact.Enabled = false;
			Interact.InteractUpdate (CharacterMainState, CharacterFaceState);
			if (Interact.InteractState == InteractStates.Ready)
				Interact.Enabled = true;
		}
	}

	/// <summary>
	/// 交互移动后更新
	/// </summary>
	public virtual void InteractLateUpdate ()
	{
		if (Interact) {
			// Overrides the current state whatever it is, so a partner's action can pull this
			// character into an interaction.
			if (Interact.InteractState == InteractStates.Initiative)
				CharacterState = CharacterStates.Interact;
			if (Interact.InteractState == InteractStates.Passive)
				CharacterState = CharacterStates.BeInteract;
		}
	}

	/// <summary>
	/// 能否交互
	/// </summary>
	public virtual void CanInteract ()
	{
		if (CharacterState == CharacterStates.BackNormal || CharacterState == CharacterStates.Beaten)
			return;
		if (Interact)
			if (Target) {
				Interact.Enabled = true;
				// Against a wall, the climb's canInteract flag replaces the Interact button as the
				// trigger.
				if (HitWall) {
					if (canInteract)
						if (Interact.InteractEnter (canInteract, Target.Target)) {
							CharacterState = CharacterStates.Interact;
							IdleReset ();
							MoveReset ();
							BeatenReset ();
							DefenseReset ();
						}
				} else {
					if (Interact.InteractEnter (Button.Interact, Target.Target)) {
						CharacterState = CharacterStates.Interact;
						IdleReset ();
						MoveReset ();
						BeatenReset ();
						DefenseReset ();
					}
				}
			}
	}

	/// <summary>
	/// 能否被交互
	/// </summary>
	public virtual void CanBeInteract ()
	{
		if (CharacterState == CharacterStates.BackNormal || CharacterState == CharacterStates.Attack)
			return;
		if (Interact) {
			Interact.Enabled = true;
			// Passive is set from outside this check, for example by a partner's
			// QuickInteractState.
			if (Interact.InteractState == InteractStates.Passive) {
				CharacterState = CharacterStates.BeInteract;
				IdleReset ();
				MoveReset ();
				BeatenReset ();
				BeatenReset2 ();
			}
		}
	}

	/// <summary>
	/// 交互状态
	/// </summary>
	public virtual void InteractState ()
	{
		if (Interact)
			if (Target) {
				// Keeps the state in step with the role: the initiator can be hit, while the
				// passive side cannot and has its defense converted first.
				if (Interact.InteractState == InteractStates.Initiative) {
					CharacterState = CharacterStates.Interact;
					BeatenEnabled (true);
				}
				if (Interact.InteractState == InteractStates.Passive) {
					Defenseing ();
					CharacterState = CharacterStates.BeInteract;
					BeatenEnabled (false);
				}
			
				// InteractStay returns true when the interaction is over.
				if (Interact.InteractStay (Target.Target.interact, Target.Target))
					InteractOver ();//逻辑结束
				
				allAnimationsList.PlayID = Interact.PlayID;
			}
		// The weapon is updated with whether the stick is moved, even when there is no target.
		if (Weapon)
			Weapon.WeaponStay (Button.Move != Vector2.zero);
	}

	/// <summary>
	/// 触发特殊交互
	/// </summary>
	/// <param name="playID">发起者动画ID</param>
	/// <param name="target">交互目标</param>
	public virtual void QuickInteract (int playID, TargetDate target)
	{
		// Links both sides: each gets SpecialInteract, this side stores the target, and the
		// target's logic stores this character's current Target.Target. target.logic and Target
		// must be set. This side then becomes the initiator.
		Interact.QuickInteract (target, playID);
		SpecialInteract = true;
		InteractTarget = target;
		InteractTarget.logic.SpecialInteract = true;
		InteractTarget.logic.InteractTarget = Target.Target;
		Interact.InteractState = InteractStates.Initiative;
	}

	/// <summary>
	/// 特殊交互状态
	/// </summary>
	public virtual void QuickInteractState ()
	{
		if (Interact)
			if (InteractTarget != null) {
				if (Interact.InteractState == InteractStates.Initiative) {
					CharacterState = CharacterStates.Interact;
					// The initiator pushes the partner into Passive every frame, and neither side
					// can be hit.
					InteractTarget.interact.InteractState = InteractStates.Passive;
					BeatenEnabled (false);
				}
				if (Interact.InteractState == InteractStates.Passive) {
					CharacterState = CharacterStates.BeInteract;
					BeatenEnabled (false);
				}
				
				if (Interact.InteractStay ()) {
					InteractOver ();//逻辑结束
					// Only this side's SpecialInteract is cleared; the partner clears its own when
					// its own InteractStay completes.
					SpecialInteract = false;
				}
				allAnimationsList.PlayID = Interact.PlayID;
			}
	}

	/// <summary>
	/// 交互状态结束
	/// </summary>
	public virtual void InteractOver ()
	{
		
		// Unlike the other exits, this one does not reset Idle or the Interact component.
		MoveReset ();
		AttackReset ();
		BeatenReset ();
		BeatenEnabled (true);
		DefenseReset ();
		CharacterState = CharacterStates.Idle;
	}

	/// <summary>
	/// 交互状态重置
	/// </summary>
	public virtual void InteractReset ()
	{
		if (Interact)
			Interact.InteractReset ();
	}

	///交互状态重置
	public virtual void InteractReset (bool ifOK)
	{
		// This overload only toggles Enabled; the parameterless one resets the Interact component.
		if (Interact)
			Interact.Enabled = ifOK;
	}

	/// <summary>
	/// 防御更新
	/// </summary>
	public virtual void DefenseUpdate ()
	{
		// Clears the Defenseing flag whenever the state is neither Defense nor BeInteract.
		if (Defense)
			if (Defense.Defenseing)
				if (CharacterState != CharacterStates.Defense)
					if (CharacterState != CharacterStates.BeInteract)
						Defense.Defenseing = false;
	}

	/// <summary>
	/// 可否转换到防御状态
	/// </summary>
	public virtual void CanDefense ()
	{
		// Defense cannot start during recovery, on a wall, or while the last hit was "SpecialHit".
		if (CharacterState == CharacterStates.BackNormal || HitWall)
			return;
		if (Beaten)
			if (Beaten.BeatenedState == "SpecialHit")
				return;
		if (Defense)
			if (Defense.DefenseEnter (Button.Defense)) {//防御逻辑进入
				CharacterState = CharacterStates.Defense;
				IdleReset ();
				MoveReset ();
			}
	}

	/// <summary>
	/// 防御状态
	/// </summary>
	public virtual void DefenseState ()
	{
		// A "SpecialHit" breaks the guard straight into Beaten, without the resets that CanBeaten
		// performs.
		if (Beaten && Beaten.BeatenedState == "SpecialHit") {
			CharacterState = CharacterStates.Beaten;
			DefenseReset ();
		} else if (Defense) {
			// DefenseStay returns true when the guard ends.
			if (Defense.DefenseStay ())//防御逻辑维持
				DefenseOver ();//逻辑结束
			allAnimationsList.PlayID = Defense.PlayID;
		}
	}

	/// <summary>
	/// 防御状态结束
	/// </summary>
	public virtual void DefenseOver ()
	{
		// Defense is dereferenced without a check; it is called only from DefenseState, which has
		// already checked it.
		Defense.DefenseExit ();
		IdleReset ();
		MoveReset ();
		BeatenReset ();
		CharacterState = CharacterStates.Idle;
	}

	/// <summary>
	/// 防御状态重置
	/// </summary>
	public virtual void DefenseReset ()
	{
		if (Defense)
			Defense.DefenseReset ();
	}

	/// <summary>
	/// 防御转入交互并重置
	/// </summary>
	public virtual void Defenseing ()
	{
		// Called by InteractState when this character becomes the passive side.
		if (Defense) {
			Defense.DefenseToInteract ();
			Defense.DefenseReset ();
		}
	}

	/// <summary>
	/// 武器
	/// </summary>
	public virtual void WeaponUpdate ()
	{
		if (Weapon)
			Weapon.WeaponUpdate ();
	}

	/// <summary>
	/// 可否使用武器
	/// </summary>
	public virtual void CanWeapon ()
	{
		// The Interact button also drives CanInteract, and both run in the same Ground_Stand
		// frame.
		if (Button.Interact)
			if (Weapon)
				Weapon.WeaponEnter (Button.Move != Vector2.zero, true);
	}

	/// <summary>
	/// 扔掉武器
	/// </summary>
	public virtual void ThrowWeapon ()
	{
		if (Weapon)
			if (Weapon.HasWeapon)
				Weapon.WeaponEnter (false, false);
	}

	/// <summary>
	/// 冲刺撞墙检测
	/// </summary>
	public virtual void OnControllerColliderHit (ControllerColliderHit hit)
	{
		// Called by Unity when the CharacterController collides during a move. Only a forward
		// contact with an object named exactly "Wall", while sprinting with climbing enabled,
		// records the wall, and HitWall is passed to MoveStay on the next frame.
		if (CharacterState == CharacterStates.Move)
			if (Move)
				if (Move.Enabled_UpWall)
					if (Move.Do == MainMoveStates.Sprint) {
						string direction = CALMEVIO_Character.Driection (hit.point, transform, CALMEVIO_Character.DriectionStates.ForwardAndBack);
						if (hit.gameObject.name == "Wall")
							if (direction == "Forward") {
								HitWall = true;
								HitPoint = hit.point;
							}
					}
	}

	/// <summary>
	/// 冲刺撞到角色
	/// </summary>
	public virtual void UpCharacter (Transform _cha)
	{
		if (CharacterState == CharacterStates.Move)
			if (Move)
				if (Move.Enabled_UpWall)
					if (Move.Do == MainMoveStates.Sprint) {
						// Looks for the logic on the hit object's root, so the collider may sit on
						// any child.
						other = _cha.root.GetComponent(typeof(CharacterLogic)) as CharacterLogic;
						if (other)
							if (other.CharacterIdleState == CharacterIdleStates.Ground_Stand) {
								HitWall = true;
								HitPoint = _cha.position;
								other.Beaten.Beatening = true;
								other.Beaten.OnUpBody (_cha);
							}
					}
	}

	public virtual void Main ()
	{
	}
}
