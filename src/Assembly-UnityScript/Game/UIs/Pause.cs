/*
 * Runs the pause panel. It freezes and resumes time, confirms restart or return to menu, lists the
 * current story mission's three achievement names, and switches between touch and handle input.
 * Start hides the panel and finds the scene's GameMainControl, LoadScene, TouchControl and
 * HandleControl. Update polls the two UI_Button flags and opens a confirmation whose callback acts
 * only when ButtonState names that button. Both scene changes first restore Time.timeScale to 1,
 * because pausing sets it to 0.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Game/UIs/Pause")]
public class Pause : MonoBehaviour
{
    private GameMainControl gameMainControl;

    private LoadScene loadScene;

    public GameObject bt;

    public Button PauseButton;

    private string ButtonState;

    public UI_Button RestartButton;

    public UI_Button BackMenuButton;

    public string ControlState;

    public Text[] Tasks;

    public bool ifHandleControl;

    private TouchControl touchControl;

    private HandleControl handleControl;

    public Pause()
    {
        // TaskSet writes exactly three entries, so this array needs at least three.
        Tasks = new Text[3];
    }

    public virtual void Start()
    {
        gameMainControl = (GameMainControl)UnityEngine.Object.FindObjectOfType(typeof(GameMainControl));
        bt.SetActive(false);
        loadScene = (LoadScene)UnityEngine.Object.FindObjectOfType(typeof(LoadScene));
        touchControl = (TouchControl)UnityEngine.Object.FindObjectOfType(typeof(TouchControl));
        handleControl = (HandleControl)UnityEngine.Object.FindObjectOfType(typeof(HandleControl));
        if (gameMainControl && gameMainControl.GameMode == "剧情模式")
        {
            TaskSet();
        }
    }

    public virtual void Update()
    {
        if (RestartButton.Pressed)
        {
            RestartButton.Pressed = false;
            Underworld.DebugIfSure("是否确定重新开始", new UnityAction(UI_Restart));
            ButtonState = "重新本关卡";
        }
        if (BackMenuButton.Pressed)
        {
            BackMenuButton.Pressed = false;
            Underworld.DebugIfSure("是否确定返回到主菜单", new UnityAction(UI_BackMenu));
            ButtonState = "返回主菜单";
        }
    }

    public virtual void UI_Pause()
    {
        PauseButton.interactable = false;
        // A time scale of 0 makes Time.deltaTime zero, which freezes everything scaled by it. The
        // pause button is disabled so it cannot be pressed again while paused.
        Time.timeScale = 0f;
        bt.SetActive(true);
    }

    public virtual void UI_Continue()
    {
        PauseButton.interactable = true;
        Time.timeScale = 1f;
        bt.SetActive(false);
    }

    public virtual void UI_Restart()
    {
        if (ButtonState == "重新本关卡")
        {
            Time.timeScale = 1f;
            if (loadScene)
            {
                // Reloads the currently loaded scene by passing its name to LoadScene.
                loadScene.LevelName = Application.loadedLevelName;
                loadScene.SceneDataSave();
            }
        }
    }

    public virtual void UI_BackMenu()
    {
        if (ButtonState == "返回主菜单")
        {
            Time.timeScale = 1f;
            if (loadScene)
            {
                loadScene.LevelName = "MainMenu";
                loadScene.SceneDataSave();
            }
        }
    }

    public virtual void TaskSet()
    {
        for (int i = 0; i < 3; i++)
        {
            // Reads the achievement names of the current chapter and mission, so each mission must
            // define at least three.
            Tasks[i].text = gameMainControl.StoryMissions[gameMainControl.StoryMission_ChapterID]._missions[gameMainControl.StoryMission_MissionID].AchievementData[i].achievementName;
        }
    }

    public virtual void UI_Handle()
    {
        // Flips the input mode and shows only one of the two input objects. The handle takes over
        // the touch control's controller so both drive the same controller.
        ifHandleControl = !ifHandleControl;
        touchControl.gameObject.SetActive(!ifHandleControl);
        handleControl.gameObject.SetActive(ifHandleControl);
        handleControl.controller = touchControl.controller;
    }
}
