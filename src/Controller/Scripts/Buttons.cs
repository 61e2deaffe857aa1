/*
 * Serializable holder for controller input: a 2D Move vector plus one bool flag per action, with
 * no behaviour of its own.
 */
using System;

using UnityEngine;

[Serializable]
public class Buttons {
	public Vector2 Move;
	public bool Lock;
	public bool Sprint;
	public bool Attack_Normal;
	public bool Attack_AddNormal;
	public bool Attack_AddUp;
	public bool Attack_AddDown;
	public bool Attack_Sprint;
	public bool Attack_UpWall;
	public bool Special;
	public bool SpecialAdd;
	public bool Defense;
	public bool Interact;
}
