/*
 * Holds one character's flattened position and five surrounding points computed by
 * AI_Move.PlayerSet, plus which opponent point this AI heads for.
 */
using UnityEngine;

[System.Serializable]
public class CharacterAIDatas 
{
	public Vector3 pos;
	
	public Vector3 pos_Forward;
	public float length_Forward;
	
	public Vector3 pos_ForwardRight;
	public float length_ForwardRight;
	public Vector3 pos_ForwardLeft;
	public float length_ForwardLeft;
	
	public Vector3 pos_BackRight;
	public float length_BackRight;
	public Vector3 pos_BackLeft;
	public float length_BackLeft;

	public AI_TargetDirections targetDirection;
	
	/// <summary>
	/// Every length defaults to 1, which scales each offset unchanged.
	/// </summary>
	public CharacterAIDatas()
	{
		length_Forward = 1;
		
		length_ForwardRight = 1;
		length_ForwardLeft = 1;
	
		length_BackRight = 1;
		length_BackLeft = 1;
	}
}
