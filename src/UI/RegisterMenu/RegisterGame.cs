/*
 * Drives the account menu: it loads any saved account and character from SaveAndLoad, checks login
 * and registration input, and runs a two-second simulated network check before it accepts a login
 * or registration. It then lets the player pick a character icon and name, and finally saves
 * everything and passes the next scene name to LoadScene. Input fields copy their text into the
 * shared Account, Password and Password2 fields on every change, and run validation when editing
 * ends. Start wires the listeners and builds the character icons once. Update polls each UI
 * button's Pressed flag every frame and clears the flag after handling it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using Object = UnityEngine.Object;

[Serializable]
public class RegisterGame : MonoBehaviour
{
    private SaveAndLoad saveAndLoad;
    /// <summary>
    /// Account and Password are shared by the login and register inputs, so whichever form was
    /// edited last decides what the loading check and the save use.
    /// </summary>
    public string Account,Password,Password2;
    [Header("存档")]
    public string SavedAccount;
    public string SavedPassword;
    [Header("登陆游戏")]//登陆
    public InputField Land_Account;
    public InputField Land_Password;
    public UI_Button Button_Register;   //注册
    public UI_Button Button_Land;   //登陆
    public UIGameObject ReadyLand; //检测是否准备的登陆
    public UI_ButtonActive Button_LandActive; //能否登陆
    [Header("注册游戏")]//注册
    public InputField Register_Account;
    public Text Register_Account_Debug;
    public InputField Register_Password;
    public Text Register_Password_Debug;
    public InputField Register_Password2;
    public Text Register_Password2_Debug;
    public UI_ButtonActive Register_Button;
    [Header("联网监测")]
    public GameObject LoadingObj;
    /// <summary>
    /// Seconds elapsed during the simulated network wait; it is reset whenever a mode is chosen and
    /// again after the wait completes.
    /// </summary>
    float loadTime = 0;
    public RectTransform loading;
    public Text loadinfo;
    public UIGameObject RegisterUI;  //注册UI对象
    public UIGameObject LandUI;//登陆UI对象
    /// <summary>
    /// Holds the register or login mode string set in Update; loadingSet compares against these
    /// exact strings.
    /// </summary>
    public string selectMode;
    [Header("设置玩家信息")]
    public int PlayerID;
    public Image playerIcon;
    public InputField playerName;
    private MainCharacterControl mainCharacterControl;
    public GameObject playerIcon_Temp;
    public GameObject[] playerObjs;
    public UI_Data[] playerIcons;
    public UI_Button[] playerButtons;
    public TextAsset Filtword;
    [Header("确认玩家信息")]
    public int SavedPlayerId;
    public Image SavedPlayerIcon;
    public Text SavedPlayerName;
    public Text SavedPlayerLv;
    [Header("快速游戏")]
    public UIGameObject QuickGameData;
    public UIGameObject SetPlayerData;
    public UIGameObject SurePlayerData;
    public UI_Button quickGame;
    [Header("开始游戏")]
    public UI_Button[] StartGameButtons;
    public UI_ButtonActive StartGameActive;
    private LoadScene loadScene;

    public virtual void LoadData()
    {
        // With no saved data, the default menu state is left untouched. With data, the login
        // prompt is closed and the player goes straight to character creation if no name was
        // saved, or to the confirmation panel otherwise.
        if (saveAndLoad.HasData)
        {
            SavedAccount = saveAndLoad.gameData.Account;
            SavedPassword = saveAndLoad.gameData.Password;
            SavedPlayerId = saveAndLoad.gameData.PlayerID;
            SavedPlayerName.text = saveAndLoad.gameData.PlayerName;
            SavedPlayerLv.text = saveAndLoad.gameData.Lv+"级";
            ReadyLand.Close();
            if (saveAndLoad.gameData.PlayerName == string.Empty)
            {
                SetPlayerData.Open();
            }
            else
            {
                SurePlayerData.Open();
            }
        }
    }

    public virtual void SaveAccount()
    {
        // Writes only when no save exists, so an existing saved account is never replaced.
        if (!saveAndLoad.HasData)
        {
            saveAndLoad.gameData.Account = Account;
            saveAndLoad.gameData.Password = Password;
        }
    }

    public virtual void SavePlayerData()
    {
        // The character is written for a new save or for one whose name is still empty; a
        // character that already has a name is kept.
        if (!saveAndLoad.HasData || saveAndLoad.gameData.PlayerName == string.Empty)
        {
            saveAndLoad.gameData.PlayerID = PlayerID;
            saveAndLoad.gameData.PlayerName = playerName.text;
        }
    }

    public virtual void Input_Land_AccountToAccount()
    {
        Account = Land_Account.text; 
    }

    public virtual void Input_Land_PasswordToPassword()
    {
        Password = Land_Password.text; 
    }
    public virtual void Debug_Land_Account()
    {
        // Disables the button first, then enables it only when both account and password are 6 to
        // 16 characters inclusive; for example, a 5-character account keeps the button off
        // whatever the password is.
        Button_LandActive.SetActive(false);
        if (Account.Length >= 6 && Account.Length <= 16 && Password.Length >= 6 && Password.Length <= 16)
        {
            Button_LandActive.SetActive(true);
        }
    }

    public virtual void Land_Start() 
    {
        Land_Account.onValueChange.AddListener(_ => Input_Land_AccountToAccount());
        Land_Account.onEndEdit.AddListener(_ => Debug_Land_Account());

        Land_Password.onValueChange.AddListener(_ => Input_Land_PasswordToPassword());
        Land_Password.onEndEdit.AddListener(_ => Debug_Land_Account());
        // Runs once so the button matches the current values before any edit.
        Debug_Land_Account();
    }

    public virtual void  ReLand()
    {
        ReadyLand.Next(1);
    }
    public virtual void  Input_Register_AccountToAccount()
    {
        Account = Register_Account.text;
    }

    public virtual void  Input_Register_PasswordToPassword()
    {
        Password = Register_Password.text;
    }

    public virtual void   Input_Register_Password2ToPassword2()
    {
        Password2 = Register_Password2.text;
    }
    public virtual void   Debug_Register_Account()
    {
        Register_Account_Debug.text = "账号可用";
        Register_Account_Debug.color = Color.yellow;
        // The checks run in sequence and the last one that matches wins. An empty account first
        // gets the too-short message, which the empty message then replaces. An account equal to
        // SavedAccount shows the exists message even if its length is also wrong.
        if (Account.Length<6)
        {
            Register_Account_Debug.text = "账号长度不够,账号长度要大于6位";
            Register_Account_Debug.color = Color.red;
        }
        if (Account.Length > 16)
        {
            Register_Account_Debug.text = "账号太长,请不要超过16个字";
            Register_Account_Debug.color = Color.red;
        }
        if (Account.Length==0)
        {
            Register_Account_Debug.text = "账号不能为空";
            Register_Account_Debug.color = Color.red;
        }
        if (Account==SavedAccount)
        {
            Register_Account_Debug.text = "账号已经存在";
            Register_Account_Debug.color = Color.red;
        }
        Register_ButtonSet();
    }
    public virtual void Debug_Register_Password()
    {
        Register_Password_Debug.text = "密码设定完毕";
        Register_Password_Debug.color = Color.yellow;
        if (Password.Length < 6)
        {
            Register_Password_Debug.text = "密码长度不够,密码长度要大于6位";
            Register_Password_Debug.color = Color.red;
        }
        if (Password.Length > 16)
        {
            Register_Password_Debug.text = "密码太长,请不要超过16个字";
            Register_Password_Debug.color = Color.red;
        }
        if (Password.Length == 0)
        {
            Register_Password_Debug.text = "密码不能为空";
            Register_Password_Debug.color = Color.red;
        }
        Register_ButtonSet();
    }
    public virtual void  Debug_Register_Password2()
    {
        Register_Password2_Debug.text = "密码设定完毕";
        Register_Password2_Debug.color = Color.yellow;
        if (Password2.Length < 6)
        {
            Register_Password2_Debug.text = "密码长度不够,密码长度要大于6位";
            Register_Password2_Debug.color = Color.red;
        }
        if (Password2.Length > 16)
        {
            Register_Password2_Debug.text = "密码太长,请不要超过16个字";
            Register_Password2_Debug.color = Color.red;
        }
        if (Password2.Length == 0)
        {
            Register_Password2_Debug.text = "密码不能为空";
            Register_Password2_Debug.color = Color.red;
        }
        // The mismatch check comes last, so it overrides the length messages. It compares against
        // Password as it stands at that moment, so editing the first password later does not
        // re-run this check until this field ends editing again.
        if (Password2!=Password)
        {
            Register_Password2_Debug.text = "两次密码输入不一致，请重新输入密码";
            Register_Password2_Debug.color = Color.red;
        }
        Register_ButtonSet();
    }
    public virtual void  Register_ButtonSet()
    {
        Register_Button.SetActive(false);
        // Registration is enabled by comparing the label texts with the success messages set
        // above, so those strings must stay identical in both places.
        if (Register_Account_Debug.text == "账号可用"&&
            Register_Password_Debug.text == "密码设定完毕" &&
            Register_Password2_Debug.text == "密码设定完毕")
        {
            Register_Button.SetActive(true);
        }
    }

    public virtual void   Register_Start() 
    {
        Register_Account.onValueChange.AddListener(_ => Input_Register_AccountToAccount());
        Register_Account.onEndEdit.AddListener(_ => Debug_Register_Account());

        Register_Password.onValueChange.AddListener(_ => Input_Register_PasswordToPassword());
        Register_Password.onEndEdit.AddListener(_ => Debug_Register_Password());

        Register_Password2.onValueChange.AddListener(_ => Input_Register_Password2ToPassword2());
        Register_Password2.onEndEdit.AddListener(_ => Debug_Register_Password2());
        Register_ButtonSet();
    }

    public virtual void  loadingSet()
    {
        if (LoadingObj.activeSelf)
        {
            // Turns the spinner 30 degrees clockwise (negative z) on one frame in five, so its
            // speed depends on the frame rate.
            if (Time.frameCount%5==1)
            {
                Vector3 euler = loading.localEulerAngles;
                euler.z = loading.localEulerAngles.z - 30;
                loading.localEulerAngles = euler;
            }
            loadTime += Time.deltaTime;
            // After two seconds of accumulated time the selected mode is resolved. The timer then
            // resets, so the action repeats only if two more seconds pass with the loading object
            // still active.
            if (loadTime>=2)
            {
                loadTime = 0;
                if (selectMode == "注册")
                {
                    RegisterUI.Next1();
                    // SaveAccount does nothing when a save already exists, so the Saved fields
                    // still hold the old account in that case.
                    SaveAccount();
                    saveAndLoad.Save();
                    SavedAccount = saveAndLoad.gameData.Account;
                    SavedPassword = saveAndLoad.gameData.Password;
                    Underworld.DebugText("注册成功", 2);
                }
                if (selectMode == "登陆")
                {
                    // Login succeeds only when both typed values exactly equal the saved ones; on
                    // failure a confirm dialog offers ReLand as the retry callback.
                    if (SavedAccount == Account && SavedPassword == Password)
                    {
                        LandUI.Next1();
                        Underworld.DebugText("登陆成功", 2);
                    }
                    else
                    {
                        Underworld.DebugIfSure("登陆失败，是否重试", ReLand);
                        Underworld.DebugText("可能是账号不存在", 2);
                        LandUI.Back();
                    }
                }
            }
        }
    }

    public virtual void  PlayerData_Start()
    {
        // One icon is cloned from the template for each entry in CharactersSet and placed under
        // the template's parent; the template is hidden afterwards. The three arrays are sized to
        // match, so index i refers to the same character in all of them.
        int characterCount = mainCharacterControl.CharactersSet.Length;
            playerObjs = new GameObject[characterCount];
            playerIcons = new UI_Data[characterCount];
            playerButtons = new UI_Button[characterCount];
        for (int i=0;i< characterCount;i++)
        {
            playerObjs[i] =Object.Instantiate(playerIcon_Temp);
            playerObjs[i].transform.SetParent(playerIcon_Temp.transform.parent);
            Underworld.RectTransformReset(playerObjs[i].transform);
            playerIcons[i] = playerObjs[i].GetComponent<UI_Data>();
            playerIcons[i].UI_Image[0].sprite = mainCharacterControl.CharactersSet[i].Icon;
            playerObjs[i].name = "Character_" + (i + 1);
            playerButtons[i] = playerObjs[i].GetComponent<UI_Button>();
        }
        playerIcon_Temp.SetActive(false);
        playerName.onEndEdit.AddListener(_ => InputPlayerName());
        // Called once so the start button begins disabled unless a valid name is already present.
        InputPlayerName();
    }

    public virtual void  InputPlayerName()
    {
        StartGameActive.SetActive(false);
        // A name that matches the filter pattern shows a warning and keeps the button off;
        // otherwise a name of 2 to 16 characters enables it.
        if (IsHasIllegalCharacter(playerName.text))
        {
            Underworld.DebugText("输入的内容包含敏感词,请重新输入！",3);
        }
        else
        if (playerName.text.Length>=2&&playerName.text.Length<=16)
        {
            StartGameActive.SetActive(true);
        }
    }

    public virtual void PlayerDataSet()
    {
        // Polled every frame; if several buttons report pressed in the same frame, the highest
        // index wins. PlayerID keeps its previous value when nothing is pressed, and the preview
        // icon is refreshed every frame.
        for (int i=0;i< playerButtons.Length;i++)
        {
            if (playerButtons[i].Pressed)
            {
                playerButtons[i].Pressed = false;
                PlayerID = i;
            }
        }
        playerIcon.sprite = playerIcons[PlayerID].UI_Image[0].sprite;
    }
    public virtual bool IsHasIllegalCharacter(string _name)
    {
        // The whole TextAsset text is used as one regular expression and is rebuilt on each call;
        // a match anywhere in the name counts.
        Regex reg = new Regex(Filtword.text);
        return reg.IsMatch(_name);
    }

    public virtual void SavedPlayerData_Start()
    {
        // Needs playerIcons already filled and SavedPlayerId within its range.
        SavedPlayerIcon.sprite = playerIcons[SavedPlayerId].UI_Image[0].sprite;   
    }
    public virtual void QuickGameSet()
    {
        if (quickGame.Pressed)
        {
            quickGame.Pressed = false;
            QuickGameData.Close();
            // Without a saved account the player goes to character creation with placeholder
            // credentials, which SaveAccount later stores because no save exists yet.
            if (SavedAccount == string.Empty)
            {
                SetPlayerData.Open();
                Account = "Player_Temp";
                Password = "Player_Temp";
            }
            else
            {
                SurePlayerData.Open();
                Account = SavedAccount;
                Password = SavedPassword;
            }
        }
    }
    public virtual void StartGame() 
    {
        // Any of the start buttons triggers the same sequence: write the account and character
        // into gameData, persist it, then set and store the target scene for LoadScene.
        for (int i = 0; i < StartGameButtons.Length; i++)
        {
            if (StartGameButtons[i].Pressed)
            {
                StartGameButtons[i].Pressed = false;
                SaveAccount();
                SavePlayerData();
                saveAndLoad.Save();
                loadScene.LevelName = "MainMenu";
                loadScene.SceneDataSave();
                Debug.Log("开始游戏");
            }
        }
    }

    public virtual void Start() 
    {
        // References are looked up by type in the scene, and the calls below depend on them.
        saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
        mainCharacterControl = (MainCharacterControl)FindObjectOfType(typeof(MainCharacterControl));
        loadScene = (LoadScene)FindObjectOfType(typeof(LoadScene));
        // Order matters: LoadData fills SavedPlayerId and PlayerData_Start builds playerIcons
        // before SavedPlayerData_Start reads both.
        LoadData();
        Land_Start();
        Register_Start();
        PlayerData_Start();
        SavedPlayerData_Start();
    }

    public virtual void Update() 
    {
        if (Button_Register.Pressed)
        {
            Button_Register.Pressed = false;
            Debug.Log("注册");
            selectMode = "注册";
            loadTime = 0;
            // Clearing the credentials stops values typed in the login form from carrying into the
            // registration checks.
            Account = "";
            Password = "";
            Password2 = "";
        }
        if (Button_Land.Pressed)
        {
            Button_Land.Pressed = false;
            Debug.Log("登陆");
            selectMode = "登陆";
            loadTime = 0;
        }
        // These run every frame, after the button polling above.
        loadingSet();
        PlayerDataSet();
        QuickGameSet();
        StartGame();
    }
}
