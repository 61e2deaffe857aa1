/*
 * Serializable record tying a name and ID to a character transform.
 */
using UnityEngine;


[System.Serializable]
public class CharacterIDDatas{
	
	public string name;

	public int ID;

	public Transform character;

	/// <summary>
	/// The default is the literal text "null", not a null reference.
	/// </summary>
	public string weapon = "null";
	
}
