/*
 * Holds four serializable Vector3 positions, p0 through p3, as one unit.
 */
using UnityEngine;

[System.Serializable]
public class PosDatas{
	
	public Vector3 p0;
	public Vector3 p1;
	public Vector3 p2;
	public Vector3 p3;
}
