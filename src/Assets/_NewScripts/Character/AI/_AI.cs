/*
 * Drives a character from simulated button presses instead of player input. Each frame Update
 * forwards the previous frame's Button values to the Controller and clears them. It then refreshes
 * Target and Distance from characterLogic and lets the logic for the current mode press new
 * buttons or call AI_Move and AI_Attack. In Free mode, AILogic picks a distance band by AI_Level
 * and then an action from a random 0–9 roll that is held in an aiDatas for a few seconds.
 * NowBehaviour stores the chosen action as a label, and that label feeds back into both the rolls
 * and the middle-range logic.
 */
using UnityEngine;
using System;

[System.Serializable]
[RequireComponent (typeof (AI_Attack))]
[RequireComponent (typeof (AI_Move))]
public class _AI : MonoBehaviour {
	public AI_Attack ai_Attack;
	public AI_Move ai_Move;

	public AIModes AIMode;
	public AI_Levels AI_Level = AI_Levels.Normal;
	public CharacterLogic characterLogic;
	public CharacterLogic FriendLogic;
	public CharacterLogic BossLogic;
	/// <summary>
	/// Root transform of the character, used for Distance and for the ground-height check in
	/// Abnormal_Logic.
	/// </summary>
	private Transform character;

	public _AI Target;
	public bool ifNav;
	public _AIBehavior AIBehaviour;
	
	public Controller controller;
	private CharacterData characterData;
	/// <summary>
	/// Presses made during one Update are held here and reach the Controller only at the start of
	/// the next Update.
	/// </summary>
	public Buttons Button = new Buttons();
	/// <summary>
	/// Updated only while a Target exists, so it keeps its last value when Target is null.
	/// </summary>
	private float Distance;
	/// <summary>
	/// Label written by each action method and compared as a string by AILogic and
	/// Middle_Normal_Logic.
	/// </summary>
	public String NowBehaviour;
	
	/// <summary>
	/// Each roll holds a state from 0 to 9 while its timer runs and -1 for the single call between
	/// rolls.
	/// </summary>
	private aiDatas Near_Normal_Probability = new aiDatas();
	private aiDatas Near_Abnormal_Probability = new aiDatas();
	private aiDatas Middle_Normal_Probability = new aiDatas();
	/// <summary>
	/// Seconds spent repeating an attack or interact label in the middle band; Near_Normal_Logic
	/// sets it back to 0.
	/// </summary>
	public float MiddleTime;
	
	/// <summary>
	/// Unity calls this in the editor when the component is added or reset; both references are
	/// taken from the root object.
	/// </summary>
	public virtual void Reset () {
		characterLogic = this.transform.root.GetComponent(typeof(CharacterLogic)) as CharacterLogic;
		controller = this.transform.root.GetComponentInChildren(typeof(Controller)) as Controller;
	}	
	
	// Use this for initialization
	public virtual void Start () {
		// Start needs characterLogic to be assigned already, by Reset or in the inspector, because
		// the Target chain is read from it.
		character = this.transform.root;
		Target = characterLogic.Target.Target.ai;

		// RequireComponent normally guarantees both components; the log only reports a missing
		// one, and later calls guard against null.
		ai_Attack = this.gameObject.GetComponent(typeof(AI_Attack)) as AI_Attack;
		ai_Move = this.gameObject.GetComponent(typeof(AI_Move)) as AI_Move;
		if (!ai_Attack)
			Debug.LogError("没有获取到AI_Attack组件");
		if (!ai_Move)
			Debug.LogError("没有获取到AI_Move组件");

		characterData = this.transform.root.GetComponent(typeof(CharacterData)) as CharacterData;
	}
	
	/// <summary>
	/// Does nothing without a controller. The same flags are sent every frame, so a flag left true
	/// stays pressed.
	/// </summary>
	public virtual void ButtonSet () {
		if (controller) { 
			controller.Input_Move(Button.Move.x, Button.Move.y);
			controller.Input_Lock(Button.Lock);
			controller.Input_Sprint(Button.Sprint);
			controller.Input_NormalAttack(Button.Attack_Normal);
			controller.Input_AddAttack(Button.Attack_AddNormal);
			controller.Input_UpAttack(Button.Attack_AddUp);
			controller.Input_DownAttack(Button.Attack_AddDown);
			controller.Input_SprintAttack(Button.Attack_Sprint);
			controller.Input_UpWallAttack(Button.Attack_UpWall);
			controller.Input_Interact(Button.Interact);
			controller.Input_Defense(Button.Defense);
			controller.Input_Special(Button.Special);
			controller.Input_SpecialAdd(Button.SpecialAdd);		
		}
	}
	
	/// <summary>
	/// Lock is not cleared here, so it keeps whatever value it was last given.
	/// </summary>
	public virtual void ButtonReset () {
		Button.Move = Vector2.zero;
		Button.Sprint = false;
		Button.Attack_Normal = false;
		Button.Attack_AddNormal = false;
		Button.Attack_AddUp = false;
		Button.Attack_AddDown = false;
		Button.Attack_Sprint = false;
		Button.Attack_UpWall = false;
		Button.Interact = false;
		Button.Defense = false;
		Button.Special = false;
		Button.SpecialAdd = false;		
	}
	
	/// <summary>
	/// Also callable from the inspector context menu; it copies the current target and nav flag to
	/// AI_Move before SetAITrigger.
	/// </summary>
	[ContextMenu("AIMoveSet")]
	public virtual void AIMoveSet () {
		Target = characterLogic.Target.Target.ai;
		ai_Move.Target = Target.ai_Move;
		ai_Move.ifNav = ifNav;
		ai_Move.SetAITrigger();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Runs in every mode, including Disabled, and receives the Distance computed on the
		// previous frame.
		if (ai_Move) ai_Move.MoveUpdate(Distance);
		if (AIMode != AIModes.Disabled) {
			// Sending first and then clearing means the presses from the last frame reach the
			// Controller once, and this frame's logic starts from released buttons.
			this.ButtonSet();
			this.ButtonReset();
			Target = characterLogic.Target.Target.ai;
			if (Target) {
				Distance = (Target.character.position - character.position).magnitude;
				if (ai_Move) ai_Move.Target = Target.ai_Move;
			}
		}
		// Each mode is tested separately, but AIMode holds a single value, so at most one of these
		// blocks acts.
		if (AIMode == AIModes.Free) this.AILogic ();
		if (AIMode == AIModes.OnlyIdle) { 
			this.Idle ();
			// Idle clears the buttons first, so this Defense press set afterwards survives until
			// the next ButtonSet.
			if (characterLogic.CharacterMainState == CharacterMainStates.Abnormal) Button.Defense = true;
		}
		if (AIMode == AIModes.OnlyBackNormal)
			Button.Defense = true;
		if (AIMode == AIModes.OnlyMove) {
			if (characterLogic.CharacterMainState == CharacterMainStates.Abnormal) Button.Defense = true;
			this.Move ();
		}
		if (AIMode == AIModes.OnlyAttack) { 
			if (characterLogic.CharacterMainState == CharacterMainStates.Abnormal) Button.Defense = true;
			this.NormalAttack ();
		}
		if (AIMode == AIModes.OnlyInteract) { 
			if (characterLogic.CharacterMainState == CharacterMainStates.Abnormal) Button.Defense = true;
			this.Interact ();
		}
		if (AIMode == AIModes.OnlyDefense)
			this.Defense ();
	}
	
	/// <summary>
	/// The bands are half-open: at Normal level a Distance of exactly 2.0 falls in the middle band
	/// (2 ≤ 2 &lt; 5), not the near band. A Distance of 100 or more matches no band. VeryEasy and
	/// Easy have no middle band.
	/// </summary>
	public virtual void AILogic () {
		if (characterLogic.CharacterMainState == CharacterMainStates.Normal) {
			if (AI_Level == AI_Levels.VeryEasy) {
				if (LimitBool(Distance, 0, 5)) Near_Normal_Logic();
				if (LimitBool(Distance, 5, 100)) Far_Normal_Logic();
			} else if (AI_Level == AI_Levels.Easy) {
				if (LimitBool(Distance, 0, 4)) Near_Normal_Logic();
				if (LimitBool(Distance, 4, 100)) Far_Normal_Logic();
			} else if (AI_Level == AI_Levels.Normal) {
				if (LimitBool(Distance, 0, 2)) Near_Normal_Logic();
				if (LimitBool(Distance, 2, 5)) Middle_Normal_Logic();
				if (LimitBool(Distance, 5, 100)) Far_Normal_Logic();
			} else if (AI_Level == AI_Levels.Hard) {
				if (LimitBool(Distance, 0, 2)) Near_Normal_Logic();
				if (LimitBool(Distance, 2, 5)) Middle_Normal_Logic();
				if (LimitBool(Distance, 5, 100)) Far_Normal_Logic();
			} else if (AI_Level == AI_Levels.VeryHard) {
				if (LimitBool(Distance, 0, 2)) Near_Normal_Logic();
				if (LimitBool(Distance, 2, 5)) Middle_Normal_Logic();
				if (LimitBool(Distance, 5, 100)) Far_Normal_Logic();
			}
		}
		// Checked separately from the Normal branch, so the abnormal defence logic runs whenever
		// the main state is Abnormal.
		if (characterLogic.CharacterMainState == CharacterMainStates.Abnormal)
			Abnormal_Logic();
		
		// The rolls advance after the decisions, so each decision reads the value from the
		// previous call. While the last action was NormalAttack, the near and middle rolls neither
		// count down nor reroll, so the same band keeps being chosen.
		if (NowBehaviour != "普通攻击") Near_Normal_Probability = Probability(Near_Normal_Probability, UnityEngine.Random.Range(1.5f, 3.0f));
		Near_Abnormal_Probability = Probability(Near_Abnormal_Probability, UnityEngine.Random.Range(1.0f, 2.0f));
		if (NowBehaviour != "普通攻击") Middle_Normal_Probability = Probability(Middle_Normal_Probability, UnityEngine.Random.Range(1.5f, 3.0f));
	}
	
	/// <summary>
	/// Chooses an action from the target's CharacterState and AI_Level, using bands on the near
	/// roll. The state groups are disjoint, so only one block runs. A roll of -1 matches no band
	/// and nothing happens that frame. For example, at Normal level with the target idle and a roll
	/// of 4, NormalAttack runs and then SpecialAttack. If Power is 100 or more, the special label
	/// replaces the attack label and the normal attack is reset.
	/// </summary>
	public virtual void Near_Normal_Logic () {
		if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Idle || Target.characterLogic.CharacterState == CharacterStates.Move) {
				if (AI_Level == AI_Levels.VeryEasy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Move();
					if (LimitBool(Near_Normal_Probability.state, 5, 7)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 7, 9)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 9, 10)) Interact();
				} else if (AI_Level == AI_Levels.Easy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 2)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 2, 3)) Interact();
					if (LimitBool(Near_Normal_Probability.state, 3, 5)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 5, 10)) Move();
				} else if (AI_Level == AI_Levels.Normal) {
					if (LimitBool(Near_Normal_Probability.state, 0, 3)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 3, 5)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 5, 7)) Interact();
					if (LimitBool(Near_Normal_Probability.state, 7, 10)) Move();
				} else if (AI_Level == AI_Levels.Hard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 6)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 6, 8)) Interact();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) Move();
				} else if (AI_Level == AI_Levels.VeryHard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 7)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 7, 8)) Interact();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) Move();
				}
			}
		// The target is attacking or interacting, so the higher levels shift more of the 0–9 roll
		// toward Defense and special attacks.
		if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Attack || Target.characterLogic.CharacterState == CharacterStates.Interact) {
				if (AI_Level == AI_Levels.VeryEasy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Move();
					if (LimitBool(Near_Normal_Probability.state, 5, 10)) OutAttack();
				} else if (AI_Level == AI_Levels.Easy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Move();
					if (LimitBool(Near_Normal_Probability.state, 5, 8)) OutAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) NormalAttack();
				} else if (AI_Level == AI_Levels.Normal) {
					if (LimitBool(Near_Normal_Probability.state, 0, 3)) Move();
					if (LimitBool(Near_Normal_Probability.state, 3, 5)) OutAttack();
					if (LimitBool(Near_Normal_Probability.state, 5, 7)) Defense();
					if (LimitBool(Near_Normal_Probability.state, 7, 8)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 9)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 9, 10)) SpecialAttack();
				} else if (AI_Level == AI_Levels.Hard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 2)) OutAttack();
					if (LimitBool(Near_Normal_Probability.state, 2, 5)) Defense();
					if (LimitBool(Near_Normal_Probability.state, 5, 7)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 7, 9)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 9, 10)) SpecialAttack();
				} else if (AI_Level == AI_Levels.VeryHard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 1)) OutAttack();
					if (LimitBool(Near_Normal_Probability.state, 1, 4)) Defense();
					if (LimitBool(Near_Normal_Probability.state, 4, 6)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 6, 8)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) SpecialAttack();
				}
			}
		// At VeryHard, 8 of the 10 roll values lead to a special or special-add attempt, and each
		// attempt does nothing when Power is too low.
		if (Target && Target.characterLogic.CharacterState == CharacterStates.BackNormal) {
				if (AI_Level == AI_Levels.VeryEasy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 5, 10)) OutAttack();
				} else if (AI_Level == AI_Levels.Easy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 5, 10)) OutAttack();
				} else if (AI_Level == AI_Levels.Normal) {
					if (LimitBool(Near_Normal_Probability.state, 0, 5)) Move();
					if (LimitBool(Near_Normal_Probability.state, 5, 6)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 6, 7)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 7, 10)) OutAttack();
				} else if (AI_Level == AI_Levels.Hard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 2)) Move();
					if (LimitBool(Near_Normal_Probability.state, 2, 5)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 5, 8)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) OutAttack();
				} else if (AI_Level == AI_Levels.VeryHard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 4)) SpecialAddAttack();
					if (LimitBool(Near_Normal_Probability.state, 4, 8)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) OutAttack();
				}
			}
		if (Target) if (Target.characterLogic.CharacterState ==  CharacterStates.Beaten || Target.characterLogic.CharacterState ==  CharacterStates.BeInteract) {
				// VeryEasy ignores the roll here and always idles.
				if (AI_Level == AI_Levels.VeryEasy) Idle();
				else if (AI_Level == AI_Levels.Easy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 8)) Move();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) NormalAttack();
				} else if (AI_Level == AI_Levels.Normal) {
					if (LimitBool(Near_Normal_Probability.state, 0, 7)) Move();
					if (LimitBool(Near_Normal_Probability.state, 7, 8)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 9)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 9, 10)) Interact();
				} else if (AI_Level == AI_Levels.Hard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 6)) Move();
					if (LimitBool(Near_Normal_Probability.state, 6, 8)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) Interact();
				} else if (AI_Level == AI_Levels.VeryHard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 8)) {
						NormalAttack();
						SpecialAttack();
					}
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) Interact();
				}
			}
		if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Defense) {
				if (AI_Level == AI_Levels.VeryEasy) Idle();
				else if (AI_Level == AI_Levels.Easy) {
					if (LimitBool(Near_Normal_Probability.state, 0, 8)) Idle();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) NormalAttack();
				} else if (AI_Level == AI_Levels.Normal) {
					if (LimitBool(Near_Normal_Probability.state, 0, 4)) Move();
					if (LimitBool(Near_Normal_Probability.state, 4, 7)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 7, 8)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 8, 10)) SpecialAddAttack();
				} else if (AI_Level == AI_Levels.Hard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 2)) Move();
					if (LimitBool(Near_Normal_Probability.state, 2, 4)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 4, 7)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 7, 10)) SpecialAddAttack();
				} else if (AI_Level == AI_Levels.VeryHard) {
					if (LimitBool(Near_Normal_Probability.state, 0, 3)) NormalAttack();
					if (LimitBool(Near_Normal_Probability.state, 3, 6)) SpecialAttack();
					if (LimitBool(Near_Normal_Probability.state, 6, 10)) SpecialAddAttack();
				}
			}
		// Zeroing here restarts the middle-range timer whenever the character comes back into
		// close range.
		MiddleTime = 0;
	}
	
	/// <summary>
	/// Acts only when the target is Idle, Moving, Beaten or BeInteract. An attack or interact label
	/// already set is repeated, and MiddleTime grows each frame; after 3 s the character moves
	/// instead. With no such label, it makes a fresh choice from the middle roll.
	/// </summary>
	public virtual void Middle_Normal_Logic () {
		if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Idle || Target.characterLogic.CharacterState == CharacterStates.Move || Target.characterLogic.CharacterState == CharacterStates.Beaten || Target.characterLogic.CharacterState == CharacterStates.BeInteract)
				if (MiddleTime >= 3f) {
				Move();
				NormalAttackReset();
				// State 3 lies in the Move band at Normal (3–5), Hard (2–4) and VeryHard (0–4).
				// MiddleTime stays at 3 or more until Near_Normal_Logic zeroes it, so this branch
				// repeats every frame in the middle band.
				Middle_Normal_Probability.state = 3;
			} else {
				if (NowBehaviour == "互动攻击") {
					MiddleTime += Time.deltaTime;
					Interact();
				}
				if (NowBehaviour == "普通攻击") {
					MiddleTime += Time.deltaTime;
					NormalAttack();
				}
				if (NowBehaviour == "特殊攻击") {
					MiddleTime += Time.deltaTime;
					SpecialAttack();
				}
				// Only Normal, Hard and VeryHard are handled, matching the levels whose AILogic
				// has a middle band.
				if (NowBehaviour != "互动攻击" && NowBehaviour != "普通攻击" && NowBehaviour != "特殊攻击") {
					if (AI_Level == AI_Levels.Normal) {
						if (LimitBool(Middle_Normal_Probability.state, 0, 3)) Idle();
						if (LimitBool(Middle_Normal_Probability.state, 3, 5)) Move();
						if (LimitBool(Middle_Normal_Probability.state, 5, 10)) NormalAttack();
					} else if (AI_Level == AI_Levels.Hard) {
						if (LimitBool(Middle_Normal_Probability.state, 0, 2)) Idle();
						if (LimitBool(Middle_Normal_Probability.state, 2, 4)) Move();
						if (LimitBool(Middle_Normal_Probability.state, 4, 10)) NormalAttack();
					} else if (AI_Level == AI_Levels.VeryHard) {
						if (LimitBool(Middle_Normal_Probability.state, 0, 4)) Move();
						if (LimitBool(Middle_Normal_Probability.state, 4, 10)) NormalAttack();
					}
				}
			}
	}
	
	/// <summary>
	/// Past the middle band, the character only approaches through AI_Move.
	/// </summary>
	public virtual void Far_Normal_Logic () {
		Move();
	}
	
	public virtual void Abnormal_Logic () {
		// Ground contact is an exact float comparison with GroundHeight; a position below
		// GroundHeight matches neither branch.
		if (character.position.y == characterLogic.GroundHeight) {
			// A target that is idle, moving or defending triggers Defense on rolls 6–9 (4 of 10
			// values). An attacking target triggers it on 4–9, and a beaten or recovering target
			// triggers it always.
			if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Idle || Target.characterLogic.CharacterState == CharacterStates.Move || Target.characterLogic.CharacterState == CharacterStates.Defense) 
					if (LimitBool(Near_Abnormal_Probability.state, 6, 10)) Defense();
			if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Attack || Target.characterLogic.CharacterState == CharacterStates.Interact)
					if (LimitBool(Near_Abnormal_Probability.state, 4, 10)) Defense();
			if (Target) if (Target.characterLogic.CharacterState == CharacterStates.Beaten || Target.characterLogic.CharacterState == CharacterStates.BeInteract || Target.characterLogic.CharacterState == CharacterStates.BackNormal)
					Defense();
		}
		// In the air, Defense is tried on rolls 6–9 whatever the target is doing.
		if (character.position.y > characterLogic.GroundHeight)
			if (LimitBool(Near_Abnormal_Probability.state, 6, 10)) Defense();
	}
	
	/// <summary>
	/// Clears every press made earlier this frame, including Defense set by earlier logic in the
	/// same frame.
	/// </summary>
	public virtual void Idle () {
		ButtonReset();
	}
	
	/// <summary>
	/// The label changes only when AI_Move exists.
	/// </summary>
	public virtual void Move () {
		if (ai_Move) { 
			ai_Move.MoveStay();
			NowBehaviour = "移动";
		}
	}
	
	/// <summary>
	/// The attack state follows the target: abnormal when the target's main state is Abnormal,
	/// otherwise normal. The label is set even when AI_Attack is missing.
	/// </summary>
	public virtual void NormalAttack () {
		if (ai_Attack) {
			ai_Attack.AttackState = attackStates.normal;
			if (Target && Target.characterLogic.CharacterMainState == CharacterMainStates.Abnormal)
				ai_Attack.AttackState = attackStates.abnormal;
			ai_Attack.NormalAttackStay();
		}
		NowBehaviour = "普通攻击";
	}
	
	public virtual void NormalAttackReset () {
		if (ai_Attack) ai_Attack.NormalAttackReset();
	}
	
	/// <summary>
	/// Needs Power of at least 100 and presses SpecialAdd; at lower Power nothing changes,
	/// including NowBehaviour.
	/// </summary>
	public virtual void SpecialAttack () {
		if (characterData.Power >= 100) {
			Button.SpecialAdd = true;
			NowBehaviour = "特殊攻击";
			NormalAttackReset();
		}
	}
	
	/// <summary>
	/// Needs Power of at least 50 and presses Special.
	/// </summary>
	public virtual void SpecialAddAttack () {
		if (characterData.Power >= 50) {
			Button.Special = true;
			NowBehaviour = "特殊脱围";
			NormalAttackReset();
		}
	}
	
	/// <summary>
	/// Each action that is not an attack resets AI_Attack's normal attack, so a combo in progress
	/// is dropped.
	/// </summary>
	public virtual void Interact () {
		Button.Interact = true;
		NowBehaviour = "互动攻击";
		NormalAttackReset();
	}
	
	public virtual void Defense () {
		Button.Defense = true;
		NowBehaviour = "防御";
		NormalAttackReset();
	}
	
	/// <summary>
	/// Uses Move for the motion, then overwrites the move label with its own.
	/// </summary>
	public virtual void OutAttack () {
		Move();
		NowBehaviour = "锁定后退";
		NormalAttackReset();
	}
	
	public virtual aiDatas Probability (aiDatas aiData, float timer) {			
		aiData.@bool = false;
		if (aiData.state < 0) {
			aiData.state = UnityEngine.Random.Range(0, 10);
			aiData.timer = timer;
			aiData.@bool = true;
		}
		if (aiData.timer > 0) aiData.timer = aiData.timer - Time.deltaTime;
		else {
			aiData.timer = 0;
			aiData.state = -1;
		}
		return aiData;
	}
	
	/// <summary>
	/// Forces a reroll on the next Probability call.
	/// </summary>
	public virtual aiDatas ProbabilityReset (aiDatas aiData) {
		aiData.timer = 0;
		aiData.state = - 1;
		aiData.@bool = false;
		return aiData;
	}
	
	/// <summary>
	/// Half-open range test: true for min ≤ i &lt; max.
	/// </summary>
	public virtual bool LimitBool (int i, int min, int max) {
		bool b = false;
		if (i >= min && i < max) b = true;
		return b;
	}
	
	public virtual bool LimitBool (float f, float min, float max) {
		bool b = false;
		if (f >= min && f < max) b = true;
		return b;
	}
	
}
