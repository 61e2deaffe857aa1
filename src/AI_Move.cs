/*
 * Steers an AI fighter by moving an invisible marker, Target_Temp, and pointing ai.Button.Move at
 * it. MoveUpdate stores the opponent distance and refreshes this character's five surrounding
 * points. MoveStay runs AIMove, which re-rolls a move state on a distance-based interval and
 * applies it through MoveState. MoveState puts the marker on the opponent point named by
 * targetDirection, either directly or through a NavMeshAgent, or one unit aside for lock moves,
 * and sets button flags. SetAITrigger must run after Start, and until it does, movement does
 * nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_Move : MonoBehaviour
{
	Transform character;
	_AI ai;
	/// <summary>
	/// Opponent whose points give the destination; while unset, the last destination is kept.
	/// </summary>
	public AI_Move Target;
	GameObject Target_Temp;
	public bool ifNav;
	GameObject NavTarget_Temp;
	NavMeshAgent navMeshAgent;
	
	public CharacterAIDatas CharacterAIData;
	/// <summary>
	/// Opponent distance from MoveUpdate; it drives roll intervals, move odds and wall reactions.
	/// </summary>
	float Distance;
	
	aiDatas MoveProbability = new aiDatas();
	public String moveStateInfo;
	Vector3 targetMovePos;
	
	void Start () {
		character = transform.root;
		ai = (_AI)gameObject.GetComponent(typeof(_AI));
	}

	public virtual CharacterAIDatas PlayerSet (CharacterAIDatas p) {
		Vector3 Character_pos = character.position;
		Vector3 Character_forward = character.forward;
		Vector3 Character_right = character.right;	
		
		// Example: at (2, 5, 3) facing +z with right +x and length 1, pos_ForwardRight = (1, 0,
		// 0.35) + (2, 0, 3) = (3, 0, 3.35).
		Vector3 pos = new Vector3(Character_pos.x, 0, Character_pos.z);
		p.pos = pos;
		p.pos_Forward = Character_forward * p.length_Forward + pos;
		p.pos_ForwardRight = (Character_forward * 0.35f + Character_right) * p.length_ForwardRight + pos;
		p.pos_ForwardLeft = (Character_forward * 0.35f - Character_right) * p.length_ForwardLeft + pos;
		p.pos_BackRight = (-Character_forward * 0.9f + Character_right * 0.6f) * p.length_BackRight + pos;
		p.pos_BackLeft = (-Character_forward * 0.9f - Character_right * 0.6f) * p.length_BackLeft + pos;
		
		return p;
	}
	
	public virtual Vector3 AITargetSet () {
		Vector3 targetPos = new Vector3();
		
		// Any direction not listed returns the zero vector.
		switch(CharacterAIData.targetDirection)
		{
			case AI_TargetDirections.forward:
				targetPos = Target.CharacterAIData.pos_Forward;
				break;
			case AI_TargetDirections.forwardLeft:
				targetPos = Target.CharacterAIData.pos_ForwardLeft;
				break;
			case AI_TargetDirections.forwardRight:
				targetPos = Target.CharacterAIData.pos_ForwardRight;
				break;
			case AI_TargetDirections.backLeft:
				targetPos = Target.CharacterAIData.pos_BackLeft;
				break;
			case AI_TargetDirections.backRight:
				targetPos = Target.CharacterAIData.pos_BackRight;
				break;
		}
		
		return targetPos;
	}
	
	public virtual void SetAITrigger ()
	{
		Target_Temp = new GameObject("AI_MoveTarget");
		AITrigger t = (AITrigger)Target_Temp.AddComponent(typeof(AITrigger));
		t.ai_Move = this;
		// A kinematic Rigidbody is needed because Unity sends trigger messages only when one of
		// the colliders has a Rigidbody; the marker is moved by transform.
		SphereCollider s = (SphereCollider)Target_Temp.AddComponent(typeof(SphereCollider));
		s.isTrigger = true;
		s.radius = 0.1f;
		Rigidbody R = (Rigidbody)Target_Temp.AddComponent(typeof(Rigidbody));
		R.useGravity = false;
		R.isKinematic = true;
		Target_Temp.transform.position = character.position;
		
		if(ifNav)
		{
			NavTarget_Temp = new GameObject("AI_MoveTarget_Nav");
			NavMeshAgent n = (NavMeshAgent)NavTarget_Temp.AddComponent(typeof(NavMeshAgent));
			navMeshAgent = n;
			n.radius = 0.05f;
			n.height = 0.5f;
			n.angularSpeed = 360;
		}
	}
	
	public virtual void AITriggerSet (string dir) {
		// From 5 up, side hits switch to running or sprinting; below 2 no branch matches, so hits
		// are ignored.
		if(Distance >= 5)
		{
			if(dir=="LeftHitWall")MoveState("Sprint");
			if(dir=="RightHitWall")MoveState("Sprint");
			if(dir=="BackHitWall")MoveState("LockMove_F");
			
			if(dir=="LeftNoWay")MoveState("Run");
			if(dir=="RightNoWay")MoveState("Run");
			if(dir=="BackNoWay")MoveState("Sprint");
		}
		
		// Here every hit falls back to LockMove_F except a right wall, which becomes a left
		// strafe. moveStateInfo is untouched, so the next AIMove reapplies the rolled state.
		if(Distance < 5 && Distance >= 2)
		{
			if(dir=="LeftHitWall")MoveState("LockMove_F");
			if(dir=="RightHitWall")MoveState("LockMove_L");
			if(dir=="BackHitWall")MoveState("LockMove_F");
			
			if(dir=="LeftNoWay")MoveState("LockMove_F");
			if(dir=="RightNoWay")MoveState("LockMove_F");
			if(dir=="BackNoWay")MoveState("LockMove_F");
		}
	}
	
	public virtual void MoveUpdate (float dis) {
		// Stores the distance and refreshes this character's points, which an AI targeting it
		// reads in AITargetSet.
		Distance = dis;
		CharacterAIData = PlayerSet(CharacterAIData);
	}
	
	public virtual void MoveStay () {
		AIMove();
	}
	
	/// <summary>
	/// Same timed roll as Probability, except that a fresh roll also picks the new move state.
	/// </summary>
	public virtual aiDatas Move_Probability (aiDatas aiData, float timer) {
		aiData.@bool = false;
		if (aiData.state < 0) 
		{
			aiData.state = UnityEngine.Random.Range(0, 10);
			aiData.timer = timer;
			aiData.@bool = true;
			
			AIMoveSet(aiData.state);
		}
		if (aiData.timer > 0) 
		{
			aiData.timer -= Time.deltaTime;
		} 
		else 
		{
			aiData.timer = 0;
			aiData.state = -1;
		}
		return aiData;
	}
	
	public virtual void AIMoveSet (int _state) {
		// Roll 0–9 as odds: beyond 4, 50% Run, 10% Sprint, 40% forward; from 1.5 to 4, 30% left,
		// 40% right, 30% forward; under 1.5, 20% left, 20% right, 60% back.
		if(Distance > 4)
		{
			if(LimitBool(_state, 0, 5))moveStateInfo = "Run";
			if(LimitBool(_state, 5, 6))moveStateInfo = "Sprint";
			if(LimitBool(_state, 6, 10))moveStateInfo = "LockMove_F";
		}
		
		if(Distance <= 4 && Distance >= 1.5f)
		{
			if(LimitBool(_state, 0, 3))moveStateInfo = "LockMove_L";
			if(LimitBool(_state, 3, 7))moveStateInfo = "LockMove_R";
			if(LimitBool(_state, 7, 10))moveStateInfo = "LockMove_F";
		}
		
		if(Distance < 1.5f)
		{
			if(LimitBool(_state, 0, 2))moveStateInfo = "LockMove_L";
			if(LimitBool(_state, 2, 4))moveStateInfo = "LockMove_R";
			if(LimitBool(_state, 4, 10))moveStateInfo = "LockMove_B";
		}
	}
	
	public virtual void AIMove () {
		if(!Target_Temp)return;
		
		// Closer opponents re-roll faster: every 1.5 s from 5 to 100, 1.2 s from 2 to 5 and 0.3 s
		// under 2. At 100 or more, the state is never re-rolled.
		if(LimitBool(Distance, 5, 100))MoveProbability = Move_Probability(MoveProbability, 1.5f);
		if(LimitBool(Distance, 2, 5))MoveProbability = Move_Probability(MoveProbability, 1.2f);
		if(LimitBool(Distance, 0, 2))MoveProbability = Move_Probability(MoveProbability, 0.3f);
		MoveState(moveStateInfo);
		
		// Input points at the marker in XZ. It is zero within 0.3 units, keeps its raw length up
		// to 1 and is normalized beyond that, so a marker 0.6 away gives about 0.6.
		ai.Button.Move = Vector2.zero;
		if((Target_Temp.transform.position - new Vector3(character.position.x, 0, character.position.z)).magnitude > 0.3f)
		ai.Button.Move = new Vector2(Target_Temp.transform.position.x - character.position.x, Target_Temp.transform.position.z - character.position.z);
		if((Target_Temp.transform.position - new Vector3(character.position.x, 0, character.position.z)).magnitude > 1)
		ai.Button.Move = ai.Button.Move.normalized;
	}
	
	public virtual void MoveState (String moveState) {
		if(!Target_Temp)return;
		// Lock is cleared on every call and set again only by the lock-move branches.
		ai.Button.Lock = false;
		
		if(Target)targetMovePos = AITargetSet();
		
		
		if(ifNav && (moveState == "Run" || moveState == "LockMove_F"))
		{
			navMeshAgent.destination = targetMovePos;
			Target_Temp.transform.position = NavTarget_Temp.transform.position;
			
			// If the agent gets more than about 1.22 units ahead (squared 1.5), it is snapped back
			// to the character.
			if((Target_Temp.transform.position - character.position).sqrMagnitude > 1.5f)
			{
				NavTarget_Temp.transform.position = character.position;
			}
		}
		else
		{
			Target_Temp.transform.position = targetMovePos;
			if(NavTarget_Temp)
			NavTarget_Temp.transform.position = Target_Temp.transform.position;
		}
		
		if(moveState == "Run")if(navMeshAgent)navMeshAgent.speed = 4;
		if(moveState == "Sprint")ai.Button.Sprint = true;
		if(moveState == "LockMove_F")
		{
			ai.Button.Lock = true;
			// Forward has no case in AI_LockMove, so the marker stays on the destination set
			// above.
			AI_LockMove(CALMEVIO_Character.CharacterSides.Forward);
			if(navMeshAgent)navMeshAgent.speed = 2.5f;
		}
		if(moveState == "LockMove_B")
		{
			ai.Button.Lock = true;
			AI_LockMove(CALMEVIO_Character.CharacterSides.Back);
		}
		if(moveState == "LockMove_L")
		{
			ai.Button.Lock = true;
			AI_LockMove(CALMEVIO_Character.CharacterSides.Left);
		}
		if(moveState == "LockMove_R")
		{
			ai.Button.Lock = true;
			AI_LockMove(CALMEVIO_Character.CharacterSides.Right);
		}
	
	}
	
	/// <summary>
	/// Puts the marker one unit behind, left or right of the character's flattened feet, overriding
	/// the destination.
	/// </summary>
	public virtual void AI_LockMove (CALMEVIO_Character.CharacterSides dir) {
		switch(dir)
		{
		case CALMEVIO_Character.CharacterSides.Back:
			Target_Temp.transform.position = new Vector3(character.position.x, 0, character.position.z) - character.forward;
			break;
		case CALMEVIO_Character.CharacterSides.Left:
			Target_Temp.transform.position = new Vector3(character.position.x, 0, character.position.z) - character.right;
			break;
		case CALMEVIO_Character.CharacterSides.Right:
			Target_Temp.transform.position = new Vector3(character.position.x, 0, character.position.z) + character.right;
			break;
		}
	}
	
	/// <summary>
	/// The next roll fires at once, and the marker sits under the character, so input stays zero.
	/// </summary>
	public virtual void MoveReset () {
		MoveProbability = ProbabilityReset(MoveProbability);
		Target_Temp.transform.position = new Vector3(character.position.x, 0, character.position.z);
		ai.Button.Move = Vector2.zero;
		ai.Button.Lock = false;
	}
	
	public virtual aiDatas Probability (aiDatas aiData, float timer) {
		aiData.@bool = false;
		if (aiData.state < 0) 
		{
			aiData.state = UnityEngine.Random.Range(0, 10);
			aiData.timer = timer;
			aiData.@bool = true;
		}
		if (aiData.timer > 0) 
		{
			aiData.timer -= Time.deltaTime;
		} 
		else 
		{
			aiData.timer = 0;
			aiData.state = -1;
		}
		return aiData;
	}
	
	public virtual aiDatas ProbabilityReset (aiDatas aiData) {
		aiData.timer = 0;
		aiData.state = -1;
		aiData.@bool = false;
		return aiData;
	}
	
	public virtual bool LimitBool (int i, int min, int max) {
		bool b = false;
		if(i >= min && i < max) {
			b = true;
		}
		return b;
	}
	
	public virtual bool LimitBool (float f, float min, float max) {
		bool b = false;
		if(f >= min && f < max) {
			b = true;
		}
		return b;
	}
	
	public virtual void DrawPlayerGizmos(CharacterAIDatas p) {
		Gizmos.color = Color.gray;
		
		Gizmos.DrawLine(p.pos_Forward, p.pos);
		Gizmos.DrawWireSphere(p.pos_Forward , 0.1f);
		
		Gizmos.DrawLine(p.pos_ForwardRight, p.pos);
		Gizmos.DrawWireSphere(p.pos_ForwardRight , 0.1f);
		Gizmos.DrawLine(p.pos_ForwardLeft, p.pos);
		Gizmos.DrawWireSphere(p.pos_ForwardLeft , 0.1f);
		
		Gizmos.DrawLine(p.pos_BackRight, p.pos);
		Gizmos.DrawWireSphere(p.pos_BackRight , 0.1f);
		Gizmos.DrawLine(p.pos_BackLeft, p.pos);
		Gizmos.DrawWireSphere(p.pos_BackLeft , 0.1f);
	}
	
	public virtual void OnDrawGizmos () {
		if(Target_Temp)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(Target_Temp.transform.position, transform.position);
			Gizmos.DrawWireSphere(Target_Temp.transform.position , 0.1f);
		}
		
		DrawPlayerGizmos(CharacterAIData);
	}
}
