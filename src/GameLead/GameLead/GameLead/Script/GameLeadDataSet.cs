/*
 * Gives single-int setters that write player resources into SaveAndLoad.gameData and player stats
 * into UnderworldData.PlayerValue. Both targets are looked up once in Start, and a setter does
 * nothing when its target was not found.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLeadDataSet : MonoBehaviour {
	
	private UnderworldData underworldData;
	
	private SaveAndLoad saveAndLoad;

	public virtual void Start() {
		underworldData = (UnderworldData)FindObjectOfType(typeof(UnderworldData));
	saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
	
	if (!underworldData)
	  Debug.Log("未获取到UnderworldData组件");
	}

	/// <summary>
	/// Changes only the in-memory game data. Nothing here saves it.
	/// </summary>
	public virtual void SetRMB(int v) {
	if (saveAndLoad)
	  saveAndLoad.gameData.RMB = v;
	}

	public virtual void SetMoney(int v) {
	if (saveAndLoad)
	  saveAndLoad.gameData.Money = v;
	}

	public virtual void SetAttack(int v) {
	if (underworldData)
	  underworldData.PlayerValue.Attack = v;
	}

	public virtual void SetDefense(int v) {
	if (underworldData)
	  underworldData.PlayerValue.Defense = v;
	}

	public virtual void SetDefenseAttack(int v) {
	if (underworldData)
	  underworldData.PlayerValue.DefenseAttack = v;
	}

	public virtual void SetInteract(int v) {
	if (underworldData)
	  underworldData.PlayerValue.Interact = v;
	}

	public virtual void SetSpecial(int v) {
	if (underworldData)
	  underworldData.PlayerValue.Special = v;
	}

	public virtual void SetSpecialAdd(int v) {
	if (underworldData)
	  underworldData.PlayerValue.SpecialAdd = v;
	}
}
