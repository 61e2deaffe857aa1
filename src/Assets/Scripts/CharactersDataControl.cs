/*
 * Runs the match bookkeeping for player one, an optional second player and up to five enemies,
 * each held in a fixed slot. Start caches the scene singletons and restores normal time scale.
 * DataStart must run after it to wire player one into the input, UI, prop and shadow components.
 * Each Update refreshes the health and power panels, keeps each enemy's panel above its head while
 * that enemy is targeted, and then calls MainGameOver. MainGameOver runs CharacterDie on every
 * slot, which counts deaths into PlayerVsEnemy, ends the match when a side is emptied or player
 * one falls, and in "剧情模式" or with no GameMainControl grades the mission's achievements.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CharactersDataControl : MonoBehaviour
{
	/// <summary>
	/// Seconds an enemy's panel stays visible after that enemy stops being player one's target. The
	/// constructor sets it to 0.2, and Update copies it into the Enemy_XX_time countdowns.
	/// </summary>
	private float ChangeTime;
	private Transform Cam;

	[Header("角色数据设置")]
	public CharacterData Player_01CharacterData;
	public _Target Player_01_Target;
	public CharacterData Player_02CharacterData;
	public CharacterData Enemy_01CharacterData;
	/// <summary>
	/// Countdown for Enemy_01's panel: refilled to ChangeTime while that enemy is targeted,
	/// otherwise reduced by Time.deltaTime each frame, and the panel shows while it is above zero.
	/// The other Enemy_XX_time fields work the same way for their slots.
	/// </summary>
	private float Enemy_01_time;
	public CharacterData Enemy_02CharacterData;
	private float Enemy_02_time;
	public CharacterData Enemy_03CharacterData;
	private float Enemy_03_time;
	public CharacterData Enemy_04CharacterData;
	private float Enemy_04_time;
	public CharacterData Enemy_05CharacterData;
	private float Enemy_05_time;

	/// <summary>
	/// Screen position of the point above Enemy_01's head, recomputed every Update. The other four
	/// fields do the same for their enemies.
	/// </summary>
	private Vector3 enemy_01_UIPos;
	private Vector3 enemy_02_UIPos;
	private Vector3 enemy_03_UIPos;
	private Vector3 enemy_04_UIPos;
	private Vector3 enemy_05_UIPos;

	private GameMainControl gameMainControl;
	private TemporaryTask temporaryTask;
	public UI_PlayerControl playerControl;

	public CharactersDataControl (){
		ChangeTime = 0.2f;
	}

	public virtual void Start ()
	{
		// Cam and MainCamera both hold the transform of the object tagged MainCamera; Update reads
		// Cam to project enemy heads onto the screen.
		Cam = GameObject.FindWithTag ("MainCamera").transform;
		if (!Cam)
			UnityEngine.Debug.Log ("没有获取到MainCamera");
		
		// Scene singletons are looked up by type only here. DataStart, Update and CharacterDie use
		// these cached references without searching again, so DataStart has to run after Start.
		gameMainControl = (GameMainControl)FindObjectOfType (typeof(GameMainControl));
		temporaryTask = (TemporaryTask)FindObjectOfType (typeof(TemporaryTask));


		game_UI_Control = (Game_UI_Control)FindObjectOfType (typeof(Game_UI_Control));
		game_Prop = (Game_Prop)FindObjectOfType (typeof(Game_Prop));
		aiControl = (AIControl)FindObjectOfType (typeof(AIControl));
		ui_GameOver = (UI_GameOver)FindObjectOfType (typeof(UI_GameOver));

		calmevio_Shadow = (CALMEVIO_Shadow)FindObjectOfType (typeof(CALMEVIO_Shadow));

		MainCamera = GameObject.FindWithTag ("MainCamera").transform;

		// Undoes the 0.1 slow motion that CharacterDie sets when a match ends, so the next run
		// starts at full speed.
		Time.timeScale = 1;
	}
	
	private AIControl aiControl;
	private EasyAttack easyAttack;
	private Transform MainCamera;
	/// <summary>
	/// Update copies player one's combo count into Combo once it reaches 5, and sets ComboTime to
	/// 0.4 each time that count changes.
	/// </summary>
	private int Combo;
	private float ComboTime;
	private CALMEVIO_Shadow calmevio_Shadow;

	/// <summary>
	/// ContextMenu lets this method be run by hand from the component's menu in the Unity editor,
	/// as well as from code.
	/// </summary>
	[ContextMenu("DataStart")]
	public virtual void DataStart ()
	{
		// Everything in this block needs a player one slot; without one, only the camera effects
		// are refreshed.
		if (Player_01CharacterData) {
			playerControl = (UI_PlayerControl)FindObjectOfType (typeof(UI_PlayerControl));
			Player_01CharacterData.playerControl = (UI_PlayerControl)FindObjectOfType (typeof(UI_PlayerControl));
			easyAttack = (EasyAttack)FindObjectOfType (typeof(EasyAttack));
			if (easyAttack) {
				// The EasyAttack first gets the Controller found under player one's object.
				// EasyAttackSet then replaces it with any controller that an input component
				// already holds.
				easyAttack.controller = (Controller)Player_01CharacterData.transform.GetComponentInChildren (typeof(Controller));
				easyAttack.EasyAttackSet ();
			}

			TouchControl touchControl = (TouchControl)FindObjectOfType (typeof(TouchControl)); 
			touchControl.characterData = Player_01CharacterData;

			game_UI_Control.SetCharacterIcon ();
			game_Prop.characterData = Player_01CharacterData;

			calmevio_Shadow.Target = Player_01CharacterData.transform;
		}

		CameraSpecialEffectSystem cameraSpecialEffectSystem = (CameraSpecialEffectSystem)FindObjectOfType (typeof(CameraSpecialEffectSystem));
		if (cameraSpecialEffectSystem)
			cameraSpecialEffectSystem.GetEffects ();


		UnityEngine.Debug.Log ("设置了数据");
	}

	/// <summary>
	/// While true, CharacterDataTest heals every occupied slot once per frame.
	/// </summary>
	private bool Test;

	public virtual void CharacterDataTestSet (bool e)
	{
		Test = e;
		UnityEngine.Debug.Log ("关闭了AI的伤害");
	}

	/// <summary>
	/// Adds 1 health per frame to each occupied slot below 100, so health climbs back to 100 and
	/// stops there. For example, 97 reaches 100 after three frames, and values at or above 100 are
	/// left alone.
	/// </summary>
	public virtual void CharacterDataTest ()
	{
		if (Test) {
			if (Player_01CharacterData && Player_01CharacterData.Healthy < 100)
				Player_01CharacterData.Healthy = Player_01CharacterData.Healthy + 1;
			if (Player_02CharacterData && Player_02CharacterData.Healthy < 100)
				Player_02CharacterData.Healthy = Player_02CharacterData.Healthy + 1;
			if (Enemy_01CharacterData && Enemy_01CharacterData.Healthy < 100)
				Enemy_01CharacterData.Healthy = Enemy_01CharacterData.Healthy + 1;
			if (Enemy_02CharacterData && Enemy_02CharacterData.Healthy < 100)
				Enemy_02CharacterData.Healthy = Enemy_02CharacterData.Healthy + 1;
			if (Enemy_03CharacterData && Enemy_03CharacterData.Healthy < 100)
				Enemy_03CharacterData.Healthy = Enemy_03CharacterData.Healthy + 1;
			if (Enemy_04CharacterData && Enemy_04CharacterData.Healthy < 100)
				Enemy_04CharacterData.Healthy = Enemy_04CharacterData.Healthy + 1;
			if (Enemy_05CharacterData && Enemy_05CharacterData.Healthy < 100)
				Enemy_05CharacterData.Healthy = Enemy_05CharacterData.Healthy + 1;
		}
	}

	public virtual void Update ()
	{
		// Runs before MainGameOver, so in test mode a character at exactly 0 health is raised to 1
		// before the death check sees it.
		CharacterDataTest ();
		
		if (easyAttack && Input.GetKeyDown (KeyCode.Tab))
			easyAttack.UI_OpenOrClose ();

		// The implicit Unity object-to-bool conversion shows the second player's panel only while
		// that slot is filled.
		game_UI_Control.Player_02.mainObj.SetActive (Player_02CharacterData);
		if (Player_02CharacterData)
			game_UI_Control.Player_02.HealthyAndPowerSet (Player_02CharacterData.Healthy, Player_02CharacterData.PowerNum);

		if (Enemy_01CharacterData) {
			// Visibility reads the countdown from the previous frame, because the countdowns are
			// updated further down in this method.
			game_UI_Control.Enemy_01.mainObj.SetActive (Enemy_01_time > 0);
			// Projects a point 0.4 units above the enemy's head into screen space. Its x and y are
			// then copied onto the panel one at a time, keeping the panel's own z.
			enemy_01_UIPos = Cam.camera.WorldToScreenPoint (Enemy_01CharacterData.head.position + Vector3.up * 0.4f);
			game_UI_Control.Enemy_01.mainObj.transform.position = new Vector3 (enemy_01_UIPos.x, game_UI_Control.Enemy_01.mainObj.transform.position.y, game_UI_Control.Enemy_01.mainObj.transform.position.z);
			game_UI_Control.Enemy_01.mainObj.transform.position = new Vector3 (game_UI_Control.Enemy_01.mainObj.transform.position.x, enemy_01_UIPos.y, game_UI_Control.Enemy_01.mainObj.transform.position.z);

			game_UI_Control.Enemy_01.HealthyAndPowerSet (Enemy_01CharacterData.Healthy, Enemy_01CharacterData.PowerNum);
		}


		if (Enemy_02CharacterData) {
			game_UI_Control.Enemy_02.mainObj.SetActive (Enemy_02_time > 0);
			enemy_02_UIPos = Cam.camera.WorldToScreenPoint (Enemy_02CharacterData.head.position + Vector3.up * 0.4f);
			game_UI_Control.Enemy_02.mainObj.transform.position = new Vector3 (enemy_02_UIPos.x, game_UI_Control.Enemy_02.mainObj.transform.position.y, game_UI_Control.Enemy_02.mainObj.transform.position.z);
			game_UI_Control.Enemy_02.mainObj.transform.position = new Vector3 (game_UI_Control.Enemy_02.mainObj.transform.position.x, enemy_02_UIPos.y, game_UI_Control.Enemy_02.mainObj.transform.position.z);

			game_UI_Control.Enemy_02.HealthyAndPowerSet (Enemy_02CharacterData.Healthy, Enemy_02CharacterData.PowerNum);
		}


		if (Enemy_03CharacterData) {
			game_UI_Control.Enemy_03.mainObj.SetActive (Enemy_03_time > 0);
			enemy_03_UIPos = Cam.camera.WorldToScreenPoint (Enemy_03CharacterData.head.position + Vector3.up * 0.4f);
			game_UI_Control.Enemy_03.mainObj.transform.position = new Vector3 (enemy_03_UIPos.x, game_UI_Control.Enemy_03.mainObj.transform.position.y, game_UI_Control.Enemy_03.mainObj.transform.position.z);
			game_UI_Control.Enemy_03.mainObj.transform.position = new Vector3 (game_UI_Control.Enemy_03.mainObj.transform.position.x, enemy_03_UIPos.y, game_UI_Control.Enemy_03.mainObj.transform.position.z);

			game_UI_Control.Enemy_03.HealthyAndPowerSet (Enemy_03CharacterData.Healthy, Enemy_03CharacterData.PowerNum);
		}

		if (Enemy_04CharacterData) {
			game_UI_Control.Enemy_04.mainObj.SetActive (Enemy_04_time > 0);
			enemy_04_UIPos = Cam.camera.WorldToScreenPoint (Enemy_04CharacterData.head.position + Vector3.up * 0.4f);
			game_UI_Control.Enemy_04.mainObj.transform.position = new Vector3 (enemy_04_UIPos.x, game_UI_Control.Enemy_04.mainObj.transform.position.y, game_UI_Control.Enemy_04.mainObj.transform.position.z);
			game_UI_Control.Enemy_04.mainObj.transform.position = new Vector3 (game_UI_Control.Enemy_04.mainObj.transform.position.x, enemy_04_UIPos.y, game_UI_Control.Enemy_04.mainObj.transform.position.z);

			game_UI_Control.Enemy_04.HealthyAndPowerSet (Enemy_04CharacterData.Healthy, Enemy_04CharacterData.PowerNum);
		}

		if (Enemy_05CharacterData) {
			game_UI_Control.Enemy_05.mainObj.SetActive (Enemy_05_time > 0);
			enemy_05_UIPos = Cam.camera.WorldToScreenPoint (Enemy_05CharacterData.head.position + Vector3.up * 0.4f);
			game_UI_Control.Enemy_05.mainObj.transform.position = new Vector3 (enemy_05_UIPos.x, game_UI_Control.Enemy_05.mainObj.transform.position.y, game_UI_Control.Enemy_05.mainObj.transform.position.z);
			game_UI_Control.Enemy_05.mainObj.transform.position = new Vector3 (game_UI_Control.Enemy_05.mainObj.transform.position.x, enemy_05_UIPos.y, game_UI_Control.Enemy_05.mainObj.transform.position.z);

			game_UI_Control.Enemy_05.HealthyAndPowerSet (Enemy_05CharacterData.Healthy, Enemy_05CharacterData.PowerNum);
		}

		// While Enemy_01 is player one's current target, its countdown is refilled to 0.2;
		// otherwise it counts down. At 60 frames per second, the panel hides about 12 frames after
		// the target changes.
		if (Enemy_01CharacterData)
			if (Enemy_01CharacterData == Player_01_Target.Target.Data)
				Enemy_01_time = ChangeTime;
			else
				Enemy_01_time -= Time.deltaTime;

		if (Enemy_02CharacterData)
			if (Enemy_02CharacterData == Player_01_Target.Target.Data)
				Enemy_02_time = ChangeTime;
			else
				Enemy_02_time -= Time.deltaTime;

		if (Enemy_03CharacterData)
			if (Enemy_03CharacterData == Player_01_Target.Target.Data)
				Enemy_03_time = ChangeTime;
			else
				Enemy_03_time -= Time.deltaTime;

		if (Enemy_04CharacterData)
			if (Enemy_04CharacterData == Player_01_Target.Target.Data)
				Enemy_04_time = ChangeTime;
			else
				Enemy_04_time -= Time.deltaTime;

		if (Enemy_05CharacterData)
			if (Enemy_05CharacterData == Player_01_Target.Target.Data)
				Enemy_05_time = ChangeTime;
			else
				Enemy_05_time -= Time.deltaTime;

		// Combo is updated only when the count changes, so ComboTime resets to 0.4 once per new
		// combo value of 5 or more. A combo below 5, or no player one, clears Combo to 0.
		if (Player_01CharacterData && Player_01CharacterData.Combo >= 5) {
			if (Combo != Player_01CharacterData.Combo) {
				ComboTime = 0.4f;
				Combo = Player_01CharacterData.Combo;
			}
		} else {
			Combo = 0;
		}

		// Checked last, after the UI has been updated for this frame.
		MainGameOver ();
	}
	[Header("判断角色的胜负")]
	public Vector2 PlayerVsEnemy;
	/// <summary>
	/// Per-slot state for CharacterDie: only a value of 1 is checked for death, and a death sets it
	/// to 2 so that death is counted once. A value of 0, as CharacterDataReset leaves it, is never
	/// checked.
	/// </summary>
	public int Player_01_Live;
	public int Player_02_Live;
	public int Enemy_01_Live;
	public int Enemy_02_Live;
	public int Enemy_03_Live;
	public int Enemy_04_Live;
	public int Enemy_05_Live;
	private Game_UI_Control game_UI_Control;
	private Game_Prop game_Prop;

	private UI_GameOver ui_GameOver;

	[Header("成就总结")]
	public achievements MainAchievement;

	/// <summary>
	/// Empties every slot and zeroes the tallies and Live states, so CharacterDie ignores all slots
	/// until they are set up again.
	/// </summary>
	public virtual void CharacterDataReset ()
	{
		Player_01CharacterData = null;
		Player_02CharacterData = null;
		Enemy_01CharacterData = null;
		Enemy_02CharacterData = null;
		Enemy_03CharacterData = null;
		Enemy_04CharacterData = null;
		Enemy_05CharacterData = null;

		PlayerVsEnemy = Vector2.zero;

		Player_01_Live = 0;
		Player_02_Live = 0;
		Enemy_01_Live = 0;
		Enemy_02_Live = 0;
		Enemy_03_Live = 0;
		Enemy_04_Live = 0;
		Enemy_05_Live = 0;
	}

	public virtual void MainGameOver ()
	{
		// Player one is handled first, and its returned 2 is stored before the other slots are
		// checked. Later slots that die in the same frame therefore return early instead of ending
		// the match a second time.
		Player_01_Live = CharacterDie (Player_01CharacterData, Player_01_Live, "Player");
		Player_02_Live = CharacterDie (Player_02CharacterData, Player_02_Live, "Player");
		Enemy_01_Live = CharacterDie (Enemy_01CharacterData, Enemy_01_Live, "Enemy");
		Enemy_02_Live = CharacterDie (Enemy_02CharacterData, Enemy_02_Live, "Enemy");
		Enemy_03_Live = CharacterDie (Enemy_03CharacterData, Enemy_03_Live, "Enemy");
		Enemy_04_Live = CharacterDie (Enemy_04CharacterData, Enemy_04_Live, "Enemy");
		Enemy_05_Live = CharacterDie (Enemy_05CharacterData, Enemy_05_Live, "Enemy");
	}

	/// <summary>
	/// Returns the slot's new Live state, which the caller must store back, since this method only
	/// changes its local copy.
	/// </summary>
	public virtual int CharacterDie (CharacterData characterData, int character_Live, string characterState)
	{
		// Acts only on a live slot (state 1) that has data. Once health is 0 or below, that side's
		// tally drops by one and the state becomes 2.
		if (character_Live == 1 && characterData) {
			if (characterData.Healthy <= 0) {
				UnityEngine.Debug.Log (characterState + "死亡");
				if (characterState == "Player")
					PlayerVsEnemy.x -= 1;
				if (characterState == "Enemy")
					PlayerVsEnemy.y -= 1;

				// Player_01_Live is still the stored field at this point, so when player one is
				// the one dying, this call still sees 1 and goes on to end the match.
				character_Live = 2;
				//玩家一之前已死亡，游戏已经结束
				if (Player_01_Live == 2)
					return character_Live;

				// With no GameMainControl in the scene, this first branch is taken. The
				// temporaryTask branch is reached only when a GameMainControl exists and its mode
				// matches neither string.
				if (!gameMainControl || gameMainControl && gameMainControl.GameMode == "剧情模式") {
					// The match ends when either tally is exactly 0 or player one is down, even if
					// other player-side characters are still standing.
					if (PlayerVsEnemy.x == 0 || PlayerVsEnemy.y == 0 || Player_01CharacterData.Healthy <= 0) {
						// Slows the game to a tenth of normal speed rather than stopping it; Start
						// sets it back to 1.
						Time.timeScale = 0.1f;

						// Loss is checked before win. If both tallies are 0 in one call, both
						// results are sent, the win last.
						if (PlayerVsEnemy.x == 0 || Player_01CharacterData.Healthy <= 0) {
							game_UI_Control.UI_UISet ("玩家失败");
							ui_GameOver.OnGameOver ("玩家失败");
						}
						if (PlayerVsEnemy.y == 0) {
							game_UI_Control.UI_UISet ("玩家胜利");
							ui_GameOver.OnGameOver ("玩家胜利");
						}

						aiControl.CloseAI ();

						UnityEngine.Debug.Log (playerControl.GameTime);
						UnityEngine.Debug.Log (Mathf.RoundToInt (playerControl.GameTime));
						ui_GameOver.OnGameOver (Mathf.RoundToInt (playerControl.GameTime), Player_01CharacterData.Healthy, Player_01CharacterData.Achievement.MaxCombos);

						// Only this branch grades achievements: player one's own AchievementSet
						// runs first, then MainAchievementSet checks the mission goals against
						// that record.
						Player_01CharacterData.AchievementSet ();
						MainAchievementSet (Player_01CharacterData.Achievement);
					}
				}



				else if (!gameMainControl || gameMainControl && gameMainControl.GameMode == "对战模式") {
					if (PlayerVsEnemy.x == 0 || PlayerVsEnemy.y == 0 || Player_01CharacterData.Healthy <= 0) {
						Time.timeScale = 0.1f;
						// This branch and the temporaryTask branch copy health and best combo onto
						// the end-screen fields directly and skip achievement grading.
						ui_GameOver.Healthy = Player_01CharacterData.Healthy;
						ui_GameOver.MaxCombo = Player_01CharacterData.Achievement.MaxCombos;

						if (PlayerVsEnemy.x == 0 || Player_01CharacterData.Healthy <= 0) {
							game_UI_Control.UI_UISet ("玩家失败");
							ui_GameOver.OnGameOver ("玩家失败");
						}
						if (PlayerVsEnemy.y == 0) {
							game_UI_Control.UI_UISet ("玩家胜利");
							ui_GameOver.OnGameOver ("玩家胜利");
						}

						aiControl.CloseAI ();
						ui_GameOver.OnGameOver (Mathf.RoundToInt (playerControl.GameTime), Player_01CharacterData.Healthy, Player_01CharacterData.Achievement.MaxCombos);
					}
				}

				else if (temporaryTask) {
					if (PlayerVsEnemy.x == 0 || PlayerVsEnemy.y == 0 || Player_01CharacterData.Healthy <= 0) {
						Time.timeScale = 0.1f;
						ui_GameOver.Healthy = Player_01CharacterData.Healthy;
						ui_GameOver.MaxCombo = Player_01CharacterData.Achievement.MaxCombos;

						if (PlayerVsEnemy.x == 0 || Player_01CharacterData.Healthy <= 0) {
							game_UI_Control.UI_UISet ("玩家失败");
							ui_GameOver.OnGameOver ("玩家失败");
						}
						if (PlayerVsEnemy.y == 0) {
							game_UI_Control.UI_UISet ("玩家胜利");
							ui_GameOver.OnGameOver ("玩家胜利");
						}

						aiControl.CloseAI ();
						ui_GameOver.OnGameOver (Mathf.RoundToInt (playerControl.GameTime), Player_01CharacterData.Healthy, Player_01CharacterData.Achievement.MaxCombos);
					}
				}
			}
		}
		return character_Live;
	}



	/// <summary>
	/// Stores player one's achievement record as MainAchievement and stamps it with the play time.
	/// When a GameMainControl exists, it then grades the current story mission's first three goals
	/// and passes them to the end screen.
	/// </summary>
	public virtual void MainAchievementSet (achievements Achievement)
	{
		MainAchievement = Achievement;

		MainAchievement.GameTime = playerControl.GameTime;

		if (gameMainControl) {
			int _id = 0;
			int storyMission_ChapterID = gameMainControl.StoryMission_ChapterID;
			int storyMission_MissionID = gameMainControl.StoryMission_MissionID;
			// Exactly three goals are processed, so the current mission needs at least three
			// AchievementData entries and the end screen at least three GameOver_Task entries.
			for (_id = 0; _id < 3; _id++) {
				ui_GameOver.GameOver_Task [_id].Info = gameMainControl.StoryMissions [storyMission_ChapterID]._missions [storyMission_MissionID].AchievementData [_id].achievementName;
				// The graded entry is written back into the mission list so the stored goal keeps
				// its Get result; the end screen then reads Get from that stored entry.
				gameMainControl.StoryMissions [storyMission_ChapterID]._missions [storyMission_MissionID].AchievementData [_id] = AchievementSet (gameMainControl.StoryMissions [storyMission_ChapterID]._missions [storyMission_MissionID].AchievementData [_id]);
				ui_GameOver.GameOver_Task [_id].Get = gameMainControl.StoryMissions [storyMission_ChapterID]._missions [storyMission_MissionID].AchievementData [_id].Get;
			}
		}


	}

	/// <summary>
	/// Grades one goal: valueName picks a MainAchievement field, the value string is parsed, and
	/// Underworld.StringToOperator compares the two using the entry's operator string, with the
	/// result going into Get. An unknown valueName leaves Get unchanged, and a value that does not
	/// parse makes int.Parse or float.Parse throw a FormatException.
	/// </summary>
	public virtual achievementDatas AchievementSet (achievementDatas achievementData)
	{
		// For example, valueName "MaxCombos" with value "10" passes MainAchievement.MaxCombos, the
		// operator string and 10 to StringToOperator.
		if (achievementData.valueName == "Win")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.Win, achievementData.@operator, int.Parse (achievementData.value));

		if (achievementData.valueName == "MaxCombos")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.MaxCombos, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "SkyAttackTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SkyAttackTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "BeatenTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.BeatenTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "InteractTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.InteractTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "SkyInteractTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SkyInteractTimes, achievementData.@operator, int.Parse (achievementData.value));
			
		if (achievementData.valueName == "DefenseTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.DefenseTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "DefenseAttack")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.DefenseAttack, achievementData.@operator, int.Parse (achievementData.value));

		// SkyMaxTime and GameTime use float.Parse, so their value strings may hold a decimal part;
		// every other name uses int.Parse.
		if (achievementData.valueName == "SkyMaxTime")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SkyMaxTime, achievementData.@operator, float.Parse (achievementData.value));

		if (achievementData.valueName == "SpecialTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SpecialTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "SpecialAddTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SpecialAddTimes, achievementData.@operator, int.Parse (achievementData.value));
		
		if (achievementData.valueName == "AttackWeaponTimes")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.AttackWeaponTimes, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "WeaponAttackCombos")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.WeaponAttackCombos, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "SelfHealthy")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.SelfHealthy, achievementData.@operator, int.Parse (achievementData.value));
		if (achievementData.valueName == "FriendHealthy")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.FriendHealthy, achievementData.@operator, int.Parse (achievementData.value));

		if (achievementData.valueName == "GameTime")
			achievementData.Get = Underworld.StringToOperator (MainAchievement.GameTime, achievementData.@operator, float.Parse (achievementData.value));
		
		return achievementData;
	}
}
