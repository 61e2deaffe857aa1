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
		var characters = Resources.LoadAll("UI_Characters",typeof(GameObject));
		characterLength = characters.Length;
		
		var characterIcon = Resources.LoadAll("UI_CharacterIDIcon",typeof(Sprite));
		var characteposs = Resources.LoadAll("Dialog_Characters",typeof(Sprite));
		
		CharactersSet = new characterSet[characterLength];
		for (var i=0; i<characterLength; i++) {
			CharactersSet[i]=new characterSet();
			CharactersSet[i].ID="Character_"+i;
			GameObject temp_0=characters[i] as GameObject;
			CharacterSummary temp_2=(CharacterSummary)temp_0.GetComponent(typeof(CharacterSummary));
			CharactersSet[i].Name=temp_2.Name;
			CharactersSet[i].Unlock=true;
			CharactersSet[i].Icon=characterIcon[i] as Sprite;
			for (var j=0; j<characteposs.Length; j++) {
				if (characteposs[j].name==temp_2.Name) {
					CharactersSet[i].Poss=characteposs[j] as Sprite;
				}
			}
			CharactersSet[i].Obj=temp_0;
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
		saveAndLoad=(SaveAndLoad)GameObject.FindObjectOfType(typeof(SaveAndLoad));
		var Data=CharactersSet.Length;
		if (!saveAndLoad.HasData) {
			saveAndLoad.gameData.CharacterID=0;
           	 	
			//给数据设置
			saveAndLoad.gameData.CharactersUnlock=new bool[Data];
			saveAndLoad.gameData.CharactersUnlock[0]=true;
			
			//角色等级
			saveAndLoad.gameData.CharactersLevel=new int[Data];
			
			//设置角色现在是否编队
			saveAndLoad.gameData.CharactersSweep=new string[Data];
			
			for (var temp_0=0; temp_0<Data; temp_0++) {
				saveAndLoad.gameData.CharactersLevel[temp_0]=1;
				saveAndLoad.gameData.CharactersSweep[temp_0]="未编队";
			}
		} else if (saveAndLoad.gameData.CharactersUnlock.Length<Data) {
			//存档里的角色比现在少:新角色未解锁、1级、未编队
			var saved=saveAndLoad.gameData.CharactersUnlock.Length;
			System.Array.Resize(ref saveAndLoad.gameData.CharactersUnlock,Data);
			System.Array.Resize(ref saveAndLoad.gameData.CharactersLevel,Data);
			System.Array.Resize(ref saveAndLoad.gameData.CharactersSweep,Data);
			for (var temp_0=saved; temp_0<Data; temp_0++) {
				saveAndLoad.gameData.CharactersLevel[temp_0]=1;
				saveAndLoad.gameData.CharactersSweep[temp_0]="未编队";
			}
		}         
		Debug.Log("给角色数据设置了原始数据");
		Load ();
	}
	
	public virtual void Load ()
	{
		var Characterslength=CharactersSet.Length;
		for (var temp_0=0; temp_0<Characterslength; temp_0++) {
			CharactersSet[temp_0].Unlock=saveAndLoad.gameData.CharactersUnlock[temp_0];
			CharactersSet[temp_0].Level=saveAndLoad.gameData.CharactersLevel[temp_0];
			CharactersSet[temp_0].Sweep=saveAndLoad.gameData.CharactersSweep[temp_0];
		}
	}
}
