/*
 * Drives a settings screen. On Start it gathers every AudioSource and CALMEVIO_Audio in the scene
 * and applies the saved Music and Audio flags from SaveAndLoad to them. It then fills the help,
 * forum, developer and game-info texts from Resources text assets and builds the statistics rows
 * in a coroutine. The toggle handlers reapply the flags and save at once, so saveAndLoad and the
 * audio arrays must be set in Start before any toggle fires. The coroutine clones two template
 * objects per entry, destroys the templates afterwards, and produces the buttonStatisticsDatas
 * array that dataStatistics_Refresh updates by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_Setting : MonoBehaviour
{
    /// <summary>
    /// Found in Start; both toggle handlers write the flags through it and call Save.
    /// </summary>
    SaveAndLoad saveAndLoad;
    /// <summary>
    /// Filled in Start with the AudioSources found at that moment; sources created later are not
    /// reached by the music toggle.
    /// </summary>
    public AudioSource[] audioSources;
    public CALMEVIO_Audio[] calmevio_Audios;
    public Toggle musicButton;
    public Toggle audioButton;


    [Header("操作说明")]
    public Text HelpInfo_Text;
    /// <summary>
    /// Replaced in ControlInfo_Start by five entries, so only ids 0 to 4 are valid for
    /// ControlInfo_Set.
    /// </summary>
    public string[] HelpInfos;


    [Header("玩家论坛")]
    public Text PlayerForum_Text;


    [Header("开发人员")]
    public Text Developers_Text;


    [Header("数据统计")]
    DataStatistics dataStatistics;
    GameMainControl gameMainControl;
    public GameObject dataStatistics_Obj;
    public GameObject buttonStatistics_Obj;
    /// <summary>
    /// One entry per DataStatisticDatas item, in the same order, so dataStatistics_Refresh can
    /// match them by index.
    /// </summary>
    UI_Data[] buttonStatisticsDatas;
    /// <summary>
    /// Panels switched by dataStatistics_Set, with one shown at a time.
    /// </summary>
    public GameObject[] dataStatisticsLists;


    [Header("游戏说明")]
    public Text GameInfo;
    public string VersionNumber = "1.0.0";

    public virtual void Start()
    {
        saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
        UnityEngine.Object[] foundAudioSources = FindObjectsOfType(typeof(AudioSource));

        audioSources = new AudioSource[foundAudioSources.Length];
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i] = foundAudioSources[i] as AudioSource;
        }



        // Toggle state comes from saved data first, so the mute loop below follows the stored
        // flag.
        musicButton.isOn = saveAndLoad.gameData.Music;
        for (int i = 0; i < audioSources.Length; i++)
        {
            // Music on means unmuted, so mute is the inverse of the toggle.
            audioSources[i].mute = !musicButton.isOn;
        }

        UnityEngine.Object[] foundAudios = FindObjectsOfType(typeof(CALMEVIO_Audio));

        calmevio_Audios = new CALMEVIO_Audio[foundAudios.Length];
        for (int i = 0; i < calmevio_Audios.Length; i++)
        {
            calmevio_Audios[i] = foundAudios[i] as CALMEVIO_Audio;
        }



        audioButton.isOn = saveAndLoad.gameData.Audio;
        for (int i = 0; i < calmevio_Audios.Length; i++)
        {
            // Volume is either 1 when the toggle is on or 0 when it is off.
            calmevio_Audios[i].audioVolume = audioButton.isOn ? 1 : 0;
        }


        ControlInfo_Start();
        // Shows help page 0, the main-menu text, by default.
        ControlInfo_Set(0);


        PlayerForum_Start();


        Developers_Start();


        // Runs as a coroutine, so the statistics rows are built one frame after Start.
        StartCoroutine_Auto(dataStatistics_Start());


        GameInfo_Start();
    }

    public virtual void UI_MusicSet()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = !musicButton.isOn;
        }

        // Persisted right after applying, so the choice is kept in the save data.
        saveAndLoad.gameData.Music = musicButton.isOn;
        saveAndLoad.Save();
    }

    public virtual void UI_AudioSet()
    {
        for (int i = 0; i < calmevio_Audios.Length; i++)
        {
            calmevio_Audios[i].audioVolume = audioButton.isOn ? 1 : 0;
        }

        saveAndLoad.gameData.Audio = audioButton.isOn;
        saveAndLoad.Save();
    }


    public virtual void ControlInfo_Start()
    {
        // Slot order is the id order for ControlInfo_Set: 0 main menu, 1 fight, 2 character, 3
        // prop, 4 sweep.
        HelpInfos = new string[5];
        TextAsset text_HelpInfos = (TextAsset)Resources.Load("Help_MainMenu", typeof(TextAsset));
        HelpInfos[0] = text_HelpInfos.text;
        text_HelpInfos = (TextAsset)Resources.Load("Help_Fight", typeof(TextAsset));
        HelpInfos[1] = text_HelpInfos.text;
        text_HelpInfos = (TextAsset)Resources.Load("Help_Character", typeof(TextAsset));
        HelpInfos[2] = text_HelpInfos.text;
        text_HelpInfos = (TextAsset)Resources.Load("Help_Prop", typeof(TextAsset));
        HelpInfos[3] = text_HelpInfos.text;
        text_HelpInfos = (TextAsset)Resources.Load("Help_Sweep", typeof(TextAsset));
        HelpInfos[4] = text_HelpInfos.text;
    }

    public virtual void ControlInfo_Set(int id)
    {
        // No bounds check, so id must be 0 to 4 and ControlInfo_Start must have run.
        HelpInfo_Text.text = HelpInfos[id];
    }

    public virtual void PlayerForum_Start()
    {
        TextAsset text_PlayerForum = (TextAsset)Resources.Load("PlayerForum", typeof(TextAsset));
        PlayerForum_Text.text = text_PlayerForum.text;
    }

    public virtual void PlayerForum_Input()
    {
        // Opens the forum page in the system browser.
        Application.OpenURL("http://203.0.113.27/discuz/forum.php/");
    }

    public virtual void Developers_Start()
    {
        TextAsset text_Developers = (TextAsset)Resources.Load("Developers", typeof(TextAsset));
        Developers_Text.text = text_Developers.text;
    }

    public virtual IEnumerator dataStatistics_Start()
    {
        dataStatistics = (DataStatistics)FindObjectOfType(typeof(DataStatistics));
        gameMainControl = (GameMainControl)FindObjectOfType(typeof(GameMainControl));
        // Defers the rest of the work by one frame.
        yield return null;
        // One row per mission of every chapter; save data and challenge counts use the same i and
        // j, so their shapes must match StoryMissions.
        for (int i = 0; i < gameMainControl.StoryMissions.Length; i++)
        {
            for (int j = 0; j < gameMainControl.StoryMissions[i]._missions.Length; j++)
            {
                GameObject statisticsData = (GameObject)Instantiate(dataStatistics_Obj);
                // Each clone is parented beside the template, so it lands in the same list.
                statisticsData.transform.SetParent(dataStatistics_Obj.transform.parent);
                Underworld.TransformReset(statisticsData.transform);
                statisticsData.name = gameMainControl.StoryMissions[i]._missions[j].missionName;
                UI_Data data = (UI_Data)statisticsData.GetComponent(typeof(UI_Data));
                // Chapter and mission are shown 1-based; for example i=0, j=2 is labelled chapter
                // 1, mission 3.
                data.UI_Text[0].text = "<b>" + (i + 1) + "章 " + (j + 1) + "关</b> " + gameMainControl.StoryMissions[i]._missions[j].missionName;
                string score = gameMainControl.SaveData_storyMode[i].SaveData_StoryModeDatas[j].MissionScore.score;
                int skillPoint = gameMainControl.SaveData_storyMode[i].SaveData_StoryModeDatas[j].MissionScore.skillPoint;
                // A null or empty score is shown as "--".
                data.UI_Text[1].text = "评分: <color=yellow>" + (string.IsNullOrEmpty(score) ? "--" : score) + "</color> 已获得技能点: <color=green>" + skillPoint + "</color> 挑战次数: <color=blue>" + dataStatistics.ChapterNums[i].missionNum[j] + "</color>";
            }
        }

        // The template is removed once all rows are cloned, so it cannot be cloned again later.
        Destroy(dataStatistics_Obj);

        buttonStatisticsDatas = new UI_Data[dataStatistics.DataStatisticDatas.Count];
        for (int i = 0; i < dataStatistics.DataStatisticDatas.Count; i++)
        {
            GameObject statistics_UI = (GameObject)Instantiate(buttonStatistics_Obj);
            statistics_UI.transform.SetParent(buttonStatistics_Obj.transform.parent);
            Underworld.TransformReset(statistics_UI.transform);
            statistics_UI.name = dataStatistics.DataStatisticDatas[i].name;
            buttonStatisticsDatas[i] = (UI_Data)statistics_UI.GetComponent(typeof(UI_Data));
            // The label is Underworld.GetTextInfos applied to the entry name with "_", an empty
            // string and 0.
            buttonStatisticsDatas[i].UI_Text[0].text = Underworld.GetTextInfos(dataStatistics.DataStatisticDatas[i].name, "_", string.Empty, 0);
            buttonStatisticsDatas[i].UI_Text[1].text = dataStatistics.DataStatisticDatas[i].times + "次";
            // Bar fill is the count over 100, capped at full; for example 37 gives 0.37, and 100
            // or more gives 1.
            if (dataStatistics.DataStatisticDatas[i].times < 100)
            {
                buttonStatisticsDatas[i].UI_Image[0].fillAmount = dataStatistics.DataStatisticDatas[i].times * 1f / 100f;
            }

            else
            {
                buttonStatisticsDatas[i].UI_Image[0].fillAmount = 1;
            }
        }

        Destroy(buttonStatistics_Obj);
        // Shows the first statistics panel once all rows exist.
        dataStatistics_Set(0);
    }

    public virtual void dataStatistics_Set(int id)
    {
        // Hides every panel, then shows only the one at id, which must be inside
        // dataStatisticsLists.
        for (int i = 0; i < dataStatisticsLists.Length; i++)
        {
            dataStatisticsLists[i].SetActive(false);
        }

        dataStatisticsLists[id].SetActive(true);
    }

    public virtual void dataStatistics_Refresh()
    {
        // Updates the counts and bars in place with the same cap of 100; the coroutine must have
        // finished, and DataStatisticDatas must not have more entries than buttonStatisticsDatas.
        for (int i = 0; i < dataStatistics.DataStatisticDatas.Count; i++)
        {
            buttonStatisticsDatas[i].UI_Text[1].text = dataStatistics.DataStatisticDatas[i].times + "次";
            if (dataStatistics.DataStatisticDatas[i].times < 100)
            {
                buttonStatisticsDatas[i].UI_Image[0].fillAmount = dataStatistics.DataStatisticDatas[i].times * 1f / 100f;
            }

            else
            {
                buttonStatisticsDatas[i].UI_Image[0].fillAmount = 1;
            }
        }
    }

    public virtual void GameInfo_Start()
    {
        // Tier by graphics memory in MB: under 128 is low, 128 to 511 is middle, 512 and over is
        // high; for example 256 MB gives the middle tier.
        int videoMemoryMB = SystemInfo.graphicsMemorySize;
        string videoCardLevel = null;
        if (videoMemoryMB < 128)
        {
            videoCardLevel = "低配置";
        }

        else if (videoMemoryMB >= 128 && videoMemoryMB < 512)
        {
            videoCardLevel = "中档配置";
        }

        else if (videoMemoryMB >= 512)
        {
            videoCardLevel = "高配置";
        }

        // Builds a multi-line summary of version, resolution, platform and tier; this method only
        // shows the tier and changes no setting.
        GameInfo.text = "游戏的版本: " + VersionNumber + "\n游戏的分辨率: " + Screen.width + " x " + Screen.height + "\n游戏所在的平台: " + Application.platform + "\n平台的综合评分: " + videoCardLevel + "\n<color=yellow>※</color> 根据评分已经对游戏进行了优化";
    }


    /// <summary>
    /// Has no body; subclasses can override it.
    /// </summary>
    public virtual void Main()
    {
    }
}
