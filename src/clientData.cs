/*
 * Serializable record of one network client's name, player handle, joined ID and character ID.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class clientData 
{
	public string name;
	public NetworkPlayer networkPlayer;
	public int joinedID;
	public int characterID;

}
