/*
 * Drives the character screen of the main menu. Start finds the shared MainCharacterControl,
 * MainPropControl, UnderworldData and SaveAndLoad instances, then builds one icon toggle per
 * CharactersSet entry and one hidden 3D model per prefab under Resources/UI_Characters, pairing
 * icons, models and character records by array index. Update polls the Pressed flags of the
 * formation buttons and icon toggles, and picking a new icon runs OnSelectCharacter, which swaps
 * the shown model, fills the summary panel and performs unlocking. Changes are mirrored into
 * saveAndLoad.gameData and written out by Save in AddCharacterLevel and UI_Back.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityScript.Lang;
using UnityEngine.Events;


[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_CharacterSet")]
public class UI_CharacterSet : MonoBehaviour
{
    /// <summary>
    /// Scene singletons looked up once in Start; every other method assumes they are set.
    /// </summary>
    MainCharacterControl mainCharacterControl;
    MainPropControl mainPropControl;
    UnderworldData underworldData;
    SaveAndLoad saveAndLoad;

    //--------------------------------------------------------------------------------------载入人物图标
    [Header("▪▪▪载入人物图标")]
    public int CharacterID;
    public GameObject characterIcon_Temp;
    /// <summary>
    /// Parallel arrays built by GetCharacterIcon and indexed like CharactersSet; characterDatas[i]
    /// is the UI_Data on the same object as characterToggles[i], and its Value_int[0] and [1] hold
    /// the owned and required counts of the prop named after the character.
    /// </summary>
    UI_Toggle[] characterToggles;
    UI_Data[] characterDatas;
    public GameObject NewCharacterUnlock;

    //--------------------------------------------------------------------------------------载入角色模型
    [Header("▪▪▪载入角色模型")]
    public AnimationClip Idle;
    /// <summary>
    /// Replaced in GetCharacters by clones of the Resources prefabs; Characters, CharacterSummarys
    /// and characterLook share the same index.
    /// </summary>
    public Transform[] Characters;                              //模型库
    CharacterSummary[] CharacterSummarys;                       //角色简介
    CharacterLook[] characterLook;                              //模型朝向
    Transform Character;                                        //当前角色模型
    public Transform CharacterPos;                              //模型位置
    public Transform mainCamera;

    //--------------------------------------------------------------------------------------简介
    [Header("▪▪▪简介")]
    public int CharacterNatureID;
    public UIGameObject[] CharacterNaturesObj;                  //简介页面
    public UI_Data characterSummary;
    public UIGameObject RechargeUIGameObject;                   //充值页面
    /// <summary>
    /// Pointer x positions for the drag handlers: oldPosX receives the current position, and
    /// newPosX keeps the previous one between calls.
    /// </summary>
    float oldPosX;
    float newPosX;
    float MoveSpeed;                                            //角色摆动速度

    //--------------------------------------------------------------------------------------属性
    [Header("▪▪▪属性")]
    public UI_Data PlayerDatas;
    
    //--------------------------------------------------------------------------------------扫荡
    [Header("▪▪▪扫荡")]
    public UI_Button Button_Equip_On;
    public UI_Button Button_Equip_Off;

    //--------------------------------------------------------------------------------------模式选择
    [Header("▪▪▪模式选择")]
    public RectTransform ModeButton;
    public Transform[] ModeWindows;
    public UIGameObject[] ModeUIs;


    /// <summary>
    /// Order matters: PlayerDatas_Start and the refreshes need the lookups above, GetCharacterIcon
    /// loads CharacterID from the save before GetCharacters uses it to pick the current model, and
    /// EquipSet and SweepSet read the characterDatas it builds.
    /// </summary>
    public void Start()
    {
        mainCharacterControl=(MainCharacterControl)FindObjectOfType(typeof(MainCharacterControl));
        mainPropControl=(MainPropControl)FindObjectOfType(typeof(MainPropControl));
        underworldData=(UnderworldData)FindObjectOfType(typeof(UnderworldData));
        saveAndLoad=(SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));

        PlayerDatas_Start();
        PlayerDatasRefresh();

        GetCharacterIcon();
        GetCharacters();
        UI_CharacterNatureSet(0);

        EquipSet();
        ModeSet(0);
        SweepSet();

    }

    public void Update()
    {
        // Pressed is a latched flag, so it is cleared here to handle each press once; the new
        // status is copied into gameData but reaches disk only at a later Save call.
        if(Button_Equip_On.Pressed)
        {
            Button_Equip_On.Pressed=false;
            mainCharacterControl.CharactersSet[CharacterID].Sweep="已编队";
            EquipSet();
            SweepSet();
            saveAndLoad.gameData.CharactersSweep[CharacterID]=mainCharacterControl.CharactersSet[CharacterID].Sweep;
        }
        if(Button_Equip_Off.Pressed)
        {
            Button_Equip_Off.Pressed=false;
            mainCharacterControl.CharactersSet[CharacterID].Sweep="未编队";
            EquipSet();
            SweepSet();
            saveAndLoad.gameData.CharactersSweep[CharacterID]=mainCharacterControl.CharactersSet[CharacterID].Sweep;
        }
        
        //-------------------------------------------
        for(int i=0;i<characterToggles.Length;i++) {
            if(characterToggles[i].Pressed) {
                characterToggles[i].Pressed=false;
                if(CharacterID!=i) {
                    CharacterID=i;
                    OnSelectCharacter();
                }
            }
        }
    }


    //从CharactersSet添加人物图标
    public void GetCharacterIcon()
    {
        // Clones the template icon once per character under the template's parent and destroys the
        // template at the end, so this runs once per screen.
        var characterCount=mainCharacterControl.CharactersSet.Length;
        characterToggles=new UI_Toggle[characterCount];
        characterDatas=new UI_Data[characterCount];
        for(int i=0;i<characterCount;i++)
        {
            GameObject clone=Instantiate(characterIcon_Temp) as GameObject;
            clone.transform.SetParent(characterIcon_Temp.transform.parent);
            Underworld.TransformReset(clone.transform);
            clone.name="Character_"+i;
            characterToggles[i]=(UI_Toggle)clone.GetComponentInChildren(typeof(UI_Toggle));
            characterDatas[i]=(UI_Data)characterToggles[i].GetComponent(typeof(UI_Data));
            characterDatas[i].Name=mainCharacterControl.CharactersSet[i].Name;
            characterDatas[i].ID=i;
            characterDatas[i].UI_Image[0].sprite=mainCharacterControl.CharactersSet[i].Icon;
        }
        Destroy(characterIcon_Temp);
        // CharacterRefresh comes after the loop because it reads the names set up here.
        CharacterRefresh();
        CharacterID=saveAndLoad.gameData.CharacterID;
    }

    public void CharacterRefresh()
    {
        var characterCount=mainCharacterControl.CharactersSet.Length;
        NewCharacterUnlock.SetActive(false);
        for(int i=0;i<characterCount;i++)
        {
            // Copies Num and MaxNum of the prop whose Name equals the character's name; with
            // several matches the last one wins, and with none the previous Value_int values stay.
            for(int j=0;j<mainPropControl.PropsSet.Length;j++)
            {
                if(mainPropControl.PropsSet[j].Name==characterDatas[i].Name)
                {            
                    characterDatas[i].Value_int[0]=mainPropControl.PropsSet[j].Num;
                    characterDatas[i].Value_int[1]=mainPropControl.PropsSet[j].MaxNum;
                }
            }

            characterDatas[i].UI_Text[0].text=characterDatas[i].Value_int[0]+"/<color=green>"+characterDatas[i].Value_int[1]+"</color>";
            characterDatas[i].UI_Text[1].text=mainCharacterControl.CharactersSet[i].Sweep;
            
            characterDatas[i].GameObjects[0].SetActive(true);
            characterDatas[i].GameObjects[1].SetActive(false);
            characterDatas[i].UI_Text[0].gameObject.SetActive(true);

            // Once enough are collected, e.g. 30/30, the counter and progress object are hidden,
            // and a character not yet unlocked shows its badge and the shared NewCharacterUnlock
            // marker.
            if(characterDatas[i].Value_int[0]>=characterDatas[i].Value_int[1])
            {
                characterDatas[i].GameObjects[0].SetActive(false);
                characterDatas[i].UI_Text[0].gameObject.SetActive(false);
                if(mainCharacterControl.CharactersSet[i].Unlock==false)
                {
                    characterDatas[i].GameObjects[1].SetActive(true);
                    NewCharacterUnlock.SetActive(true);
                }
            }
        }
    }
    //更新角色解锁时的提醒
    public void UI_NewCharacterUnlock()
    {
        NewCharacterUnlock.SetActive(false);
        // Returns early when called before GetCharacterIcon has built the toggles.
        if(characterToggles==null)
            return;

        for(int i=0;i<characterToggles.Length;i++)
        {
            for(int j=0;j<mainPropControl.PropsSet.Length;j++)
            {
                if(mainPropControl.PropsSet[j].Name==characterDatas[i].Name)
                {            
                    characterDatas[i].Value_int[0]=mainPropControl.PropsSet[j].Num;
                    characterDatas[i].Value_int[1]=mainPropControl.PropsSet[j].MaxNum;
                }
            }
            // Same count check as CharacterRefresh, but it touches only the shared marker and
            // leaves each icon's badge as it was.
            if(characterDatas[i].Value_int[0]>=characterDatas[i].Value_int[1] && mainCharacterControl.CharactersSet[i].Unlock==false)
                NewCharacterUnlock.SetActive(true);
        }
    }

    public void GetCharacters()
    {
        //※※※--------------------------------------------从Resources中读取UI_Character.Prefab，并获取其下属对象
        UnityEngine.Object[] characters=Resources.LoadAll("UI_Characters",typeof(Transform));
        Characters=new Transform[characters.Length];
        CharacterSummarys=new CharacterSummary[characters.Length];
        characterLook=new CharacterLook[characters.Length];

        //※※※--------------------------------------------添加新的角色
        GameObject UICharacters=new GameObject("UI_Characters");
        UICharacters.transform.position=CharacterPos.position;
        for(int i=0;i<characters.Length;i++)
        {
            Characters[i]=characters[i] as Transform;
            Characters[i]=(Transform)Instantiate(Characters[i]);
            Characters[i].SetParent(UICharacters.transform);
            Characters[i].localPosition=Vector3.zero;

            Vector3 euler=Characters[i].localEulerAngles;
            euler.y=135;
            Characters[i].localEulerAngles=euler;

            // Clones start hidden and OnSelectCharacter shows only the current one; each gets the
            // looping Idle clip and a CharacterLook aimed at mainCamera.
            Characters[i].gameObject.SetActive(false);
            Characters[i].animation.AddClip(Idle,Idle.name);
            Characters[i].animation[Idle.name].wrapMode=WrapMode.Loop;
            Characters[i].animation.cullingType=AnimationCullingType.BasedOnRenderers;
            CharacterSummarys[i]=(CharacterSummary)Characters[i].GetComponent(typeof(CharacterSummary));
            characterLook[i]=(CharacterLook)Characters[i].GetComponent(typeof(CharacterLook));
            characterLook[i].target=mainCamera;
            characterLook[i].Open=true;
        }
        // Relies on CharacterID already holding the saved value from GetCharacterIcon.
        Character=Characters[CharacterID];
    }



    public void UI_CharacterNatureSet(int id)
    {
        CharacterNatureID=id;
        for(int i=0;i<CharacterNaturesObj.Length;i++)
            CharacterNaturesObj[i].Close();
        CharacterNaturesObj[CharacterNatureID].Open();
    }
    
    public void OnSelectCharacter()
    {
        //-------------------------------------------角色模型显示
        Character=Characters[CharacterID];
        //※※※-简介设定
        characterSummary.UI_Image[0].sprite=mainCharacterControl.CharactersSet[CharacterID].Icon;
        characterSummary.UI_Text[0].text=CharacterSummarys[CharacterID].Name;
        characterSummary.UI_Text[1].text="性别 :   <size=15>"+CharacterSummarys[CharacterID].Sex+
                                        "</size>\n身高 :   <size=15>"+CharacterSummarys[CharacterID].Height+
                                        "</size>\n流派 :   <size=15>"+CharacterSummarys[CharacterID].School+"</size>";
        // Fill is the progress inside the current level band: for Level 5 the band runs from 4 to
        // 7, giving (5-4)/(7-4) = 1/3.
        characterSummary.UI_Image[1].fillAmount=(1.0f * (mainCharacterControl.CharactersSet[CharacterID].Level-CharacterLevelSet(1,mainCharacterControl.CharactersSet[CharacterID].Level)))/
                                                (1.0f * (CharacterLevelSet(2,mainCharacterControl.CharactersSet[CharacterID].Level)-CharacterLevelSet(1,mainCharacterControl.CharactersSet[CharacterID].Level)));
        characterSummary.UI_Text[2].text="等级 :<color=yellow><b>"+CharacterLevelSet(0,mainCharacterControl.CharactersSet[CharacterID].Level)+"</b></color>";
        characterSummary.UI_Text[3].text=CharacterSummarys[CharacterID].Summary;
        PlayerDatasRefresh();
        EquipSet();

        CharacterRefresh();

        // Hides every model and shows only the selected one, turned to y = -10 and playing the
        // looping Idle clip.
        for(int i=0;i<Characters.Length;i++)
        {
            Characters[i].gameObject.SetActive(false);
        }
        Character.gameObject.SetActive(true);
        Vector3 euler=Character.localEulerAngles;
        euler.y=-10;
        Character.localEulerAngles=euler;
        Character.animation.Play(Idle.name);

        //※※※--------------------------------------------当选择的人物被解锁时
        if(mainCharacterControl.CharactersSet[CharacterID].Unlock==false && characterDatas[CharacterID].Value_int[0]>=characterDatas[CharacterID].Value_int[1])
        {
            mainCharacterControl.CharactersSet[CharacterID].Unlock=true;
            saveAndLoad.gameData.CharactersUnlock[CharacterID]=true;
            characterDatas[CharacterID].GameObjects[1].SetActive(false);
            Underworld.DebugText("角色<color=green>"+characterDatas[CharacterID].Name+"</color>解锁",3);
        }
    }







    //人物等级设置
    public int CharacterLevelSet(int state,int lv)
    {
        // Walks level thresholds whose gaps grow by one (2, 4, 7, 11, ...); each threshold lv
        // reaches adds one displayed level and moves LvLast and LvJump up. state 0 returns the
        // displayed level, 1 the threshold reached and 2 the next threshold, and any other state
        // returns 0. Example lv=5: thresholds 2 and 4 pass and 7 does not, so the results are 2, 4
        // and 7. For lv 0 or 1 they are 0, 0 and 2.
        int LvLast=0;
        int LvJump=2;
        int Loop=0;
        int current=0;
        for(int i=0;i<lv;i++)
        {
            if(lv>=LvJump)
            {
                LvLast=LvJump;
                LvJump=LvJump+i+2;
                Loop++;
            }       
        }
        if(state==0)
            current=Loop;
        if(state==1)
            current=LvLast;
        if(state==2)
            current=LvJump;
        return current;
    }

    /// <summary>
    /// Asks for confirmation, showing the price AddCharacterLevel will charge: ten diamonds per
    /// level point missing to the next threshold.
    /// </summary>
    public void UI_AddCharacterLevel()=>

            Underworld.DebugIfSure("是否用 <color=yellow>"+((CharacterLevelSet(2,mainCharacterControl.CharactersSet[CharacterID].Level)-mainCharacterControl.CharactersSet[CharacterID].Level) * 10)+"</color> 个钻石来升到下一级别?",
            AddCharacterLevel);

    public void AddCharacterLevel()
    {

        // Raises Level straight to the next threshold; e.g. Level 5 needs 7-5 = 2 points for 20
        // diamonds, after which the displayed level goes from 2 to 3.
        var needPoint=CharacterLevelSet(2,mainCharacterControl.CharactersSet[CharacterID].Level)-mainCharacterControl.CharactersSet[CharacterID].Level;
        var Cost=needPoint*10;
        // Spends and saves only when RMB covers the cost; otherwise nothing changes and the
        // recharge page opens.
        if(saveAndLoad.gameData.RMB>=Cost)
        {
            saveAndLoad.gameData.RMB-=Cost;
            mainCharacterControl.CharactersSet[CharacterID].Level+=needPoint;
            saveAndLoad.gameData.CharactersLevel[CharacterID]=mainCharacterControl.CharactersSet[CharacterID].Level;
            Underworld.DebugText("升级成功!",2);
            // OnSelectCharacter redraws the level text and bar from the new Level before the game
            // is saved.
            OnSelectCharacter();
            saveAndLoad.Save();
        }
        else
        {
            Underworld.DebugText("钻石数不够",2);
            RechargeUIGameObject.Open();
        }
    }

    /// <summary>
    /// Drag start: setting both positions to the current pointer means the first UI_OnDropCharacter
    /// call sees no movement.
    /// </summary>
    public void UI_OnDropEnterCharacter()
    {
        oldPosX=Input.mousePosition.x;
        newPosX=Input.mousePosition.x;
    }

    public void UI_OnDropCharacter()
    {
        oldPosX=Input.mousePosition.x;
        // Speed is proportional to pointer movement since the last call: moving 4 pixels left
        // gives 200 degrees per second added to y, and moving right subtracts from y.
        MoveSpeed=Mathf.Abs(oldPosX-newPosX)*50;   //计算触屏移动速度
        if((oldPosX-newPosX)<0)
            Character.eulerAngles=new Vector3(Character.eulerAngles.x,Character.eulerAngles.y+Time.deltaTime*MoveSpeed,Character.eulerAngles.z);
        if((oldPosX-newPosX)>0)
            Character.eulerAngles=new Vector3(Character.eulerAngles.x,Character.eulerAngles.y-Time.deltaTime*MoveSpeed,Character.eulerAngles.z);
        newPosX=Input.mousePosition.x;
    }



    /// <summary>
    /// Shows the player's own icon by PlayerID, which is separate from the browsed CharacterID.
    /// </summary>
    public void PlayerDatas_Start()
    {
        var PlayerID=saveAndLoad.gameData.PlayerID;
        PlayerDatas.UI_Image[0].sprite=mainCharacterControl.CharactersSet[PlayerID].Icon;
        PlayerDatas.UI_Text[0].text=saveAndLoad.gameData.PlayerName;
    }

    //※※※五维属性刷新函数
    public void PlayerDatasRefresh()
    {
        // Values come from underworldData.PlayerValue and are redrawn on every character
        // selection.
        PlayerDatas.UI_Text[1].text=underworldData.PlayerValue.Attack.ToString();                        //攻击
        PlayerDatas.UI_Text[2].text=underworldData.PlayerValue.Defense.ToString();                      //防御
        PlayerDatas.UI_Text[3].text=underworldData.PlayerValue.DefenseAttack.ToString();                 //防御穿透
        PlayerDatas.UI_Text[4].text=underworldData.PlayerValue.Interact.ToString();                      //交互
        PlayerDatas.UI_Text[5].text=underworldData.PlayerValue.Special.ToString();                       //技能加成
        PlayerDatas.UI_Text[6].text=underworldData.PlayerValue.SpecialAdd.ToString();

    }

    public void EquipSet()
    {
        // When Sweep holds 已出征 neither button shows, since each button matches only one of the
        // other two values.
        Button_Equip_On.gameObject.SetActive(mainCharacterControl.CharactersSet[CharacterID].Sweep=="未编队");
        Button_Equip_Off.gameObject.SetActive(mainCharacterControl.CharactersSet[CharacterID].Sweep=="已编队");
    }

    //人物列表 "未编队"上色
    public void SweepSet()
    {
        // Updates only the current character's list label: hidden until unlocked, then coloured
        // white, green or red by its status string; any other value leaves the colour unchanged.
        characterDatas[CharacterID].UI_Text[1].gameObject.SetActive(mainCharacterControl.CharactersSet[CharacterID].Unlock);
        characterDatas[CharacterID].UI_Text[1].text=mainCharacterControl.CharactersSet[CharacterID].Sweep;
        if(mainCharacterControl.CharactersSet[CharacterID].Sweep=="未编队") 
            characterDatas[CharacterID].UI_Text[1].color=Color.white;
        if(mainCharacterControl.CharactersSet[CharacterID].Sweep=="已编队") 
            characterDatas[CharacterID].UI_Text[1].color=Color.green;
        if(mainCharacterControl.CharactersSet[CharacterID].Sweep=="已出征") 
            characterDatas[CharacterID].UI_Text[1].color=Color.red;
    }

    public void ModeSet(int id)
    {
        // Moves the shared ModeButton under window id and resets its layout, then opens only the
        // matching mode UI.
        ModeButton.SetParent(ModeWindows[id]);
        Underworld.RectTransformReset(ModeButton);
        for(int i=0;i<ModeUIs.Length;i++)
            ModeUIs[i].Close();
        ModeUIs[id].Open();
    }


    public void UI_Open()
    {
        // Setting isOn on the remembered toggle restores the highlighted icon, and
        // OnSelectCharacter is called directly to rebuild the view.
        characterToggles[CharacterID].toggle.isOn=true;//　点击打开自动重置到上一个记忆人物
        OnSelectCharacter();
        SweepSet();
        
    }
    public void UI_Back()
    {
        // Writes pending gameData changes, such as formation status and unlocks, then hides all
        // models.
        saveAndLoad.Save();

        for(int i=0;i<Characters.Length;i++)
        {
            Characters[i].gameObject.SetActive(false);
        }
    }
    
    public void Main()
    {
        
    }
}
