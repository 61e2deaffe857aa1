/*
 * Serializable bundle of one character's name, ID, transform, logic, collider and per-behaviour
 * component references, so other code can reach all of a character's parts through a single
 * object.
 */
using UnityEngine;

[System.Serializable]
public class CharacterControls{

	public string Name;

	public int ID;

	public Transform Character;

	public CharacterLogic characterLogic;

	//角色碰撞器
	public CALMEVIO_CharacterCollider characterCollider;

	//控制器组件
	public Controller controller;
	//AI组件
	public _AI ai;
	//目标组件
	public _Target target;
	//移动组件
	public _Move move;
	//攻击组件
	public _Attack attack;
	//被攻击组件
	public _Beaten beaten;
	//角色携带的武器
	public WeaponStates Weapon;
	//武器组件
	public _Weapon weapon;
	//角色数据控制
	public CharacterData characterData;
	
}
