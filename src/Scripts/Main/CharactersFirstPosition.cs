/*
 * Gives a scene seven named slots, Player_01 and Player_02 and Enemy_01 to Enemy_05, each a
 * serializable wrapper around one Transform reference.
 */
using UnityEngine;

//角色出生位置
[System.Serializable]
public class characterFirstPositionDatas
{
	public Transform characer;
}

[System.Serializable]
public class CharactersFirstPosition : MonoBehaviour
{
	public characterFirstPositionDatas Player_01;
	public characterFirstPositionDatas Player_02;
	public characterFirstPositionDatas Enemy_01;
	public characterFirstPositionDatas Enemy_02;
	public characterFirstPositionDatas Enemy_03;
	public characterFirstPositionDatas Enemy_04;
	public characterFirstPositionDatas Enemy_05;
}
