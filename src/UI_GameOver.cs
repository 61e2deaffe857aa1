/*
 * Drives the end-of-battle UI: a timed overlay effect, then either a revive offer or a result
 * screen, then a reward screen or a defeat panel. A caller passes the battle numbers to
 * OnGameOver(int,int,int), which starts a 5-second countdown, and the state string to
 * OnGameOver(string). Update runs the countdown, slowing and then restoring Time.timeScale, and at
 * zero branches on the stored state. On a win, GameOverDataSet reveals time, combo, story tasks
 * and grade in timed steps and sets Point, which GameOver_Reward turns into Money. On a loss the
 * revive panel opens, and Update finishes a revive when ResultUnity.Resultcode becomes "Success".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[Serializable]
public class UI_GameOver : MonoBehaviour
{
    GameMainControl gameMainControl;
    MainCharacterControl mainCharacterControl;
    AIControl aIControl;
    CharactersDataControl charactersDataControl;
    Game_UI_Control game_UI_Control;
    SaveAndLoad saveAndLoad;
    /// <summary>
    /// Used as a ratio in the grade; both stay 1 unless Start finds a GameMainControl.
    /// </summary>
    int playerNum = 1;
    int enemyNum = 1;

    public UnityEvent OnGameOverEvent = new UnityEvent();
    public UnityEvent OnReLiveEvent = new UnityEvent();
    public UnityEvent OnOverDataEvent = new UnityEvent();
    public UnityEvent OnOverRewardEvent = new UnityEvent();
    /// <summary>
    /// Either "玩家胜利" or "玩家失败" from OnGameOver(string); with any other value Update opens neither
    /// panel when the countdown ends.
    /// </summary>
    string GameOverState;
    [Header("结束效果")]
    public Image CameraEffect;
    public UI_Motor Effect_Motor1;
    Image Effect_Image1;
    public UI_Motor Effect_Motor2;
    Image Effect_Image2;
    public Image GameOverTag;
    public Sprite WinImage;
    public Sprite FailImage;

    /// <summary>
    /// Seconds left in the overlay countdown; Update works on it only while it is above zero.
    /// </summary>
    float EffectTime;


    [Header("复活面板")]
    public UIGameObject ReLiveUIGameObject;
    public UI_MotorCurve ReLiveMotor;
    UI_Motor ReLiveEffectMotor;
    public Button CloseReLiveButton;

    [Header("战斗结算")]
    public UIGameObject GameOverDatasUIGameObject;//结算UI物体
    public UI_MotorCurve GameOverDatasMotor;//结算曲线
    public UI_Data GameOverDatas_Data;//结算数据
    public int GameScore = 0;
    public int GameTime = 0;
    [HideInInspector]
    public Sprite CharacterIcon;
    public int Healthy = 0;
    public int MaxCombo = 0;
    UI_MotorCurve GameOver_TimeCurve;
    UI_MotorCurve GameOver_MaxComboCurve;
    public Sprite Icon_Get;
    public Sprite Icon_UGet;
    /// <summary>
    /// Read by index 0 to 2 in Start and GameOverDataSet, so exactly three tasks are expected.
    /// </summary>
    public TaskDatas[] GameOver_Task = new TaskDatas[3];
    UI_MotorCurve ScoreCurve;
    /// <summary>
    /// Grade sprites in the order D, C, B, A, S.
    /// </summary>
    public Sprite[] ScoreIcons = new Sprite[5];
    string ScoreState;


    [Header("战斗奖励")]
    GameLeadSystem gameLeadSystem;
    public UIGameObject GameOverRewardUIGameObject;//结算奖励UI物体
    public UI_MotorCurve GameOverReward_Motor;//结算奖励曲线
    public UI_Data GameOverReward_Data;//结算奖励数据
    /// <summary>
    /// Story tasks newly earned in this result; set by GameOverDataSet and cleared by
    /// GameOver_Reward once it becomes Money.
    /// </summary>
    public int Point = 0;
    public int Experience = 0;
    public int Money = 0;

    [Header("战败结束")]
    public UIGameObject GameOverControl;
    public UI_MotorCurve GameOverMotor;

    /// <summary>
    /// Hides the time and combo texts, the three task effects and the grade image so
    /// GameOverDataSet can reveal them one by one. Effect_Motor1 and Effect_Motor2 must carry an
    /// Image, because Update and GameOverEffect_Reset change those images' alpha.
    /// </summary>
    public void Start()
    {
        gameMainControl = FindObjectOfType(typeof(GameMainControl)) as GameMainControl;
        mainCharacterControl = FindObjectOfType(typeof(MainCharacterControl)) as MainCharacterControl;
        aIControl = FindObjectOfType(typeof(AIControl)) as AIControl;
        charactersDataControl = FindObjectOfType(typeof(CharactersDataControl)) as CharactersDataControl;
        game_UI_Control = FindObjectOfType(typeof(Game_UI_Control)) as Game_UI_Control;
        gameLeadSystem = FindObjectOfType(typeof(GameLeadSystem)) as GameLeadSystem;
        saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
        if (gameMainControl)
        {
            playerNum = gameMainControl.PlayerArray.length;
            enemyNum = gameMainControl.EnemyArray.length;
        }

        Effect_Image1 = Effect_Motor1.gameObject.GetComponent<Image>();
        Effect_Image2 = Effect_Motor2.gameObject.GetComponent<Image>();

        // Closing the revive panel without paying goes straight to the defeat panel.
        CloseReLiveButton.onClick.AddListener(GameOver_Fail);
        ReLiveEffectMotor = ReLiveMotor.GetComponentInChildren<UI_Motor>();
        GameOver_TimeCurve = GameOverDatas_Data.UI_Text[0].gameObject.GetComponent<UI_MotorCurve>();
        GameOver_MaxComboCurve = GameOverDatas_Data.UI_Text[1].gameObject.GetComponent<UI_MotorCurve>();
        ScoreCurve = GameOverDatas_Data.UI_Image[0].gameObject.GetComponent<UI_MotorCurve>();
        GameOverDatas_Data.UI_Text[0].gameObject.SetActive(false);
        GameOverDatas_Data.UI_Text[1].gameObject.SetActive(false);
        GameOver_Task[0].Get_Effect.gameObject.SetActive(false);
        GameOver_Task[1].Get_Effect.gameObject.SetActive(false);
        GameOver_Task[2].Get_Effect.gameObject.SetActive(false);
        GameOverDatas_Data.UI_Image[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// Must come before OpenOverData, which reads the stored numbers; the string overload supplies
    /// the state Update branches on.
    /// </summary>
    public virtual void OnGameOver(int time, int healthy, int maxCombo)
    {
        Effect_Motor1.Play();
        Color c = CameraEffect.color;
        c.a = 0.9f;
        CameraEffect.color = c;
        EffectTime = 5;
        GameTime = time;
        Healthy = healthy;
        MaxCombo = maxCombo;

    }

    /// <summary>
    /// White with WinImage for "玩家胜利", red with FailImage for "玩家失败"; any other string keeps the
    /// previous colour and sprite but is still stored and still fires the event.
    /// </summary>
    public virtual void OnGameOver(string state)
    {
        CameraEffect.transform.parent.gameObject.SetActive(true);
        Effect_Motor1.gameObject.SetActive(true);
        if (state == "玩家胜利")
        {
            CameraEffect.color = Color.white;
            GameOverTag.sprite = WinImage;
        }
        if (state == "玩家失败")
        {
            CameraEffect.color = Color.red;
            GameOverTag.sprite = FailImage;
        }
        GameOverState = state;
        OnGameOverEvent.Invoke();
    }

    [ContextMenu("GameOver")]
    public virtual void GameOver()
    {
        // Test values: time 99, healthy 50, combo 25, then the failure state, which leads to the
        // revive panel.
        OnGameOver(99,50, 25);
        OnGameOver("玩家失败");
    }

    /// <summary>
    /// Update fades both effect images and the tag to alpha 0, so they are set back to 1 here, the
    /// motors are stopped and the tag is scaled to zero; used after a revive.
    /// </summary>
    public virtual void GameOverEffect_Reset()
    {
        Color c = Effect_Image1.color;
        c.a = 1;
        Effect_Image1.color = c;
        Effect_Motor1.Stop();
        Color c2 = Effect_Image2.color;
        c2.a = 1;
        Effect_Image2.color = c2;
        Effect_Motor2.Stop();

        Color c3 = GameOverTag.color;
        c3.a = 1;
        GameOverTag.color = c3;
        GameOverTag.transform.localScale = Vector3.zero;
    }

    public void Update()
    {
        if (EffectTime > 0)
        {
            EffectTime -= Time.deltaTime;
            // From 5 down to 4 the overlay alpha is EffectTime - 4.1, so it goes from 0.9 to 0 at
            // 4.1 and slightly below zero after.
            if (EffectTime >= 4)
            {
                Color c = CameraEffect.color;
                c.a = EffectTime - 4.1f;
                CameraEffect.color = c;
            }
            if (EffectTime <= 4.8f && EffectTime >= 4)
            {
                // Slow-motion ramp: 4.8 gives (4.9-4.8)/0.8 = 0.125, 4.4 gives 0.625, near 4 about
                // 1.1. Time.deltaTime is scaled too, so this stretch lasts longer in real time.
                Time.timeScale = (4.9f - EffectTime) / 0.8f;
            }
            if (EffectTime <= 1)
            {
                Color c = Effect_Image1.color;
                c.a = EffectTime;
                Effect_Image1.color = c;

                Color c2 = Effect_Image2.color;
                c2.a = EffectTime;
                Effect_Image2.color = c2;

                Color c3 = GameOverTag.color;
                c3.a = EffectTime;
                GameOverTag.color = c3;
            }
            // Runs once, since EffectTime is now zero or less and the outer check stops further
            // passes; timeScale returns to 1 whichever branch runs.
            if (EffectTime <= 0)
            {
                game_UI_Control.UI_UISet("游戏结束");
                if (GameOverState == "玩家胜利")
                    OpenOverData();
                else if (GameOverState == "玩家失败")
                {
                    ReLiveMotor.Play();
                    OnReLiveEvent.Invoke();
                    ReLiveUIGameObject.Open();
                    ReLiveEffectMotor.Play();
                }
                Time.timeScale = 1;
            }
        }
        // Checked every frame, not only during the countdown. Clearing the code first makes each
        // success revive once: 100 health, Idle with logic re-enabled, one more PlayerVsEnemy.x,
        // AI reset, revive panel closed and overlay hidden.
        if (ResultUnity.Resultcode == "Success")
        {
            ResultUnity.Resultcode = string.Empty;
            Time.timeScale = 1;
            charactersDataControl.Player_01CharacterData.Healthy = 100;
            charactersDataControl.Player_01_Target.Self.logic.CharacterState = CharacterStates.Idle;
            charactersDataControl.Player_01_Target.Self.logic.enabled = true;
            charactersDataControl.Player_01_Target.Self.logic.MainSet();
            charactersDataControl.Player_01_Target.Self.logic.Idle.Die = false;
            charactersDataControl.PlayerVsEnemy.x++;
            charactersDataControl.Player_01_Live = 1;
            aIControl.SetAI();
            ReLiveMotor.Rewind();
            ReLiveUIGameObject.Close();
            ReLiveEffectMotor.Stop();
            game_UI_Control.UI_UISet("游戏");
            GameOverEffect_Reset();
            CameraEffect.transform.parent.gameObject.SetActive(false);
            Effect_Motor1.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Freezes the game while asking; the cancel path and Update's success branch set timeScale
    /// back to 1.
    /// </summary>
    public virtual void UI_ReLive()
    {
        Debug.Log("复活");
        Underworld.DebugIfSure("是否花1元来复活？", PalyForReLive, CancelPayForReLive);
        Time.timeScale = 0;
    }

    public virtual void PalyForReLive()
    {
        // Only sends "UnityPay" with "1"; the revive happens later in Update when
        // ResultUnity.Resultcode reads "Success".
        ResultUnity.jaro.Call("UnityPay", "1");//AndroidResult说是否进行付款
    }

    public virtual void CancelPayForReLive()
    {
        Time.timeScale = 1;
        CloseReLive();
    }

    /// <summary>
    /// Shared by the cancel path and the close button; always ends on the defeat panel.
    /// </summary>
    public virtual void CloseReLive()
    {
        ReLiveMotor.Rewind();
        ReLiveUIGameObject.Close();
        ReLiveEffectMotor.Stop();
        GameOver_Control();
    }

    public virtual void GameOver_Fail()
    {
        Time.timeScale = 1;
        CloseReLive();
    }

    public virtual void OpenOverData()
    {
        GameOverDatasUIGameObject.Open();
        GameOverDatasMotor.Play();

        StartCoroutine_Auto(GameOverDataSet(CharacterIcon, playerNum, enemyNum, GameTime, Healthy, MaxCombo));
        Effect_Motor1.gameObject.SetActive(false);
        Effect_Motor2.gameObject.SetActive(false);
        OnOverDataEvent.Invoke();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the reveal only advances while timeScale is above 0.
    /// </summary>
    public virtual IEnumerator GameOverDataSet(Sprite icon, int pNum, int eNum, int time, int healthy, int maxCombo)
    {
        string t = null;
        int m = 0; int s = 0;
        s = time;
        // 125 seconds gives m = 2 and s = 5, shown as "02 : 05"; under 60 seconds m stays 0, and
        // each part gets a leading zero below 10.
        if (time >= 60)
        {
            m = Mathf.CeilToInt(time / 60);
            s = time - Mathf.CeilToInt(time / 60) * 60;
        }
        t = (m >= 10 ? "" : "0");
        t += m.ToString();
        t += " : ";
        t += s >= 10 ? "" : "0";
        t += s.ToString();
        GameOverDatas_Data.UI_Text[0].text = t;
        GameOverDatas_Data.UI_Text[1].text = maxCombo.ToString();
        // 60 times enemies over players (integer division), minus time, plus health and combo. The
        // test values give 60 - 99 + 50 + 25 = 36, a C. Thresholds: 30 C, 60 B, 90 A, 130 S, below
        // 30 D. pNum must not be 0.
        int Sc = 60 * eNum / pNum - time + healthy + maxCombo;
        string S = "D";
        if (Sc >= 30)
            S = "C";
        if (Sc >= 60)
            S = "B";
        if (Sc >= 90)
            S = "A";
        if (Sc >= 130)
            S = "S";
        if (S == "D")
            GameOverDatas_Data.UI_Image[0].sprite = ScoreIcons[0];
        if (S == "C")
            GameOverDatas_Data.UI_Image[0].sprite = ScoreIcons[1];
        if (S == "B")
            GameOverDatas_Data.UI_Image[0].sprite = ScoreIcons[2];
        if (S == "A")
            GameOverDatas_Data.UI_Image[0].sprite = ScoreIcons[3];
        if (S == "S")
            GameOverDatas_Data.UI_Image[0].sprite = ScoreIcons[4];

        yield return new WaitForSeconds(0.3f);
        GameOverDatas_Data.UI_Text[0].gameObject.SetActive(true);
        GameOver_TimeCurve.Play();
        yield return new WaitForSeconds(0.3f);
        GameOverDatas_Data.UI_Text[1].gameObject.SetActive(true);
        GameOver_MaxComboCurve.Play();
        // Each task shows its info, then TaskSet picks the earned or unearned icon and its get
        // effect plays.
        if (gameMainControl && gameMainControl.GameMode == "剧情模式")
        {
            yield return new WaitForSeconds(0.3f);
            GameOver_Task[0].Info_Effect.Play(GameOver_Task[0].Info);
            yield return new WaitForSeconds(0.5f);
            GameOver_Task[0].TaskSet(Icon_Get, Icon_UGet);
            GameOver_Task[0].Get_Effect.gameObject.SetActive(true);
            GameOver_Task[0].Get_Effect.Play();
            yield return new WaitForSeconds(0.3f);
            GameOver_Task[1].Info_Effect.Play(GameOver_Task[1].Info);
            yield return new WaitForSeconds(0.5f);
            GameOver_Task[1].TaskSet(Icon_Get, Icon_UGet);
            GameOver_Task[1].Get_Effect.gameObject.SetActive(true);
            GameOver_Task[1].Get_Effect.Play();
            yield return new WaitForSeconds(0.3f);
            GameOver_Task[2].Info_Effect.Play(GameOver_Task[2].Info);
            yield return new WaitForSeconds(0.5f);
            GameOver_Task[2].TaskSet(Icon_Get, Icon_UGet);
            GameOver_Task[2].Get_Effect.gameObject.SetActive(true);
            GameOver_Task[2].Get_Effect.Play();
        }
        yield return new WaitForSeconds(0.6f);
        GameOverDatas_Data.UI_Image[0].gameObject.SetActive(true);
        ScoreCurve.Play();
        yield return new WaitForSeconds(1f);
        GameOverDatas_Data.GameObjects[0].gameObject.SetActive(true);
        // Reset before counting, so outside story mode Point stays 0 and the reward gives no
        // money.
        Point = 0;
        if (gameMainControl && gameMainControl.GameMode == "剧情模式")
        {
            // Grade always takes the latest value, time keeps the smallest non-zero value, combos
            // and health keep the largest.
            missionScore savedScore = gameMainControl.SaveData_storyMode[gameMainControl.StoryMission_ChapterID].SaveData_StoryModeDatas[gameMainControl.StoryMission_MissionID].MissionScore;
            savedScore.score = S;
            if (savedScore.time == 0 || savedScore.time > time)
                savedScore.time = time;
            if (savedScore.combos < maxCombo)
                savedScore.combos = maxCombo;
            if (savedScore.healthy < healthy)
                savedScore.healthy = healthy;
            // A task adds to Point only when it was not saved as done and is earned now; saved
            // true, false, false with all three earned gives Point 2.
            if (!savedScore.tasks[0])
            {
                savedScore.tasks[0] = GameOver_Task[0].Get;
                if (GameOver_Task[0].Get)
                    Point += 1;
            }
            if (!savedScore.tasks[1])
            {
                savedScore.tasks[1] = GameOver_Task[1].Get;
                if (GameOver_Task[1].Get)
                    Point += 1;
            }
            if (!savedScore.tasks[2])
            {
                savedScore.tasks[2] = GameOver_Task[2].Get;
                if (GameOver_Task[2].Get)
                    Point += 1;
            }
            // The same Point is added to skillPoint and subtracted from the mission's SkillPoint
            // before the score is written back.
            savedScore.skillPoint += Point;
            gameMainControl.SaveData_storyMode[gameMainControl.StoryMission_ChapterID].SaveData_StoryModeDatas[gameMainControl.StoryMission_MissionID].SkillPoint -= Point;
            gameMainControl.SaveData_storyMode[gameMainControl.StoryMission_ChapterID].SaveData_StoryModeDatas[gameMainControl.StoryMission_MissionID].MissionScore = savedScore;
            // Every story-mode result raises the main character's level by one.
            mainCharacterControl.CharactersSet[gameMainControl.MainCharacterID].Level++;
            Debug.Log("第" + gameMainControl.MainCharacterID + "个角色的等级增加了");
        }
    }

    /// <summary>
    /// Must run after GameOverDataSet has finished, since GameOver_Reward reads Point.
    /// </summary>
    public virtual void UI_GameOver_Reward()
    {
        GameOverDatasUIGameObject.Close();
        GameOverDatasMotor.Rewind();
        GameOverRewardUIGameObject.Open();
        GameOverReward_Motor.Play();
        GameOver_Reward();
        OnOverRewardEvent.Invoke();
    }

    public virtual void GameOver_Reward()
    {
        // Fixed 100 experience; Money is 100 per Point, so 2 tasks give 200. Point is then
        // cleared, so a second call shows 0.
        int experience = 100;
        GameOverReward_Data.UI_Text[0].text = experience.ToString();
        if (gameLeadSystem)
        {
            gameLeadSystem.nowExperience += experience;
            gameLeadSystem.ExperienceSet();
        }
        int point = Point;
        GameOverReward_Data.UI_Text[1].text = point.ToString();
        Money = 100 * point;
        GameOverReward_Data.UI_Text[2].text = Money.ToString();
        Point = 0;
    }

    public virtual void UI_GetGameOver_Reward()
    {
        // Uses the Money computed by GameOver_Reward.
        saveAndLoad.gameData.Money += Money;
        saveAndLoad.Save();

    }

    public virtual void GameOver_Control()
    {
        GameOverControl.Open();
        GameOverMotor.Play();
    }


}
