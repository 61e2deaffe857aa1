/*
 * Drives the in-game HUD: it chooses which panels are visible for the current state, sets up the
 * game mode at start, and handles the end-of-game buttons. Start finds GameMainControl, LoadScene
 * and DataStatistics in the scene. Depending on GameMode, it either shows the story dialog with
 * its scene id or closes the dialog at once, and it builds the characters in both cases. Update
 * polls three UI_Button flags, opens a confirmation through Underworld.DebugIfSure and records the
 * pressed button in ButtonState. Each confirmation callback acts only if ButtonState holds its own
 * value. GameOver_Continue advances story progress, saves, and sets the next scene on LoadScene.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Groups one fighter's HUD widgets: a fill image for health and a row of pips for energy.
/// </summary>
[Serializable]
public class characterUIDatas
{
    public GameObject mainObj;

    public Image healthy;

    public GameObject[] powers;

    public characterUIDatas()
    {
        powers = new GameObject[3];
    }

    public virtual void HealthyAndPowerSet(int h, int pNum)
    {
        // Health is treated as 0 to 100 and scaled to a fill of 0 to 1, so 45 becomes 0.45.
        healthy.fillAmount = h * 0.01f;
        // All pips are cleared first, then the first pNum are lit. pNum must not exceed
        // powers.Length, and zero or a negative value leaves every pip off.
        for (int i = 0; i < powers.Length; i++)
        {
            powers[i].SetActive(false);
        }
        for (int i = 0; i < pNum; i++)
        {
            powers[i].SetActive(true);
        }
    }
}

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Game/UIs/Game_UI_Control")]
public class Game_UI_Control : MonoBehaviour
{
    private GameMainControl gameMainControl;

    private LoadScene loadScene;

    private DataStatistics dataStatistics;

    public GameObject TouchControl;

    public GameObject PlayID;

    public Image CharacterIcon;

    public GameObject PauseButton;

    public GameObject Pause;

    public GameObject Props;

    public GameObject Dialog;

    private string ButtonState;

    public UI_Button Restart_Button;

    public UI_Button Backmenu_Button;

    public UI_Button GetRewind_Button;

    [Header("其他角色的计量条")]
    public Image Player_02_Icon;

    public characterUIDatas Player_02;

    public characterUIDatas Enemy_01;

    public characterUIDatas Enemy_02;

    public characterUIDatas Enemy_03;

    public characterUIDatas Enemy_04;

    public characterUIDatas Enemy_05;

    public bool gameOver;

    public virtual void Start()
    {
        gameMainControl = (GameMainControl)UnityEngine.Object.FindObjectOfType(typeof(GameMainControl));
        loadScene = (LoadScene)UnityEngine.Object.FindObjectOfType(typeof(LoadScene));
        dataStatistics = (DataStatistics)UnityEngine.Object.FindObjectOfType(typeof(DataStatistics));
        // Story mode shows the dialog and points it at the mission's scene info before the
        // characters are built.
        if (gameMainControl && gameMainControl.GameMode == "剧情模式")
        {
            UI_UISet("剧情");
            UI_Dialog ui_Dialog = (UI_Dialog)Dialog.GetComponent(typeof(UI_Dialog));
            ui_Dialog.SceneID = gameMainControl.StoryMissionSceneInfo;
            gameMainControl.BuildCharacter();
        }
        if (gameMainControl && gameMainControl.GameMode == "对战模式")
        {
            UI_UISet("对战");
            gameMainControl.BuildCharacter();
            ((UI_Dialog)Dialog.GetComponent(typeof(UI_Dialog))).DialogOver();
        }
    }

    public virtual void Update()
    {
        if (Restart_Button.Pressed)
        {
            // The flag is cleared first so the prompt opens once per click rather than on every
            // frame.
            Restart_Button.Pressed = false;
            Underworld.DebugIfSure("是否确定重新开始", new UnityAction(GameOver_Restart));
            // The confirmation callback compares ButtonState against this exact string, so the two
            // must match.
            ButtonState = "重新本关卡";
        }
        if (Backmenu_Button.Pressed)
        {
            Backmenu_Button.Pressed = false;
            Underworld.DebugIfSure("是否确定返回到主菜单", new UnityAction(GameOver_BackMenu));
            ButtonState = "返回主菜单";
        }
        if (GetRewind_Button.Pressed)
        {
            GetRewind_Button.Pressed = false;
            // This button reuses the back-to-menu prompt text, but it confirms through
            // GameOver_Continue, which only acts on its own state value.
            Underworld.DebugIfSure("是否确定返回到主菜单", new UnityAction(GameOver_Continue));
            ButtonState = "胜利返回主菜单";
        }
    }

    public virtual void SetCharacterIcon()
    {
        // Character IDs index directly into the loaded sprites, so each ID must be below the
        // number of sprites loaded.
        object[] icons = Resources.LoadAll("UI_CharacterIDIcon", typeof(Sprite));
        MainControl mainControl = (MainControl)UnityEngine.Object.FindObjectOfType(typeof(MainControl));
        CharacterIcon.sprite = (Sprite)icons[mainControl.Player_01Data.ID];
        // The game-over screen reuses the player 1 icon.
        UI_GameOver uiGameOver = (UI_GameOver)UnityEngine.Object.FindObjectOfType(typeof(UI_GameOver));
        uiGameOver.CharacterIcon = CharacterIcon.sprite;
        // The second player's icon is set only when that player's data exists.
        if (mainControl.Player_02Data != null)
        {
            Player_02_Icon.sprite = (Sprite)icons[mainControl.Player_02Data.ID];
        }
    }

    public virtual void UI_UISet(string UI_State)
    {
        // Each handled state sets all six panels, so the result does not depend on the previous
        // state. The victory state below and any unknown string leave the panels unchanged.
        if (UI_State == "剧情" || UI_State == "对话")
        {
            TouchControl.SetActive(false);
            PlayID.SetActive(false);
            PauseButton.SetActive(false);
            Pause.SetActive(false);
            Props.SetActive(false);
            Dialog.SetActive(true);
        }
        if (UI_State == "对战")
        {
            TouchControl.SetActive(false);
            PlayID.SetActive(false);
            PauseButton.SetActive(false);
            Pause.SetActive(false);
            Props.SetActive(false);
            Dialog.SetActive(false);
        }
        if (UI_State == "游戏")
        {
            TouchControl.SetActive(true);
            PlayID.SetActive(true);
            PauseButton.SetActive(true);
            Pause.SetActive(false);
            Props.SetActive(true);
            Dialog.SetActive(false);
        }
        if (UI_State == "游戏结束")
        {
            TouchControl.SetActive(false);
            PlayID.SetActive(false);
            PauseButton.SetActive(false);
            Pause.SetActive(false);
            Props.SetActive(false);
            Dialog.SetActive(false);
        }
        if (UI_State == "玩家胜利游戏结束")
        {
        }
    }

    public virtual void GameOver_Continue()
    {
        if (ButtonState == "胜利返回主菜单")
        {
            if (loadScene && gameMainControl)
            {
                if (gameMainControl.GameMode == "剧情模式")
                {
                    if (dataStatistics)
                    {
                        // Counts one clear of this chapter and mission, then saves the statistics.
                        dataStatistics.ChapterNums[gameMainControl.StoryMission_ChapterID].missionNum[gameMainControl.StoryMission_MissionID]++;
                        dataStatistics.SaveAll();
                    }
                    // Progress advances only when the furthest unlocked mission is cleared.
                    // Clearing an earlier mission leaves the passed indices alone.
                    if (gameMainControl.StoryMission_ChapterID == gameMainControl.StoryMission_ChapterID_Passed)
                    {
                        if (gameMainControl.StoryMission_MissionID == gameMainControl.StoryMission_MissionID_Passed)
                        {
                            gameMainControl.StoryMission_MissionID_Passed++;
                            Debug.Log("解锁新的关卡");
                        }
                        // Past the last mission of a chapter, progress rolls over to mission 0 of
                        // the next chapter. For example, in a chapter with 5 missions, a passed
                        // index that reaches 5 resets to 0 and the chapter index rises by one.
                        if (gameMainControl.StoryMission_MissionID_Passed >= (gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions.Length))
                        {
                            gameMainControl.StoryMission_MissionID_Passed = 0;
                            gameMainControl.StoryMission_ChapterID_Passed++;
                            // After the final chapter, both indices are pinned to the last mission
                            // and the destination becomes Mission_Over instead of the main menu.
                            if (gameMainControl.StoryMission_ChapterID_Passed >= gameMainControl.StoryMissions.Length)
                            {
                                gameMainControl.StoryMission_ChapterID_Passed = gameMainControl.StoryMissions.Length - 1;
                                gameMainControl.StoryMission_MissionID_Passed = gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID_Passed]._missions.Length - 1;
                                loadScene.LevelName = "Mission_Over";
                                Debug.Log("剧情模式结束");
                                gameOver = true;
                            }
                            Debug.Log("解锁新的章节");
                        }
                    }
                    // Story progress is saved whether or not anything was unlocked.
                    gameMainControl.StoryModeSaveData();
                    // gameOver stops the Mission_Over destination from being overwritten with the
                    // main menu.
                    if (!gameOver)
                    {
                        loadScene.LevelName = "MainMenu";
                    }
                    loadScene.SceneDataSave();
                }
                if (gameMainControl.GameMode == "对战模式")
                {
                    loadScene.LevelName = "MainMenu";
                    loadScene.SceneDataSave();
                }
            }
        }
    }

    public virtual void GameOver_Restart()
    {
        if (ButtonState == "重新本关卡" && loadScene)
        {
            // Restart reloads through LoadScene and then saves the story data.
            loadScene.SceneDataLoad();
            if (gameMainControl)
            {
                gameMainControl.StoryModeSaveData();
            }
        }
    }

    public virtual void GameOver_BackMenu()
    {
        if (ButtonState == "返回主菜单" && loadScene)
        {
            loadScene.LevelName = "MainMenu";
            loadScene.SceneDataSave();
            if (gameMainControl)
            {
                gameMainControl.StoryModeSaveData();
            }
        }
    }
}
