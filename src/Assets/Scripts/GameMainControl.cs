/*
 * Keeps the player's menu choices alive across scenes and turns them into a match. Awake parses
 * the story-mode text resources into StoryMissions, and Start pairs that table with the save data
 * on the SaveAndLoad object. SetStoryModeData copies one mission's roster into PlayerArray,
 * EnemyArray and CharactersVSMode. BuildCharacter then hands these to mainControl, applies weapons
 * for the chosen GameMode and builds the characters. OpenCharacterAIAndData starts AI and
 * character data through the components BuildCharacter looked up, and StoryModeSaveData writes
 * progress back through SaveAndLoad.
 */
using UnityEngine;

[System.Serializable]
public class GameMainControl : MonoBehaviour {
	private SaveAndLoad saveAndLoad;
	
	[Header("<当前的选择>")]
	[Tooltip("当前游玩的模式:剧情/帮派/对战")]
	public string GameMode;
	[Tooltip("地图")]
	public string Map;
	
	[Tooltip("当前的角色数模式")]
	public string CharactersVSMode;
	/// <summary>
	/// Indexes into mainControl.CharactersData, stored as boxed ints and read back with (int)
	/// casts; SetMainWeapon treats entry 0 as the main character.
	/// </summary>
	public UnityScript.Lang.Array PlayerArray = new UnityScript.Lang.Array();
	/// <summary>
	/// Enemy indexes into mainControl.CharactersData; SetStoryModeData always fills five entries,
	/// using 0 for empty slots.
	/// </summary>
	public UnityScript.Lang.Array EnemyArray = new UnityScript.Lang.Array();
	
	[Tooltip("难度选择:简单/普通/困难/最难")]
	public string Difficulty = "普通";
	/// <summary>
	/// Weapon names per battle slot: player i reads slot i and enemy i reads slot i + 2, so the
	/// seven slots hold two players and then five enemies.
	/// </summary>
	public string[] weaponIDs = new string[7];
	
	[Header("<游戏进行里需要用到的脚本>")]
	public MainControl mainControl;
	public AIControl aiControl;
	public CharactersDataControl charactersDataControl;
	/// <summary>
	/// After StoryModeLoadData this is the same array as saveAndLoad.gameData.SaveData_storyMode,
	/// so changing its entries changes gameData's too.
	/// </summary>
	public SaveData_StoryMode[] SaveData_storyMode;
	
	[Header("<故事模式>")]
	public storyMissions[] StoryMissions;
	[Tooltip("当前章节")]
	public int StoryMission_ChapterID;
	[Tooltip("当前的小关卡")]
	public int StoryMission_MissionID;
	[Tooltip("当前的故事模式章节")]
	public string StoryMissionSceneInfo;
									
	public int StoryMission_ChapterID_Passed;
	public int StoryMission_MissionID_Passed;
	TextAsset StoryMission;

	
	[Header("<对战模式>")]
	public bool UseNetwork;
	public networkStates networkState;
	public string ServerIp;
	public clientData[] ClientDatas = new clientData [4];
	public int NetworkCharacterID;
	
	[Header("<角色设定>")]
	public int MainCharacterID;
	
	[Header("<携带武器>")]
	public string MainWeaponID;
	
	public virtual void Awake ()
	{
		// Keeps this object across scene loads; StoryModeSet runs in Awake so that StoryMissions
		// exists before Start sizes the save table from it.
		DontDestroyOnLoad (gameObject);
		StoryModeSet ();
	}
	
	public virtual void Start ()
	{
		// SaveAndLoad must already be in the scene when Start runs, because StoryModeLoadData
		// reads its gameData straight away.
		saveAndLoad = (SaveAndLoad)GameObject.FindObjectOfType (typeof(SaveAndLoad));
		StoryModeLoadData ();
	}
	
	/// <summary>
	/// Gives the main character, CharactersData[PlayerArray[0]], the weapon whose name equals
	/// MainWeaponID; a name that matches none of the eight cases leaves the current weapon in
	/// place.
	/// </summary>
	public virtual void SetMainWeapon ()
	{
		if (MainWeaponID == "匕首") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.Dagger;
		}	
		if (MainWeaponID == "棒球棍") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.BaseballBat;
		}	
		if (MainWeaponID == "斧子") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.Axe;
		}	
		if (MainWeaponID == "警棍") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.Baton;
		}	
		if (MainWeaponID == "酒瓶") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.BeerBottle;
		}	
		if (MainWeaponID == "砍刀") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.WatermelonKnife;
		}	
		if (MainWeaponID == "木棍") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.WoodStick;
		}	
		if (MainWeaponID == "太刀") {
			mainControl.CharactersData[(int)PlayerArray[0]].Weapon = WeaponStates.Katana;
		}	
	}
	
	public virtual void SetBattleModeWeapon ()
	{
		for (var i=0; i<mainControl.Players.Length; i++) {
			// Cleared first, so an empty or unknown name leaves the character unarmed instead of
			// keeping an earlier weapon.
			mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.none;
			if (weaponIDs [i] == "匕首") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.Dagger;
			}		
			if (weaponIDs [i] == "棒球棍") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.BaseballBat;
			}	
			if (weaponIDs [i] == "斧子") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.Axe;
			}	
			if (weaponIDs [i] == "警棍") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.Baton;
			}	
			if (weaponIDs [i] == "酒瓶") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.BeerBottle;
			}	
			if (weaponIDs [i] == "砍刀") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.WatermelonKnife;
			}	
			if (weaponIDs [i] == "木棍") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.WoodStick;
			}	
			if (weaponIDs [i] == "太刀") {
				mainControl.CharactersData[(int)PlayerArray[i]].Weapon = WeaponStates.Katana;
			}	
		}
		// Example: the second enemy (i = 1) reads weaponIDs[3], and the fifth reads weaponIDs[6],
		// the last slot.
		for (var i=0; i<mainControl.Enemies.Length; i++) {
			mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.none;
			if (weaponIDs [i + 2] == "匕首") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.Dagger;
			}
			if (weaponIDs [i + 2] == "棒球棍") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.BaseballBat;
			}	
			if (weaponIDs [i + 2] == "斧子") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.Axe;
			}	
			if (weaponIDs [i + 2] == "警棍") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.Baton;
			}	
			if (weaponIDs [i + 2] == "酒瓶") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.BeerBottle;
			}	
			if (weaponIDs [i + 2] == "砍刀") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.WatermelonKnife;
			}	
			if (weaponIDs [i + 2] == "木棍") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.WoodStick;
			}	
			if (weaponIDs [i + 2] == "太刀") {
				mainControl.CharactersData[(int)EnemyArray[i]].Weapon = WeaponStates.Katana;
			}	
		}	
	}
	
	/// <summary>
	/// Also callable from the Inspector context menu, and does nothing without mainControl. All
	/// three branches load characters and weapons, hand over CharactersVSMode and both rosters, run
	/// MainCharactersSet and then BuildCharacters. They differ only in the weapon step placed
	/// between those last two calls, which 帮派模式 skips. A GameMode matching none of the strings
	/// builds nothing.
	/// </summary>
	[ContextMenu("BuildCharacter")]
	public virtual void BuildCharacter ()
	{
		if (mainControl) {
			// These fields are filled from mainControl's object here, and OpenCharacterAIAndData
			// uses them, so that call should come after this one.
			aiControl=(AIControl)mainControl.gameObject.GetComponent (typeof(AIControl));
			charactersDataControl=(CharactersDataControl)mainControl.gameObject.GetComponent (typeof(CharactersDataControl));
		
			if (GameMode == "剧情模式") {
				// mainControl
				mainControl.GetCharacters ();
				mainControl.GetWeapons ();
				mainControl.CharactersVSMode = CharactersVSMode;
				mainControl.PlayerArray = PlayerArray;
				mainControl.EnemyArray = EnemyArray;
				mainControl.MainCharactersSet ();
				SetMainWeapon ();
				mainControl.BuildCharacters ();
			}
			if (GameMode == "帮派模式") {
				// mainControl
				mainControl.GetCharacters ();
				mainControl.GetWeapons ();
				mainControl.CharactersVSMode = CharactersVSMode;
				mainControl.PlayerArray = PlayerArray;
				mainControl.EnemyArray = EnemyArray;
				mainControl.MainCharactersSet ();
				mainControl.BuildCharacters ();
			}
			if (GameMode == "对战模式") {
				// mainControl
				mainControl.GetCharacters ();
				mainControl.GetWeapons ();
				mainControl.CharactersVSMode = CharactersVSMode;
				mainControl.PlayerArray = PlayerArray;
				mainControl.EnemyArray = EnemyArray;
				mainControl.MainCharactersSet ();
				SetBattleModeWeapon ();
				mainControl.BuildCharacters ();
			}
		}
	}	
	
	/// <summary>
	/// 帮派模式 calls only DataStart and never SetAI; each call is skipped when its field is empty.
	/// </summary>
	[ContextMenu("OpenCharacterAIAndData")]
	public virtual void OpenCharacterAIAndData ()
	{
		if (GameMode == "剧情模式") {
			Debug.Log ("设置了剧情模式的AI和角色数据");
			if (aiControl) {
				aiControl.SetAI ();
			}
			if (charactersDataControl) {
				charactersDataControl.DataStart ();	
			}
		}
		if (GameMode == "帮派模式") {
			Debug.Log ("设置了帮派模式的AI和角色数据");
			if (charactersDataControl) {
				charactersDataControl.DataStart ();	
			}
		}
		if (GameMode == "对战模式") {
			Debug.Log ("设置了对战模式的AI和角色数据");
			if (aiControl) {
				aiControl.SetAI ();
			}
			if (charactersDataControl) {
				charactersDataControl.DataStart ();	
			}
		}	
	}
	
	//设置Missions
	public virtual void SetStoryModeData ()
	{
		// Both story IDs must index an existing mission in StoryMissions. missionPvE (x, y)
		// becomes the mode string, so (2, 3) gives "2Vs3".
		var MissionPvE = StoryMissions [StoryMission_ChapterID]._missions [StoryMission_MissionID].missionPvE;
		CharactersVSMode = MissionPvE.x.ToString () + "Vs" + MissionPvE.y.ToString ();
		// Mission data numbers characters from 1, and each slot above 0 is shifted down to a
		// CharactersData index: ID 4 becomes 3, while 0 or less becomes 0. PlayerArray always gets
		// two entries and EnemyArray five, whatever the PvE counts say.
		PlayerArray = new UnityScript.Lang.Array ();
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Player_01.characterID>0) {
			PlayerArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Player_01.characterID-1);
		} else {
			PlayerArray.Add(0);
		}
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Player_02.characterID>0) {
			PlayerArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Player_02.characterID-1);
		} else {
			PlayerArray.Add(0);
		}

		EnemyArray = new UnityScript.Lang.Array ();
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_01.characterID>0) {
			EnemyArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_01.characterID-1);
		} else {
			EnemyArray.Add(0);
		}
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_02.characterID>0) {
			EnemyArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_02.characterID-1);
		} else {
			EnemyArray.Add(0);
		}
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_03.characterID>0) {
			EnemyArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_03.characterID-1);
		} else {
			EnemyArray.Add(0);
		}
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_04.characterID>0) {
			EnemyArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_04.characterID-1);
		} else {
			EnemyArray.Add(0);
		}
		if (StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_05.characterID>0) {
			EnemyArray.Add(StoryMissions[StoryMission_ChapterID]._missions[StoryMission_MissionID].Enemy_05.characterID-1);
		} else {
			EnemyArray.Add(0);
		}
		// In every chapter except index 4, the first player slot is replaced by MainCharacterID,
		// overriding the mission's Player_01.
		if (StoryMission_ChapterID!=4) {
			PlayerArray[0]=MainCharacterID;
		}
		// Uses 1-based numbers: chapter index 0 with mission index 2 gives "Mission_I-3".
		StoryMissionSceneInfo = "Mission_" + NumToID ((StoryMission_ChapterID + 1)) + "-" + (StoryMission_MissionID + 1).ToString ();
	}
	
	/// <summary>
	/// Turns 1 to 10 into Roman numerals; any other value returns null.
	/// </summary>
	public virtual string NumToID (int i)
	{
		string s = null; 
		if (i == 1) {
			s = "I";
		}
		if (i == 2) {
			s = "II";
		}
		if (i == 3) {
			s = "III";
		}
		if (i == 4) {
			s = "IV";
		}
		if (i == 5) {
			s = "V";
		}
		if (i == 6) {
			s = "VI";
		}
		if (i == 7) {
			s = "VII";
		}
		if (i == 8) {
			s = "VIII";
		}
		if (i == 9) {
			s = "IX";
		}
		if (i == 10) {
			s = "X";
		}
		return s;
	}
	
	/// <summary>
	/// Builds StoryMissions from the first TextAsset under Resources/StoryMission. The '@' count
	/// sizes the chapter array, each chapter's '{'…'}' block is split into missions by '-', and
	/// every field is pulled by its marker characters and index with Underworld.GetTextInfos. Map
	/// sprites and achievements come from separate resource folders.
	/// </summary>
	public virtual void StoryModeSet ()
	{
		object[] storyTexts = Resources.LoadAll ("StoryMission", typeof(TextAsset));                
		object[] missionMaps = Resources.LoadAll ("UI_Missions_StoryModeMaps", typeof(Sprite));                
		// Only the first TextAsset is used; an empty folder makes this index throw.
		StoryMission = storyTexts [0] as TextAsset;        
		var gettxt = StoryMission.text;
		var chapterlength = Underworld.GetTextLength (gettxt, "@");
		Debug.Log("获取到了" + chapterlength + "个章节的故事模式");     
		StoryMissions = new storyMissions[chapterlength];     
		// A running mission counter across all chapters, so map sprites are handed out in load
		// order. With three missions in chapter 0, chapter 1's first mission gets missionMaps[3],
		// and missions past the sprite count get no map.
		var sum = -1;
		
		//获取成就数值和文本
		Object[] achievementTexts=Resources.LoadAll("Achievement",typeof(TextAsset));
		TextAsset achievementTxt=null;
		// If several assets share this name the last one wins; if none does, achievementTxt stays
		// null.
		for (var txtli=0; txtli<achievementTexts.Length; txtli++) {
			if (achievementTexts[txtli].name=="Achievement_StoryMission") {
				achievementTxt=achievementTexts [txtli] as TextAsset;
			}
		}

		//chapter
		for (var i=0; i < chapterlength; i++) {
			StoryMissions [i] = new storyMissions ();
			
			StoryMissions [i].chapterName=Underworld.GetTextInfos(gettxt, "$", "#", i);
			StoryMissions [i].missionInfo=Underworld.GetTextInfos(gettxt, "*", "#", i);
			StoryMissions [i].SceneName=Underworld.GetTextInfos(gettxt, "&", "#", i);
			// mission
			var mission=Underworld.GetTextInfos(gettxt, "{", "}", i);
			var missionlength = Underworld.GetTextLength (mission, "-");
			StoryMissions [i]._missions = new mission_Datas[missionlength];
			
			//处理char和weapon
			var chapterAchievements=Underworld.GetTextInfos(achievementTxt.text,"《","》",i);

			// mission		
			for (var j=0; j<missionlength; j++) {
				sum++;
				StoryMissions [i]._missions [j] = new mission_Datas ();
				
				if (sum < missionMaps.Length) {
					StoryMissions [i]._missions [j].missionMap = missionMaps [sum] as Sprite;
				}
				StoryMissions [i]._missions [j].missionName = Underworld.GetTextInfos (mission, "-", "#", j);
				// The PvE pair comes from '<'…'V' and 'V'…'#'; int.Parse throws a FormatException
				// if either field is not an integer.
				var PvEvs =int.Parse( Underworld.GetTextInfos (mission, "<", "V", j));
				var PvEvsCount =int.Parse( Underworld.GetTextInfos (mission, "V", "#", j));
				StoryMissions [i]._missions [j].missionPvE = new Vector2 (PvEvs, PvEvsCount);
				
				// Each of these fields holds seven '_'…';' entries in a fixed order: Player_01,
				// Player_02, then Enemy_01 to Enemy_05. Character and weapon entries must parse as
				// integers.
				string tempChar = Underworld.GetTextInfos (mission, ">", "#", j);
				string tempWeapon = Underworld.GetTextInfos (mission, "?", "#", j);
				string tempAI = Underworld.GetTextInfos (mission, "+", "#", j);
				StoryMissions [i]._missions [j].Player_01=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Player_02=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Enemy_01=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Enemy_02=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Enemy_03=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Enemy_04=new mission_CharacterDatas();
				StoryMissions [i]._missions [j].Enemy_05=new mission_CharacterDatas();
				for (var k = 0; k<7; k++) {
					StoryMissions [i]._missions [j].Player_01.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 0));
					StoryMissions [i]._missions [j].Player_02.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 1));
					StoryMissions [i]._missions [j].Enemy_01.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 2));
					StoryMissions [i]._missions [j].Enemy_02.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 3));
					StoryMissions [i]._missions [j].Enemy_03.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 4));
					StoryMissions [i]._missions [j].Enemy_04.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 5));
					StoryMissions [i]._missions [j].Enemy_05.characterID =int.Parse( Underworld.GetTextInfos (tempChar, "_", ";", 6));

					StoryMissions [i]._missions [j].Player_01.weaponID =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 0));
					StoryMissions [i]._missions [j].Player_02.weaponID =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 1));
					StoryMissions [i]._missions [j].Enemy_01.weaponID =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 2));
					StoryMissions [i]._missions [j].Enemy_02.weaponID =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 3));
					StoryMissions [i]._missions [j].Enemy_03.weaponID  =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 4));
					StoryMissions [i]._missions [j].Enemy_04.weaponID =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 5));
					StoryMissions [i]._missions [j].Enemy_05.weaponID  =int.Parse( Underworld.GetTextInfos (tempWeapon, "_", ";", 6));

					StoryMissions [i]._missions [j].Player_01.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 0));
					StoryMissions [i]._missions [j].Player_02.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 1));
					StoryMissions [i]._missions [j].Enemy_01.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 2));
					StoryMissions [i]._missions [j].Enemy_02.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 3));
					StoryMissions [i]._missions [j].Enemy_03.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 4));
					StoryMissions [i]._missions [j].Enemy_04.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 5));
					StoryMissions [i]._missions [j].Enemy_05.AI =(Underworld.GetTextInfos (tempAI, "_", ";", 6));
					
				}


				//获取成就数据
				//成就
				if (achievementTxt) {
					var Achievement=Underworld.GetTextInfos(chapterAchievements, "{", "}", j);

					// Every mission gets exactly three achievements. The value is the text between
					// ')' and '#', which follows the '('…')' operator.
					StoryMissions [i]._missions [j].AchievementData=new achievementDatas[3];
					for (var a = 0; a<3; a++) {
						StoryMissions[i]._missions[j].AchievementData[a]=new achievementDatas();
						StoryMissions[i]._missions[j].AchievementData[a].achievementName=Underworld.GetTextInfos(Achievement,"“","”",a);
						StoryMissions[i]._missions[j].AchievementData[a].@operator=Underworld.GetTextInfos(Achievement,"(",")",a);
						StoryMissions[i]._missions[j].AchievementData[a].valueName=Underworld.GetTextInfos(Achievement,"[","]",a);
						StoryMissions[i]._missions[j].AchievementData[a].value=Underworld.GetTextInfos(Achievement,")","#",a);
					}
				}

			}
		}
	}
	
	/// <summary>
	/// Makes the save table match StoryMissions. If the table is missing or its chapter count
	/// differs, it is replaced by empty entries sized by each chapter's mission count, and the
	/// saved data is dropped. Only the chapter count is compared, so a changed mission count inside
	/// a chapter keeps the old table.
	/// </summary>
	public virtual void StoryModeLoadData ()
	{
		//读取数据,给关卡表一个默认数据
		if (saveAndLoad.gameData.SaveData_storyMode == null || saveAndLoad.gameData.SaveData_storyMode.Length != StoryMissions.Length) {
			saveAndLoad.gameData.SaveData_storyMode=new SaveData_StoryMode[StoryMissions.Length];
			for (var i =0; i<StoryMissions.Length; i++) {
				saveAndLoad.gameData.SaveData_storyMode[i]=new SaveData_StoryMode();
				saveAndLoad.gameData.SaveData_storyMode[i].SaveData_StoryModeDatas=new SaveData_StoryModeData[StoryMissions[i]._missions.Length];
				for (var j=0; j<saveAndLoad.gameData.SaveData_storyMode[i].SaveData_StoryModeDatas.Length; j++) {
					saveAndLoad.gameData.SaveData_storyMode[i].SaveData_StoryModeDatas[j]=new SaveData_StoryModeData();
				}
			}
		}
		
		StoryMission_ChapterID_Passed = saveAndLoad.gameData.StoryMission_ChapterID_Passed;
		StoryMission_MissionID_Passed = saveAndLoad.gameData.StoryMission_MissionID_Passed;
		// Assigns the same array rather than a copy, so both stay in step.
		SaveData_storyMode = saveAndLoad.gameData.SaveData_storyMode;
	}
	
	/// <summary>
	/// Only the passed chapter and mission IDs are copied here before Save; per-mission entries
	/// travel through the shared SaveData_storyMode array.
	/// </summary>
	public virtual void StoryModeSaveData ()
	{
		saveAndLoad.gameData.StoryMission_ChapterID_Passed = StoryMission_ChapterID_Passed;
		saveAndLoad.gameData.StoryMission_MissionID_Passed = StoryMission_MissionID_Passed;
		saveAndLoad.Save ();
		Debug.Log("保存了剧情模式进度");
	}
	
}
