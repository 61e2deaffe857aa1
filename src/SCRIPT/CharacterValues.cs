/*
 * Serializable container for six integer character stat values.
 */
using UnityEngine;
[System.Serializable]
public class CharacterValues
{
	public int Attack;
	public int Defense;
	public int DefenseAttack;
	public int Interact;
	public int Special;
	public int SpecialAdd;
}
