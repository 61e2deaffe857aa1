/*
 * Keeps CharacterValue in step with the saved level, and after the scene with build index 2 loads,
 * sets the lead system's level from the last story chapter and mission passed. Start marks the
 * object to survive scene loads, looks up the other controllers once and computes the values.
 * Update then recomputes them whenever the saved level differs from the cached one. StoryMode
 * reads the passed chapter and mission from GameMainControl, writes GameLeadSystem.Lv and, for two
 * pairs, unlocks an entry in MainCharacterControl.CharactersSet.
 */
using UnityEngine;


[RequireComponent(typeof(SaveAndLoad))]
public class UnderworldData : MonoBehaviour
{
	GameMainControl gameMainControl;
	MainCharacterControl mainCharacterControl;
	GameLeadSystem gameLeadSystem;
	SaveAndLoad saveAndLoad;

	[Header("数值属性")]
	public CharacterValues PlayerValue = new CharacterValues();
	public CharacterValues CharacterValue = new CharacterValues();

	/// <summary>
	/// Last saved level seen by Update; it starts at 0, so the first Update after Start recomputes
	/// the values again whenever the saved level is not 0.
	/// </summary>
	int Lv;

	public virtual void Start ()
	{
		// The object survives scene changes, which lets OnLevelWasLoaded run on later loads; the
		// references below are looked up only once, here.
		DontDestroyOnLoad(gameObject);
		gameMainControl = FindObjectOfType(typeof(GameMainControl)) as GameMainControl;
		mainCharacterControl = FindObjectOfType(typeof(MainCharacterControl)) as MainCharacterControl;
		gameLeadSystem = FindObjectOfType(typeof(GameLeadSystem)) as GameLeadSystem;
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;

		// Must come after saveAndLoad is found, since CharacterValueSet reads its gameData.Lv.
		CharacterValueSet ();
	}

	public virtual void CharacterValueSet ()
	{
		// Levels above 15 use these linear formulas; at level 20 they give Attack 1017, Defense
		// 467, DefenseAttack 207, Interact 267, Special 257 and SpecialAdd 414.
		CharacterValue.Attack = 210 * saveAndLoad.gameData.Lv - 3183;
		CharacterValue.Defense = 100 * saveAndLoad.gameData.Lv - 1533;
		CharacterValue.DefenseAttack = 3 * (saveAndLoad.gameData.Lv - 1) + 150;
		CharacterValue.Interact = 3 * (saveAndLoad.gameData.Lv - 1) + 210;
		CharacterValue.Special = 3 * (saveAndLoad.gameData.Lv - 1) + 200;
		CharacterValue.SpecialAdd = 6 * (saveAndLoad.gameData.Lv - 1) + 300;

		// At level 15 and below the two linear formulas go negative (level 15 gives -33 for both),
		// and this branch replaces them: level 15 gives Attack 90 and Defense 40, then level 16
		// jumps to 177 and 67 under the formulas above.
		if (saveAndLoad.gameData.Lv <= 15) {
			CharacterValue.Attack = 15 + saveAndLoad.gameData.Lv * 5;
			CharacterValue.Defense = 10 + saveAndLoad.gameData.Lv * 2;
		}

	}

	public virtual void Update ()
	{
		// Polling each frame picks up a level change made anywhere in gameData without needing a
		// callback.
		if (Lv != saveAndLoad.gameData.Lv) {
			Lv = saveAndLoad.gameData.Lv;
			CharacterValueSet ();
		}
		
	}

	public virtual void OnLevelWasLoaded (int level)
	{
		// Unity passes the build index of the loaded scene; only index 2 runs the story level
		// update.
		if (level == 2) {
			StoryMode ();
		}
	}

	public virtual void StoryMode ()
	{
		// Each branch tests a distinct pair of passed chapter and mission, so at most one runs,
		// and a pair not listed leaves GameLeadSystem.Lv unchanged. The levels set climb from 12
		// for pair 1,2 to 55 for pair 9,0.
		if (gameMainControl.StoryMission_ChapterID_Passed == 1 && gameMainControl.StoryMission_MissionID_Passed == 2) {
			Debug.Log ("刚刚打过了<color=green>第二章节第3关</color>");	
			gameLeadSystem.Lv = 12;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 2 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第二章节第3关</color>");
			gameLeadSystem.Lv = 13;
			// Besides the level, this pair unlocks the character at index 10, so CharactersSet
			// needs at least 11 entries.
			mainCharacterControl.CharactersSet [10].Unlock = true;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 2 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第三章节第1关</color>");
			gameLeadSystem.Lv = 15;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 3 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第三章节第1关</color>");
			gameLeadSystem.Lv = 16;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 3 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第四章节第2关</color>");
			gameLeadSystem.Lv = 17;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 4 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第五章节第1关</color>");
			gameLeadSystem.Lv = 18;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 4 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第五章节第2关</color>");
			gameLeadSystem.Lv = 19;
			// This pair also unlocks index 22, so CharactersSet needs at least 23 entries.
			mainCharacterControl.CharactersSet [22].Unlock = true;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 4 && gameMainControl.StoryMission_MissionID_Passed == 2) {
			Debug.Log ("刚刚打过了<color=green>第五章节第3关</color>");
			gameLeadSystem.Lv = 20;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 5 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第六章节第1关</color>");
			gameLeadSystem.Lv = 22;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 5 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第六章节第2关</color>");
			gameLeadSystem.Lv = 24;
		}

		if (gameMainControl.StoryMission_ChapterID_Passed == 5 && gameMainControl.StoryMission_MissionID_Passed == 2) {
			Debug.Log ("刚刚打过了<color=green>第六章节第3关</color>");
			gameLeadSystem.Lv = 26;
		} 
		if (gameMainControl.StoryMission_ChapterID_Passed == 6 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第七章节第1关</color>");
			gameLeadSystem.Lv = 28;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 6 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第七章节第2关</color>");
			gameLeadSystem.Lv = 30;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 7 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第八章节第1关</color>");
			gameLeadSystem.Lv = 33;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 7 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第八章节第2关</color>");
			gameLeadSystem.Lv = 36;
		}

		if (gameMainControl.StoryMission_ChapterID_Passed == 7 && gameMainControl.StoryMission_MissionID_Passed == 2) {
			Debug.Log ("刚刚打过了<color=green>第八章节第3关</color>");
			gameLeadSystem.Lv = 39;
		} 

		if (gameMainControl.StoryMission_ChapterID_Passed == 8 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第九章节第1关</color>");
			gameLeadSystem.Lv = 42;
		}

		if (gameMainControl.StoryMission_ChapterID_Passed == 8 && gameMainControl.StoryMission_MissionID_Passed == 1) {
			Debug.Log ("刚刚打过了<color=green>第九章节第2关</color>");
			gameLeadSystem.Lv = 45;
		}

		if (gameMainControl.StoryMission_ChapterID_Passed == 8 && gameMainControl.StoryMission_MissionID_Passed == 2) {
			Debug.Log ("刚刚打过了<color=green>第九章节第3关</color>");
			gameLeadSystem.Lv = 48;
		}

		if (gameMainControl.StoryMission_ChapterID_Passed == 9 && gameMainControl.StoryMission_MissionID_Passed == 0) {
			Debug.Log ("刚刚打过了<color=green>第十章节第1关</color>");
			gameLeadSystem.Lv = 55;
		}
	}
}
