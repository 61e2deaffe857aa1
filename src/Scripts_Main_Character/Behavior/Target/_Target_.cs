/*
 * Finds every other _Target in the scene at Start and keeps two choices among them. Target is the
 * nearest living character. TargetSort is the nearest living character standing within one unit of
 * its ground height. TargetDataSet fills Self from the root's bones and components, and other
 * instances read that record through their Targets list. TargetUpdate refreshes both choices each
 * frame, and TargetLateUpdate turns the character toward one of them through its CALMEVIO_Lock
 * children.
 */
using System;
using UnityEngine;

//【添加行为】
//角色目标MonoBehaviour:UrbanReignSystem——>_Target|目标对象(通过此组件来获取场景里的所有的敌人)
[Serializable]
public class TargetDate{
	/// <summary>
	/// Holds the references for one character; TargetDataSet fills it from that character's root.
	/// </summary>
	public Transform character;
	public Transform head;
	public Transform bip;
	
	public CharacterLogic logic;
	public _Interact interact;
	public _AI ai;
	public CharacterData Data;
}

[Serializable]
public class _Target : MonoBehaviour
{		
	
	[Header("『角色目标』通过此组件来获取场景里的所有的敌人")]
	public TargetDate Self=new TargetDate();	 
	public TargetDate Target=new TargetDate();
	public _Target[]Targets=new _Target[0];
	
	//Target_MP
	public CALMEVIO_Lock[]CALMEVIO_Locks;
	/// <summary>
	/// Index into Targets of the last pick made by ClosestEnemy; no other method sets it.
	/// </summary>
	int targetID;
	[HideInInspector]
	public TargetDate TargetSort=new TargetDate();

	public virtual void Reset() => TargetDataSet();
	public virtual void TargetDataSet()
	{
		Self.bip=CALMEVIO_Character.GetBones(transform.root,"Bip001");
		Self.head=CALMEVIO_Character.GetBones(transform.root,"Bip001 Head");
		Self.character=transform.root;

		Self.logic=(CharacterLogic)transform.root.gameObject.GetComponent(typeof(CharacterLogic));
		Self.interact=(_Interact)transform.root.gameObject.GetComponentInChildren(typeof(_Interact));
		Self.ai=(_AI)transform.root.gameObject.GetComponentInChildren(typeof(_AI));
		Self.Data=(CharacterData)transform.root.gameObject.GetComponent(typeof(CharacterData));
	}

	public virtual void Start()
	{
		TargetDataSet();

		Component[]targetObjects=(_Target[])UnityEngine.Object.FindObjectsOfType(typeof(_Target));
		_Target[]allTargets=new _Target[targetObjects.Length];UnityScript.Lang.Array others=new UnityScript.Lang.Array();
		for (int i=0;i<targetObjects.Length;i++){
			allTargets[i]=targetObjects[i] as _Target;
			// This component is excluded by comparing object names, so any other _Target whose
			// object has the same name is left out too.
			if(allTargets[i].gameObject.name!=gameObject.name)others.push(allTargets[i]);}
		
		Targets=new _Target[others.length];
		for (int i=0;i<Targets.Length;i++)
			Targets[i]=others[i] as _Target;
		if(Targets.Length>0)	
			Target=Targets[0].Self;
		Component[]locks=transform.root.gameObject.GetComponentsInChildren (typeof(CALMEVIO_Lock));
		CALMEVIO_Locks=new CALMEVIO_Lock[locks.Length];
		for (int i = 0; i < CALMEVIO_Locks.Length; i++) CALMEVIO_Locks[i] =locks[i] as CALMEVIO_Lock;
	}
	
	public virtual void TargetUpdate(bool button)
	{
		// A held button keeps the current Target, unless that target's health has dropped to 0 or
		// below; then the button is treated as released so a new target is picked.
		if(button && targetID<Targets.Length && Targets[targetID].Self.Data && Targets[targetID].Self.Data.Healthy<=0)button=false;
		// With exactly one other character, it becomes Target whatever its health.
		if(!button){if(Targets.Length>1)ClosestEnemy();else if(Targets.Length>0)Target=Targets[0].Self;}
		// TargetSort is refreshed only while the character is above its ground height.
		if (Self.character.position.y <= Self.logic.GroundHeight) return; 	  
		ClosestEnemySort();
	}
	
	public virtual void TargetLateUpdate()
	{if(CALMEVIO_Locks.Length>0)LockEnemy(CALMEVIO_Locks);}
	
	/// <summary>
	/// Skips characters without CharacterData and those with no health; if every one is skipped,
	/// Target stays unchanged.
	/// </summary>
	public virtual void ClosestEnemy()
	{
		float closestDist=float.PositiveInfinity;
		for (int i =0;i<Targets.Length;i++)
		{
			Vector3 temp=Targets[i].Self.character.position-Self.character.position;
			float dist=temp.magnitude;

			if(Targets[i].Self.Data && Targets[i].Self.Data.Healthy<=0)continue;
				
			if (Targets[i].Self.Data && Targets[i].Self.Data.Healthy>0 && dist < closestDist) 
			{Target= Targets[i].Self;closestDist = dist;targetID=i;}						
		}
	}
	
	public virtual void SetTargetToTargets(Transform t)
	{
		for (int i=0;i<Targets.Length;i++)
			if(t==Targets[i].Self.character) Target=Targets[i].Self;
	}
	
	public virtual void LockEnemy(CALMEVIO_Lock[] CALMEVIOLocks)
	{
		for (int i=0;i<CALMEVIOLocks.Length;i++)
		{
			CALMEVIOLocks[i].CALMEVIOLock();
			// A lock with Sort set aims at TargetSort, otherwise at Target; it turns the character
			// only when CALMEVIOLock returns 1 and the chosen character exists.
			if(CALMEVIOLocks[i].Sort)
			{if(CALMEVIOLocks[i].CALMEVIOLock()==1 && TargetSort.character)
				CALMEVIO_Character.RotateTo(Self.character,TargetSort.character.position,CALMEVIOLocks[i].LockSmooth,CALMEVIOLocks[i].LockSide,true);}
			else
			{if(CALMEVIOLocks[i].CALMEVIOLock()==1 && Target.character)
				CALMEVIO_Character.RotateTo(Self.character,Target.character.position,CALMEVIOLocks[i].LockSmooth,CALMEVIOLocks[i].LockSide,true);}
		}
	}
	
	public virtual void ClosestEnemySort()
	{
		float closestDist=float.PositiveInfinity;
		for (int i =0;i<Targets.Length;i++)
		{
			Vector3 temp=Targets[i].Self.character.position-Self.character.position;
			float dist=temp.magnitude;
			// Characters more than 1 unit above their own ground are skipped; with ground at 0,
			// one at a height of 1.2 is ignored.
			if(Targets[i].Self.Data.Healthy<=0 || Targets [i].Self.character.position.y > Targets [i].Self.logic.GroundHeight+1)continue;
				
			if (Targets[i].Self.Data && Targets[i].Self.Data.Healthy>0)
				if(Targets[i].Self.character.position.y <= Targets [i].Self.logic.GroundHeight+1 && dist < closestDist)
				{TargetSort= Targets[i].Self;closestDist = dist;}
		}

	}

	public virtual void Main(){}
}
