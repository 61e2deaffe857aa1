using UnityEngine;

[System.Serializable]
public class missionCharacterData {
	public GameObject CharacterMainSlot; 
	public GameObject[] CharacterSlotObj;
	public UI_Data[] CharacterSlot;
	public UI_Button[] CharacterButton;
	public UI_DropDown[] CharacterDropDowns;
	public EventDone[] CharacterState;
}
