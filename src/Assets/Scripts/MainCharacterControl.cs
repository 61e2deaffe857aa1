/*
 * Keeps a persistent list of playable characters and syncs it with the save data. Awake builds one
 * entry per prefab under Resources/UI_Characters. Start then creates or extends the save arrays,
 * and Load copies unlock state, level and the Sweep string back into the entries.
 */
using UnityEngine;

[System.Serializable]
public class characterSet {
	public string ID;
	public string Name;
	public bool Unlock;
	public Sprite Icon;
	public Sprite Poss;
	public GameObject Obj;
	public int  Level;
	public string Sweep;
}

[System.Serializable]
public class MainCharacterControl : MonoBehaviour {
	public characterSet[] CharactersSet;
	int characterLength;
	SaveAndLoad saveAndLoad;
	public virtual void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		// Entries follow the load order of UI_Characters. Icons are paired by the same index, and
		// poses by matching the sprite name to CharacterSummary.Name, with the last match winning.
		var characters = Resources.LoadAll("UI_Characters",typeof(GameObject));
		characterLength = characters.Length;
		
		var characterIcon = Resources.LoadAll("UI_CharacterIDIcon",typeof(Sprite));
		var characterPoses = Resources.LoadAll("Dialog_Characters",typeof(Sprite));
		
		CharactersSet = new characterSet[characterLength];
		for (var i=0; i<characterLength; i++) {
			CharactersSet[i]=new characterSet();
			CharactersSet[i].ID="Character_"+i;
			GameObject character=characters[i] as GameObject;
			CharacterSummary summary=(CharacterSummary)character.GetComponent(typeof(CharacterSummary));
			CharactersSet[i].Name=summary.Name;
			// This value is temporary, because Load overwrites it from the save during Start.
			CharactersSet[i].Unlock=true;
			CharactersSet[i].Icon=characterIcon[i] as Sprite;
			for (var j=0; j<characterPoses.Length; j++) {
				if (characterPoses[j].name==summary.Name) {
					CharactersSet[i].Poss=characterPoses[j] as Sprite;
				}
			}
			CharactersSet[i].Obj=character;
			CharactersSet[i].Sweep="未编队";
		}
	}
	
	public virtual void Start ()
	{
		SetOriginSaveData ();
	}
	
	[ContextMenu("UnLockAllCharacters")]
	public virtual void UnLockAllCharacters ()
	{
		for (var i=0; i<characterLength; i++) {
			CharactersSet[i].Unlock=true;
		}
		Debug.Log("全角色解锁");
	}
	
	[ContextMenu("LockAllCharacters")]
	public virtual void LockAllCharacters ()
	{
		for (var i=0; i<characterLength; i++) {
			CharactersSet[i].Unlock=false;
		}
		Debug.Log("锁定所有的角色");
	}
	
	public virtual void SetOriginSaveData ()
	{
		saveAndLoad=(SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		var characterCount=CharactersSet.Length;
		// A fresh save unlocks only character 0, and every character gets level 1 and Sweep "未编队".
		if (!saveAndLoad.HasData) {
			saveAndLoad.gameData.CharacterID=0;
           	 	
			//给数据设置
			saveAndLoad.gameData.CharactersUnlock=new bool[characterCount];
			saveAndLoad.gameData.CharactersUnlock[0]=true;
			
			//角色等级
			saveAndLoad.gameData.CharactersLevel=new int[characterCount];
			
			//设置角色现在是否编队
			saveAndLoad.gameData.CharactersSweep=new string[characterCount];
			
			for (var i=0; i<characterCount; i++) {
				saveAndLoad.gameData.CharactersLevel[i]=1;
				saveAndLoad.gameData.CharactersSweep[i]="未编队";
			}
		} else if (saveAndLoad.gameData.CharactersUnlock.Length<characterCount) {
			//存档里的角色比现在少:新角色未解锁、1级、未编队
			var saved=saveAndLoad.gameData.CharactersUnlock.Length;
			System.Array.Resize(ref saveAndLoad.gameData.CharactersUnlock,characterCount);
			System.Array.Resize(ref saveAndLoad.gameData.CharactersLevel,characterCount);
			System.Array.Resize(ref saveAndLoad.gameData.CharactersSweep,characterCount);
			for (var i=saved; i<characterCount; i++) {
				saveAndLoad.gameData.CharactersLevel[i]=1;
				saveAndLoad.gameData.CharactersSweep[i]="未编队";
			}
		}         
		Debug.Log("给角色数据设置了原始数据");
		Load ();
	}
	
	/// <summary>
	/// Reads the three save arrays by character index, so each must be at least as long as
	/// CharactersSet. SetOriginSaveData ensures this when the save is empty or shorter.
	/// </summary>
	public virtual void Load ()
	{
		var characterCount=CharactersSet.Length;
		for (var i=0; i<characterCount; i++) {
			CharactersSet[i].Unlock=saveAndLoad.gameData.CharactersUnlock[i];
			CharactersSet[i].Level=saveAndLoad.gameData.CharactersLevel[i];
			CharactersSet[i].Sweep=saveAndLoad.gameData.CharactersSweep[i];
		}
	}
}
