/*
 * Serializable holder pairing a name and id with a GameObject and GameLead reference.
 */
using System;
using UnityEngine;

[Serializable]
public class LvData {
	
	public string name;
	
	public int id;

	public GameObject main;
	
	public GameLead gameLead;
}
