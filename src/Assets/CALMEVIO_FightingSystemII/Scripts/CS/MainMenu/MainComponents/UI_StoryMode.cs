/*
 * Builds and runs the story-mode menu: a vertical chapter scroller, the mission maps of the
 * focused chapter, a character picker and four carried-prop slots. Start clones template UI
 * objects from the chapter sprites in Resources, GameMainControl.StoryMissions,
 * MainCharacterControl.CharactersSet and MainPropControl.PropsSet, then destroys the templates.
 * Each frame, Update reads the ScrollRect position to find the focused chapter, scales and offsets
 * the chapter cells, and rebuilds the mission maps when the chapter changes. Update also polls the
 * Pressed flags of character, prop and start buttons. Choices are written straight into the shared
 * GameMainControl and MainPropControl objects, which StartGame then uses when loading the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_StoryMode")]
public class UI_StoryMode : MonoBehaviour {

    /// <summary>
    /// Scene singletons looked up once in Start; every later method assumes they were found.
    /// </summary>
    GameMainControl gameMainControl;
    MainCharacterControl mainCharacterControl;
    MainPropControl mainPropControl;
    UI_Card ui_Card;

    [Header("▪▪▪大章节选择")]
    public RectTransform ChapterObj_Temp;
    /// <summary>
    /// Focused chapter index as derived from the scroll position each frame; _MissionID keeps last
    /// frame's value so a change can be detected.
    /// </summary>
    public int MissionID;
    int _MissionID;
    /// <summary>
    /// Only y is used: the vertical shift applied to cells above and below the enlarged focused
    /// cell.
    /// </summary>
    Vector2 Offset = new Vector2(15, 0);
    public float Scale = 1.5f;
    public RectTransform Mission;
    public RectTransform MissionParent;
    /// <summary>
    /// Holds the chapter count until Start adds two; afterwards MissionLength - 3 is the index of
    /// the last chapter.
    /// </summary>
    int MissionLength;
    /// <summary>
    /// After Start these point at each chapter's Button transform, not at the cloned wrapper.
    /// </summary>
    RectTransform[] Missions;
    Button[] MissionButtons;
    UI_MissionSet[] MissionSets;
    public ScrollRect MissionScrollRect;
    /// <summary>
    /// Chapter label strings indexed by chapter number; it needs at least as many entries as there
    /// are chapter sprites.
    /// </summary>
    UnityScript.Lang.Array _MissionIDArray = new UnityScript.Lang.Array(new object[] { "第一章", "第二章", "第三章", "第四章", "第五章", "第六章", "第七章", "第八章", "第九章", "第十章" });
    /// <summary>
    /// True once a drag has ended (set through UI_Drop); lets Update nudge a nearly stopped list
    /// onto the focused chapter.
    /// </summary>
    bool EndDrop;
    /// <summary>
    /// pos is the normalized snap target of the focused chapter, p1 and p2 are this and last
    /// frame's scroll position, minus their difference, and smooth a one-second countdown for click
    /// scrolling.
    /// </summary>
    float pos, p1, p2, minus, smooth;

    [Header("▪▪▪小关卡选择")]
    public Camera cam;
    /// <summary>
    /// Replaced in Start by every UI_Mission_Map_Set child; code below indexes the first four
    /// entries, so at least four are expected.
    /// </summary>
    GameObject[] _missionMaps = new GameObject[4];
    UI_Mission_Map_Set[] missionMapSet;
    public Transform missionMapFirstPos;
    public Transform[] missionMapTargets;
    /// <summary>
    /// Runs from 1 down to 0 to slide the mission maps from missionMapFirstPos to their targets;
    /// set to 1 by SetStory_missions.
    /// </summary>
    float missionEffectTime;
    public UI_Data missionData;
    public Image missionMap;
    public Text missionMapName;

    [Header("▪▪▪载入任务")]
    public Text[] tasks_Obj = new Text[3];

    [Header("▪▪▪角色选择")]
    public Image characterPoss;
    public GameObject characterIcon;
    UI_Button[] characterButtons;
    UI_Data[] characterDatas;
    bool OpenChangeCharacters;
    public RectTransform characterButton;
    public RectTransform characterList;
    public GameObject CloseCharactersListButton;
    public int characterID;
    public UI_MotorCurve motorCurve;

    [Header("▪▪▪道具选择")]
    public GameObject propTemp;
    UI_Data[] PropsData;
    UI_Button[] PropButtons;
    /// <summary>
    /// Index of the last pressed prop button, or -1 when none is pending.
    /// </summary>
    int PropsDataID = -1;
    Text[] propNums;
    bool OpenProp;
    public RectTransform PropList;
    public GameObject ClosePropListButton;
    /// <summary>
    /// Three item slots (indices 0 to 2, "Use" props) and one weapon slot (index 3, "Weapon"
    /// props); the alpha of each Icon encodes its state: 0 empty, 0.9 selected and waiting for a
    /// prop, 1 filled.
    /// </summary>
    public carryPropDatas[] carryProps = new carryPropDatas[4];
    /// <summary>
    /// Slot currently selected; GetCarryProp fills this slot.
    /// </summary>
    int carryPropID;
    public Sprite carryPropSelect;

    [Header("▪▪▪其他")]
    public GameObject BackGroundMask;

    [Header("▪▪▪存储")]
    public LoadScene loadScene;
    public UI_Button UI_StartGame;

    /// <summary>
    /// Runs as a coroutine so the initial scroll position can be applied one frame after the UI is
    /// built.
    /// </summary>
    public virtual IEnumerator Start()
    {
        gameMainControl = (GameMainControl)FindObjectOfType(typeof(GameMainControl));
        if (!gameMainControl) Debug.Log("场景里缺少<GameMainControl>组件");

        mainCharacterControl = (MainCharacterControl)FindObjectOfType(typeof(MainCharacterControl));
        mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
        loadScene = (LoadScene)FindObjectOfType(typeof(LoadScene));
        ui_Card = (UI_Card)FindObjectOfType(typeof(UI_Card));

        // One chapter cell is created per sprite, so the sprite count decides the chapter count;
        // StoryMissions must have at least that many entries.
        var chapterImages = Resources.LoadAll("UI_Missions_StoryMode", typeof(Sprite));

        MissionLength = chapterImages.Length;

        Missions = new RectTransform[MissionLength];
        MissionButtons = new Button[MissionLength];
        MissionSets = new UI_MissionSet[MissionLength];

        for (int i = 0; i < MissionLength; i++)
        {
            Missions[i] = (RectTransform)Instantiate(ChapterObj_Temp);
            Missions[i].name = Missions[i].name + (i + 1);
            Missions[i].SetParent(Mission);
            Missions[i].anchoredPosition3D = Vector3.zero;
            Missions[i].localRotation = Quaternion.identity;
            Missions[i].localScale = Vector3.one;

            // Every chapter button calls UI_missionID, which scrolls to whatever chapter is
            // focused at click time.
            MissionButtons[i] = (Button)Missions[i].gameObject.GetComponentInChildren(typeof(Button));
            MissionButtons[i].onClick.AddListener(UI_missionID);
            MissionButtons[i].gameObject.name = "Chapter_" + (i + 1);

            MissionSets[i] = (UI_MissionSet)Missions[i].GetComponent(typeof(UI_MissionSet));
            MissionSets[i].BackGround.sprite = (Sprite)chapterImages[i];
            MissionSets[i].MissionID = i;
            MissionSets[i].StoryMode = this;
            MissionSets[i]._MissionID = (string)_MissionIDArray[i];
            MissionSets[i].MissionName = gameMainControl.StoryMissions[i].chapterName;
            MissionSets[i].MissionInfo = gameMainControl.StoryMissions[i].missionInfo;

            // Update scales and moves the button itself, so the entry is swapped from the clone to
            // the button's transform.
            Missions[i] = (RectTransform)MissionButtons[i].transform;
        }

        // The template is destroyed after cloning so it does not appear as an extra grid cell.
        Destroy(ChapterObj_Temp.gameObject);

        var AreaSet = (GridLayoutGroup)Mission.GetComponent(typeof(GridLayoutGroup));
        // Two extra slots are counted in the content height below; later formulas use
        // MissionLength - 3 for the last chapter index and MissionLength - 2 for the chapter
        // count.
        MissionLength += 2;
        if (MissionParent.rect.height >= AreaSet.cellSize.y * 3)
        {
            // Spacing fits three cells and four gaps into the viewport, e.g. height 900 and cell
            // 200 give (900 - 600) / 4 = 75.
            float spacingNum = (MissionParent.rect.height - AreaSet.cellSize.y * 3) / 4;
            AreaSet.spacing = new Vector2(AreaSet.spacing.x, spacingNum);
        }
        else
        {
            Debug.LogError("总长度过低, 请手动设置");
        }
        // Half the extra height of the enlarged cell, e.g. cell 200 and Scale 1.5 give 200 * 0.5 *
        // 0.5 = 50 as the shift for neighbouring cells.
        if (Scale != 1) Offset.y = AreaSet.cellSize.y * (Scale -1) * 0.5f;

        // Content height for n slots is n cells plus n + 1 gaps, e.g. 10 chapters: 12 * 200 + 13 *
        // 75 = 3375.
        float length1 = AreaSet.cellSize.y * MissionLength + AreaSet.spacing.y * (MissionLength + 1);
        Vector2 sizeDelta = Mission.sizeDelta;
        sizeDelta.y = length1;
        Mission.sizeDelta = sizeDelta;

        // Overrides any inspector value with the ScrollRect enclosing the chapter grid.
        MissionScrollRect = (ScrollRect)Mission.GetComponentInParent(typeof(ScrollRect));

        // Every map starts parked at missionMapFirstPos until a chapter is focused and
        // SetStory_missions lays them out.
        var map_setObj = GetComponentsInChildren(typeof(UI_Mission_Map_Set));
        _missionMaps = new GameObject[map_setObj.Length];
        missionMapSet = new UI_Mission_Map_Set[_missionMaps.Length];
        for (int i = 0; i < _missionMaps.Length; i++)
        {
            _missionMaps[i] = map_setObj[i].gameObject;
            _missionMaps[i].transform.position = missionMapFirstPos.position;
            missionMapSet[i] = (UI_Mission_Map_Set)map_setObj[i];
        }

        // Prop lists must be built before CarryPropIconStart, which reads icons from PropsData.
        characterID_Start();
        PropSet_Start();
        CarryPropIconStart();

        // Resumes a frame later, then scrolls to the chapter after the last passed one, e.g.
        // passed chapter 2 focuses chapter 3.
        yield return null;
        SetMissionID(gameMainControl.StoryMission_ChapterID_Passed + 1);
    }

    /// <summary>
    /// Scrolls so that chapter id is focused; verticalNormalizedPosition is 1 at the top, so with
    /// 10 chapters id 0 gives 1 and id 9 gives 1 - 9 / 9 = 0.
    /// </summary>
    public virtual void SetMissionID(int id)
    {
        MissionID = id;
        MissionScrollRect.verticalNormalizedPosition = 1 - MissionID * 1f / (MissionLength - 3);
        Debug.Log("MissionID : " + MissionID);
    }

    /// <summary>
    /// Called with true while dragging starts and false when it ends, so EndDrop is true only after
    /// release.
    /// </summary>
    public virtual void UI_Drop(bool ifdrop)
    {
        EndDrop = !ifdrop;
    }

    public virtual void Update()
    {
        // Positions are flipped so 0 is the top chapter; minus is how far the list moved since the
        // last frame.
        p1 = 1 - MissionScrollRect.verticalNormalizedPosition;
        minus = Mathf.Abs(p1 - p2);
        p2 = 1 - MissionScrollRect.verticalNormalizedPosition;

        // After a chapter click smooth counts from 1 to 0 over one second; Lerp(pos, current,
        // smooth) keeps the current position at 1 and reaches the snap target pos at 0.
        if (smooth > 0)
        {
            smooth -= Time.deltaTime;
            MissionScrollRect.verticalNormalizedPosition = 1 - Mathf.Lerp(pos, 1 - MissionScrollRect.verticalNormalizedPosition, smooth);
        }
        else
        {
            smooth = 0;
        }
        // After release, once the list is moving only slightly (at most 0.005 per frame but not
        // still), each frame pulls it toward pos by that small fraction until it stops.
        if (EndDrop && smooth == 0 && minus <= 0.005f && minus > 0)
        {
            MissionScrollRect.verticalNormalizedPosition = 1 - Mathf.Lerp(pos, 1 - MissionScrollRect.verticalNormalizedPosition, minus);
        }
        // Maps scroll position to a chapter index, e.g. 10 chapters and position 0.5 give 9 * 0.5
        // = 4.5, which Mathf.Round turns into 4 (halves go to the even number), clamped to 0..9.
        float missionPos = (MissionLength - 3) * (1 - MissionScrollRect.verticalNormalizedPosition);
        MissionID = (int)Mathf.Round(missionPos);
        MissionID = Mathf.Clamp(MissionID, 0, MissionLength - 3);

        // Loops over the chapters only; the two extra slots have no cell.
        for (int i = 0; i < MissionLength - 2; i++)
        {
            if (i != MissionID)
            {
                Missions[i].localScale = Vector3.Lerp(
                    Missions[i].localScale,
                    Vector3.one,
                    Time.deltaTime * 5);
            }
            // Cells above the focused one shift up by Offset.y and cells below shift down, making
            // room for the enlarged focused cell.
            if (i < MissionID)
            {
                Missions[i].anchoredPosition = new Vector2(
                    Missions[i].anchoredPosition.x, Offset.y);
            }
            if (i == MissionID)
            {
                Missions[i].anchoredPosition = new Vector2(
                    Missions[i].anchoredPosition.x, 0);
                Missions[i].localScale = Vector3.Lerp(
                    Missions[i].localScale,
                    Vector3.one * Scale,
                    Time.deltaTime * 5);
            }
            if (i > MissionID)
            {
                Missions[i].anchoredPosition = new Vector2(
                    Missions[i].anchoredPosition.x, -Offset.y);
            }
        }

        // Runs once per change of focused chapter, including after missionMapReset sets _MissionID
        // to -1.
        if (_MissionID != MissionID)
        {
            // Snap target used by the drag settle and by chapter clicks.
            pos = MissionID * 1f / (MissionLength - 3);

            for (int i = 0; i < MissionSets.Length; i++) MissionSets[i].MissionDataSet();

            SetStory_missions(MissionID);
            _MissionID = MissionID;
            // Each chapter index sets a fixed map name on GameMainControl.Map; some chapters share
            // a map (3 and 7, 4 and 5, 6 and 9), and an index past 9 leaves the previous map
            // unchanged.
            gameMainControl.StoryMission_ChapterID = MissionID;

            //各章节地图
            if (MissionID == 0) gameMainControl.Map = "酒吧";
            if (MissionID == 1) gameMainControl.Map = "看守所";
            if (MissionID == 2) gameMainControl.Map = "废弃车场(昼)";
            if (MissionID == 3) gameMainControl.Map = "地铁站";
            if (MissionID == 4 || MissionID == 5) gameMainControl.Map = "道场";
            if (MissionID == 6) gameMainControl.Map = "楼顶";
            if (MissionID == 7) gameMainControl.Map = "地铁站";
            if (MissionID == 8) gameMainControl.Map = "废弃车场(夜)";
            if (MissionID == 9) gameMainControl.Map = "楼顶";

            MissionSet();
        }

        // The map slide only advances while the chapter list is not moving.
        if (minus == 0)
        {
            if (missionEffectTime > 0)
            {
                // Decrements at three units per second, so the slide takes about a third of a
                // second.
                missionEffectTime -= Time.deltaTime * 3;
                for (int i = 0; i < 4; i++)
                {
                    _missionMaps[i].transform.position = Vector3.Lerp(missionMapTargets[i].position, missionMapFirstPos.position, missionEffectTime);
                    // Fires once when the timer crosses 0, starting each map's coroutine with
                    // staggered delays 0.3, 0.5, 0.7 and 0.9.
                    if (missionEffectTime <= 0) StartCoroutine(missionMapSet[i].MissionDataSet(true, 0.3f + i * 0.2f));
                }
            }
            else
            {
                missionEffectTime = 0;
            }
        }

        //切换角色按钮与列表定位
        characterButton.anchoredPosition = new Vector2(
            Mathf.Lerp(characterButton.anchoredPosition.x, OpenChangeCharacters ? -80 : 80, Time.deltaTime * 10),
            characterButton.anchoredPosition.y);
        characterList.anchoredPosition = new Vector2(
            characterList.anchoredPosition.x,
            Mathf.Lerp(characterList.anchoredPosition.y, OpenChangeCharacters ? 280 : -270, Time.deltaTime * 10));
        //道具列表定位
        PropList.anchoredPosition = new Vector2(
            PropList.anchoredPosition.x,
            Mathf.Lerp(PropList.anchoredPosition.y, OpenProp ? 185 : -50, Time.deltaTime * 10));

        // Button presses arrive as Pressed flags; clearing the flag makes each press handled once.
        for (int i = 0; i < characterButtons.Length; i++)
        {
            if (characterButtons[i].Pressed)
            {
                characterButtons[i].Pressed = false;
                characterID = i;
                CharacterChoice();
            }
        }

        for (int i = 0; i < PropButtons.Length; i++)
        {
            if (PropButtons[i].Pressed)
            {
                PropButtons[i].Pressed = false;
                PropsDataID = i;
                GetCarryProp();
            }
        }

        if (UI_StartGame.Pressed)
        {
            UI_StartGame.Pressed = false;
            StartCoroutine(StartGame());
        }
    }

    /// <summary>
    /// Chapter button handler: starts the one-second glide toward the currently focused chapter.
    /// </summary>
    public virtual void UI_missionID()
    {
        pos = MissionID * 1f / (MissionLength - 3);
        smooth = 1;
    }

    /// <summary>
    /// Hides and parks all four maps, then shows one per mission in chapter id, so a chapter must
    /// not have more missions than map slots.
    /// </summary>
    public virtual void SetStory_missions(int id)
    {
        for (int i = 0; i < 4; i++)
        {
            _missionMaps[i].SetActive(false);
            missionMapTargets[i].gameObject.SetActive(false);
            _missionMaps[i].transform.position = missionMapFirstPos.position;
            StartCoroutine(missionMapSet[i].MissionDataSet(false, 0));
        }
        missionEffectTime = 1;

        int mapCount = 0;

        for (int i = 0; i < gameMainControl.StoryMissions[id]._missions.Length; i++)
        {
            _missionMaps[i].SetActive(true);
            missionMapTargets[i].gameObject.SetActive(true);
            missionMapSet[i].Map.sprite = gameMainControl.StoryMissions[id]._missions[i].missionMap;
            missionMapSet[i].CharacterID = gameMainControl.StoryMissions[id]._missions[i].Enemy_01.characterID;
            // Character icons are looked up with CharacterID - 1, so enemy character IDs here
            // start at 1.
            if (missionMapSet[i].CharactersIcon.Length > 0) missionMapSet[i].CharacterIDIcon.sprite = missionMapSet[i].CharactersIcon[missionMapSet[i].CharacterID - 1];
            mapCount++;
        }

        float[] targetPos = new float[mapCount];
        // Screen.height / (mapCount + 1) is integer division, e.g. 1080 / 4 = 270 pixels,
        // converted to a world y through cam.
        float spacing = cam.ScreenToWorldPoint(Vector3.up * (Screen.height / (mapCount + 1))).y;

        for (int i = 0; i < mapCount; i++)
        {
            // Targets are stacked top-down: with three maps they sit at 3, 2 and 1 times the
            // spacing.
            targetPos[i] = spacing * (mapCount - i);
            missionMapTargets[i].position = new Vector3(missionMapTargets[i].position.x, targetPos[i], missionMapTargets[i].position.z);
        }
    }

    /// <summary>
    /// Shows the saved result of mission id in the focused chapter; empty score, zero time and zero
    /// combos show dashes instead.
    /// </summary>
    public virtual void UI_missionIDSet(int id)
    {
        gameMainControl.StoryMission_MissionID = id;

        string score = gameMainControl.SaveData_storyMode[MissionID].SaveData_StoryModeDatas[id].MissionScore.score;
        int time = gameMainControl.SaveData_storyMode[MissionID].SaveData_StoryModeDatas[id].MissionScore.time;
        int combos = gameMainControl.SaveData_storyMode[MissionID].SaveData_StoryModeDatas[id].MissionScore.combos;
        int skillPoint = gameMainControl.SaveData_storyMode[MissionID].SaveData_StoryModeDatas[id].MissionScore.skillPoint;

        missionData.UI_Text[0].text = "<color=yellow>" + "评级：" + "</color>" + (!string.IsNullOrEmpty(score) ? score : "-");
        missionData.UI_Text[1].text = "<color=yellow>" + "时间：" + "</color>" + (time != 0 ? Underworld.SecToTime(time) : "--：--");
        // The int is boxed to object so both branches of the conditional share one type.
        missionData.UI_Text[2].text = "<color=yellow>" + "连击：" + "</color>" + (combos != 0 ? (object)combos : "-");
        missionData.UI_Text[3].text = "<color=yellow>" + "技能点：" + "</color>" + skillPoint;

        missionMap.sprite = gameMainControl.StoryMissions[MissionID]._missions[id].missionMap;
        missionMapName.text = gameMainControl.StoryMissions[MissionID]._missions[id].missionName;

        taskSet(id);
    }

    /// <summary>
    /// Setting _MissionID to -1 forces the next Update to treat the focused chapter as new and
    /// rebuild its maps.
    /// </summary>
    public virtual void missionMapReset()
    {
        _MissionID = -1;
        for (int i = 0; i < _missionMaps.Length; i++) _missionMaps[i].transform.position = missionMapFirstPos.position;
    }

    public virtual void taskSet(int id)
    {
        // One text per task object, so each mission needs at least tasks_Obj.Length achievements.
        for (int i = 0; i < tasks_Obj.Length; i++) tasks_Obj[i].text = gameMainControl.StoryMissions[MissionID]._missions[id].AchievementData[i].achievementName;
    }

    /// <summary>
    /// Clones characterIcon once per character under the same parent; each clone's UI_Data.ID is
    /// its index in CharactersSet.
    /// </summary>
    public virtual void characterID_Start()
    {
        characterButtons = new UI_Button[mainCharacterControl.CharactersSet.Length];
        characterDatas = new UI_Data[mainCharacterControl.CharactersSet.Length];

        for (int i = 0; i < mainCharacterControl.CharactersSet.Length; i++)
        {
            GameObject obj = (GameObject)Instantiate(characterIcon);
            obj.transform.SetParent(characterIcon.transform.parent);
            Underworld.TransformReset(obj.transform);
            obj.name = mainCharacterControl.CharactersSet[i].Name;
            characterButtons[i] = (UI_Button)obj.GetComponent(typeof(UI_Button));
            characterDatas[i] = (UI_Data)characterButtons[i].gameObject.GetComponent(typeof(UI_Data));
            characterDatas[i].ID = i;
            characterDatas[i].UI_Image[0].sprite = mainCharacterControl.CharactersSet[i].Icon;
        }
        Destroy(characterIcon);
        // The inspector value of characterID becomes the starting main character.
        gameMainControl.MainCharacterID = characterID;
        characterPoss.sprite = mainCharacterControl.CharactersSet[characterID].Poss;
        // The portrait is swapped only when motorCurve fires its PlayEvent, not at the moment of
        // selection.
        motorCurve.PlayEvent.AddListener(_characterChoice);
    }

    public virtual void UI_OpenCharactersList()
    {
        OpenChangeCharacters = true;
        CloseCharactersListButton.SetActive(OpenChangeCharacters);
        // Starts at 1, so the first character is never hidden; the others show only when unlocked.
        for (int i = 1; i < characterDatas.Length; i++) characterDatas[i].gameObject.SetActive(mainCharacterControl.CharactersSet[i].Unlock);
        // The mask stays up while either list is open, and the start button stays hidden until
        // both are closed.
        BackGroundMask.SetActive(OpenChangeCharacters || OpenProp);
        UI_StartGame.gameObject.SetActive(!OpenChangeCharacters && !OpenProp);
    }

    public virtual void UI_CloseCharactersList()
    {
        OpenChangeCharacters = false;
        CloseCharactersListButton.SetActive(OpenChangeCharacters);
        BackGroundMask.SetActive(OpenChangeCharacters || OpenProp);
        UI_StartGame.gameObject.SetActive(!OpenChangeCharacters && !OpenProp);
    }

    /// <summary>
    /// Replays the portrait animation only when the choice differs from the current main character;
    /// its PlayEvent then calls _characterChoice.
    /// </summary>
    public virtual void CharacterChoice()
    {
        if (gameMainControl.MainCharacterID != characterID)
        {
            motorCurve.Stop();
            motorCurve.Play();
        }
        gameMainControl.MainCharacterID = characterID;
    }

    public virtual void _characterChoice()
    {
        characterPoss.sprite = mainCharacterControl.CharactersSet[characterID].Poss;
    }

    /// <summary>
    /// Per prop clone, Value_int[0] holds the stock count, Value_String[0] the class ("Use" or
    /// "Weapon") and Value_String[1] the prop name; the clone's name is overwritten by class.
    /// </summary>
    public virtual void PropSet_Start()
    {
        GameObject obj = null;
        int propCount = mainPropControl.PropsSet.Length;
        PropsData = new UI_Data[propCount];
        PropButtons = new UI_Button[propCount];
        propNums = new Text[propCount];

        for (int i = 0; i < propCount; i++)
        {
            obj = (GameObject)Instantiate(propTemp);
            obj.transform.SetParent(propTemp.transform.parent);
            Underworld.TransformReset(obj.transform);
            obj.name = "可携带道具_" + mainPropControl.PropsSet[i].Name;
            PropsData[i] = (UI_Data)obj.GetComponent(typeof(UI_Data));
            PropsData[i].Name = obj.name;
            PropsData[i].UI_Image[0].sprite = mainPropControl.PropsSet[i].Icon;
            PropsData[i].Value_int[0] = mainPropControl.PropsSet[i].Num;
            PropsData[i].UI_Text[0].text = PropsData[i].Value_int[0].ToString();
            PropsData[i].Value_String[0] = mainPropControl.PropsSet[i].Class;
            if (PropsData[i].Value_String[0] == "Use") PropsData[i].gameObject.name = "可携带道具_按钮_" + mainPropControl.PropsSet[i].Name;
            if (PropsData[i].Value_String[0] == "Weapon") PropsData[i].gameObject.name = "可携带武器_按钮_" + mainPropControl.PropsSet[i].Name;
            PropsData[i].Value_String[1] = mainPropControl.PropsSet[i].Name;
            PropButtons[i] = (UI_Button)obj.GetComponent(typeof(UI_Button));
        }
        Destroy(propTemp);
    }

    public virtual void UI_OpenPropList()
    {
        OpenProp = true;
        ClosePropListButton.SetActive(OpenProp);
        BackGroundMask.SetActive(OpenChangeCharacters || OpenProp);
        UI_StartGame.gameObject.SetActive(!OpenChangeCharacters && !OpenProp);
    }

    public virtual void UI_ClosePropList()
    {
        OpenProp = false;
        ClosePropListButton.SetActive(OpenProp);
        BackGroundMask.SetActive(OpenChangeCharacters || OpenProp);
        UI_StartGame.gameObject.SetActive(!OpenChangeCharacters && !OpenProp);
    }

    /// <summary>
    /// Handles a click on carry slot id: refreshes counts, shows only props matching the slot type
    /// with stock above zero, then toggles the slot's state.
    /// </summary>
    public virtual void UI_GetCarryProp(int id)
    {
        for (int i = 0; i < PropsData.Length; i++)
        {
            PropsData[i].Value_int[0] = mainPropControl.PropsSet[i].Num;
            PropsData[i].UI_Text[0].text = PropsData[i].Value_int[0].ToString();
            PropsData[i].gameObject.SetActive(false);
        }
        if (id < 3)
        {
            for (int i = 0; i < PropsData.Length; i++)
            {
                if (PropsData[i].Value_String[0] == "Use") PropsData[i].gameObject.SetActive(true);
                if (PropsData[i].Value_int[0] <= 0) PropsData[i].gameObject.SetActive(false);
            }
        }
        if (id == 3)
        {
            for (int i = 0; i < PropsData.Length; i++)
            {
                if (PropsData[i].Value_String[0] == "Weapon") PropsData[i].gameObject.SetActive(true);
                if (PropsData[i].Value_int[0] <= 0) PropsData[i].gameObject.SetActive(false);
            }
        }

        // A slot waiting for a prop is cleared first; clicking that same slot again just deselects
        // it and returns.
        if (carryProps[carryPropID].Icon.color.a == 0.9f)
        {
            Color color = carryProps[carryPropID].Icon.color;
            color.a = 0;
            carryProps[carryPropID].Icon.color = color;
            carryProps[carryPropID].Icon.sprite = carryPropSelect;
            if (carryPropID == id) return;
        }

        // An empty slot becomes the selected slot waiting for a prop from the list.
        if (carryProps[id].Icon.color.a == 0)
        {
            carryPropID = id;
            Color color = carryProps[id].Icon.color;
            color.a = 0.9f;
            carryProps[id].Icon.color = color;
            carryProps[id].Icon.sprite = carryPropSelect;
        }
        else if (carryProps[id].Icon.color.a == 1)
        {
            int propID = mainPropControl.CarryProps[id].id;
            mainPropControl.PropsSet[propID].Num += 1;
            carryPropID = id;
            Color color = carryProps[id].Icon.color;
            color.a = 0;
            carryProps[id].Icon.color = color;
            carryProps[id].Icon.sprite = carryPropSelect;
            mainPropControl.CarryProps[id].id = -1;
            mainPropControl.CarryProps[id].Icon = null;
            mainPropControl.CarryProps[carryPropID].Name = string.Empty;
            PropsDataID = -1;
            for (int i = 0; i < PropsData.Length; i++)
            {
                PropsData[i].Value_int[0] = mainPropControl.PropsSet[i].Num;
                PropsData[i].UI_Text[0].text = PropsData[i].Value_int[0].ToString();
                PropsData[i].gameObject.SetActive(false);
            }
            if (id < 3)
            {
                for (int i = 0; i < PropsData.Length; i++)
                {
                    if (PropsData[i].Value_String[0] == "Use") PropsData[i].gameObject.SetActive(true);
                    if (PropsData[i].Value_int[0] <= 0) PropsData[i].gameObject.SetActive(false);
                }
            }
            if (id == 3)
            {
                for (int i = 0; i < PropsData.Length; i++)
                {
                    if (PropsData[i].Value_String[0] == "Weapon") PropsData[i].gameObject.SetActive(true);
                    if (PropsData[i].Value_int[0] <= 0) PropsData[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Restores slot icons from MainPropControl.CarryProps; an id below 0 leaves the slot empty,
    /// and the icon is taken from PropsData by that id.
    /// </summary>
    public virtual void CarryPropIconStart()
    {
        for (int i = 0; i < carryProps.Length; i++ )
        if (mainPropControl.CarryProps[i] != null)
        {
            carryProps[i].ID = mainPropControl.CarryProps[i].id;
            if (mainPropControl.CarryProps[i].id >= 0)
            {
                carryProps[i].Icon.sprite = PropsData[carryProps[i].ID].UI_Image[0].sprite;
                Color color = carryProps[i].Icon.color;
                color.a = 1;
                carryProps[i].Icon.color = color;
            }
        }
    }

    /// <summary>
    /// Only acts when a prop button was pressed and the selected slot is waiting; it fills the
    /// slot, takes one from stock and hides props whose stock reaches 0.
    /// </summary>
    public virtual void GetCarryProp()
    {
        if (PropsDataID == -1) return;
        if (carryProps[carryPropID].Icon.color.a == 0.9f)
        {
            carryProps[carryPropID].Icon.sprite = PropsData[PropsDataID].UI_Image[0].sprite;
            Color color = carryProps[carryPropID].Icon.color;
            color.a = 1;
            carryProps[carryPropID].Icon.color = color;
            mainPropControl.CarryProps[carryPropID].id = PropsDataID;
            mainPropControl.CarryProps[carryPropID].Icon = PropsData[PropsDataID].UI_Image[0].sprite;
            mainPropControl.CarryProps[carryPropID].Name = PropsData[PropsDataID].Value_String[1];
            mainPropControl.PropsSet[PropsDataID].Num -= 1;
            for (int i = 0; i < PropsData.Length; i++)
            {
                PropsData[i].Value_int[0] = mainPropControl.PropsSet[i].Num;
                PropsData[i].UI_Text[0].text = PropsData[i].Value_int[0].ToString();
                if (PropsData[i].Value_int[0] <= 0)
                 PropsData[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stamina must be at least 46 to start, e.g. 45 - 40 = 5 &lt; 6 refuses and brings the start
    /// button back.
    /// </summary>
    public virtual IEnumerator StartGame()
    {
        UI_StartGame.gameObject.SetActive(false);
        if(ui_Card.PhysicalValue - 40 < 6) {
            Underworld.DebugText("体力值不够！", 4);
            UI_StartGame.gameObject.SetActive(true);
            yield break;
        }
        ui_Card.MinusPhysicalValue();
        // The weapon slot (index 3) is used only while its damage value is above 0; each start
        // lowers it by 10, clamped to 0..100, e.g. 15 becomes 5, then -5 clamps to 0 and later
        // starts skip this block.
        if(mainPropControl.CarryProps[3].id >= 0 && mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Datas.damage > 0) {
            gameMainControl.MainWeaponID = mainPropControl.CarryProps[3].Name;
            mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Datas.damage -= 10;
            if(mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Datas.damage <= 0)
                Debug.Log(string.Concat(mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Name, "这个道具已经达到使用上限，如果再不修理会破损"));
            mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Datas.damage = Mathf.Clamp(mainPropControl.PropsSet[mainPropControl.CarryProps[3].id].Datas.damage, 0, 100);
        }
        // Scene loading waits one second; on success the start button stays hidden.
        yield return new WaitForSeconds(1);
        if (loadScene)
        {
            loadScene.LevelName = gameMainControl.StoryMissions[MissionID].SceneName;
            loadScene.SceneDataSave();
        }
        else Debug.Log("缺少“loadScene”");
    }

    /// <summary>
    /// Called when the story menu is opened: relocks chapters and maps, forces a map rebuild,
    /// closes both lists and restores the portrait of the current main character.
    /// </summary>
    public virtual void OpenRefresh()
    {
        MissionSet();
        missionMapReset();
        UI_CloseCharactersList();
        UI_ClosePropList();
        gameMainControl.GameMode = "剧情模式";

        characterID = gameMainControl.MainCharacterID;
        characterPoss.sprite = mainCharacterControl.CharactersSet[characterID].Poss;
    }

    public virtual void BackRefresh()
    {
        missionMapReset();
        UI_CloseCharactersList();
        UI_ClosePropList();
    }

    /// <summary>
    /// Locks every chapter and then unlocks chapters 0 through the last passed one; mission maps
    /// follow the same scheme within the focused chapter.
    /// </summary>
    public virtual void MissionSet()
    {
        for (int i = 0; i < gameMainControl.StoryMissions.Length; i++)
        {
            MissionSets[i].Locked = true;
            MissionSets[i].MissionSet();
        }
        for (int i = 0; i < gameMainControl.StoryMission_ChapterID_Passed + 1; i++)
        {
            MissionSets[i].Locked = false;
            MissionSets[i].MissionSet();
        }

        for (int i = 0; i < 4; i++)
        {
            missionMapSet[i].Locked = true;
            missionMapSet[i].MissionSet();
        }
        // Chapters past the last passed one keep all four maps locked.
        if (MissionID > gameMainControl.StoryMission_ChapterID_Passed) return;

        if (MissionID < gameMainControl.StoryMission_ChapterID_Passed)
        {
            for (int i = 0; i < 4; i++)
            {
                missionMapSet[i].Locked = false;
                missionMapSet[i].MissionSet();
            }
        }
        else
        {
            // When every map of the current chapter has been passed, progress rolls over to the
            // next chapter, e.g. with four maps a passed index of 4 becomes 0 and the chapter
            // counter goes up by one.
            if (gameMainControl.StoryMission_MissionID_Passed >= missionMapSet.Length)
            {
                gameMainControl.StoryMission_MissionID_Passed = 0;
                gameMainControl.StoryMission_ChapterID_Passed += 1;
            }
            // Unlocks maps 0 through the last passed one plus the next one.
            for (int i = 0; i < gameMainControl.StoryMission_MissionID_Passed + 1; i++)
            {
                missionMapSet[i].Locked = false;
                missionMapSet[i].MissionSet();
            }
        }
    }
}
