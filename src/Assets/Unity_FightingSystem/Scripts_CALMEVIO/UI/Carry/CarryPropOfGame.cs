/*
 * Serializable data that pairs a carry prop's name and id with its UI.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class CarryPropOfGame  {
	
	public string name;
	public int id;
	public Image icon;
	public Button button;
	
}
