/*
 * Runs the battle-mode setup menu. It builds a scrollable map list from the sprites and text
 * assets in Resources "UI_Maps", icon lists from the scene's character and prop controllers, and a
 * set of team slots. Update does not receive click callbacks; it reads and clears each button's
 * Pressed flag every frame. It also snaps the scroll view onto the nearest map and writes that
 * map's text to GameMainControl. CharacterIconSet recounts the slot picks into PlayerVsEnemy and
 * the team arrays, and UI_StartGame copies every selection into GameMainControl and asks LoadScene
 * to save a level named from MapID.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_BattleMode")]
public class UI_BattleMode : MonoBehaviour
{
	/// <summary>
	/// These are found once in Start; every write to gameMainControl is guarded by a null check.
	/// </summary>
	GameMainControl gameMainControl;
	MainCharacterControl mainCharacterControl;       //主角控制器
	MainPropControl mainPropControl;                 //武器控制器
	public UI_Data ButtonData_BattleMode;            //按钮属性

	[Header("设置角色个数")]
	public Vector2 PlayerVsEnemy;
    /// <summary>
    /// Filled in slot order by CharacterIconSet; entries past the counted ones keep 0.
    /// </summary>
    public UnityScript.Lang.Array PlayerArray = new UnityScript.Lang.Array(new object[] {0,0});
    public UnityScript.Lang.Array EnemyArray = new UnityScript.Lang.Array(new object[] {0,0,0,0,0});
    
	[Header("难度选择")]
	public Text DifficultyName;                      //难度显示文字
    public UnityScript.Lang.Array DifficultyStates = new UnityScript.Lang.Array(new object[] { "简单", "普通", "困难", "超难", "最难" });                 //难度枚举
	/// <summary>
	/// Starts at 1, the second entry of DifficultyStates; DataReset restores the same index and
	/// label.
	/// </summary>
	int DifficultyID = 1;

	/* ----------地图信息---------- */
	[Header("地图设置")]
	public RectTransform mission;                   //地图对象
	/// <summary>
	/// Recomputed each Update from the scroll position and clamped to 0..MapLength-3; _MapID keeps
	/// the last value so a change is handled once.
	/// </summary>
	public int MapID;	                            //地图ID
	int _MapID;                                     //地图ID
	/// <summary>
	/// Vertical shift for maps above and below the selected one, set in Maps_Start as half the cell
	/// growth: cell height 100 and Scale 1.5 give 25.
	/// </summary>
	Vector2 Offset = Vector2.zero;                  //偏移量
	public float Scale = 1.5f;                      //中心放大倍数

	public RectTransform Map;                       //下载集合的父物体
	public RectTransform MapParent;                 //父物体
	/// <summary>
	/// After Maps_Start this is the map count plus 2, so MapLength-3 is the last map index and
	/// MapLength-2 is the map count.
	/// </summary>
	int MapLength;                                  //文件个数
	RectTransform[] Maps;                           //地图列表
	UI_Data[] MapDatas;                             //地图UI数据
	UI_Button[] MapButtons;                         //按钮数据
	public ScrollRect MapScrollRect;                //滚动条
	bool EndDrop;       		                    //结束拖拽
	float pos;                                      //滚动条的位置
	/// <summary>
	/// p2 still holds last frame's position when minus is computed, so minus is the scroll change
	/// per frame.
	/// </summary>
	float p1;              		                    //移动进度1
	float p2;     		                            //移动进度2
	float minus;  		                            //移动进度差值
	/// <summary>
	/// Set to 1 by UI_mapID and counted down by deltaTime, giving about one second of glide toward
	/// pos.
	/// </summary>
	float smooth; 		                            //移动平滑值
	/* ---------------------------- */
	/* ----------角色设置---------- */
	[Header("角色设定")]
    
	public Sprite CharacterIconTemp;           //角色头像

	public GameObject characterUIDataTemp;     //角色选择面板
	/// <summary>
	/// CharacterIconSet treats slots 0 and 1 as players and all later slots as enemies.
	/// </summary>
	public characterDatasOfBeatenMode [] Characters = new characterDatasOfBeatenMode[7];

	public GameObject characterIcon_Temp;      //角色图标
	public UI_Button[] characterButtons;       //角色按钮
	/// <summary>
	/// The slot being edited; it is set when a slot's character or weapon box is pressed, and list
	/// picks are written into it.
	/// </summary>
	int _characterID;                          //角色ID

	public Sprite WeaponIconTemp;              //武器默认图标
	UI_Button[] weaponButtons;                 //武器按钮
	/// <summary>
	/// Parallel to weaponButtons: index k holds the k-th weapon's icon.
	/// </summary>
	Sprite[] weaponIcons;                      //武器头像
	public UIGameObject CharacterList;         //角色列表控制器
	/* ---------------------------- */
	/* ----------开始游戏---------- */
	[Header("开始游戏")]
	public GameObject StartButton;             //开始游戏按钮
	LoadScene loadScene;                       //加载场景
	/* ---------------------------- */

    public void Start()
    {
        // characterID_Start and weaponID_Start use mainCharacterControl and mainPropControl
        // without checks, so both must exist in the scene.
        gameMainControl = FindObjectOfType(typeof(GameMainControl)) as GameMainControl;
        mainCharacterControl = FindObjectOfType(typeof(MainCharacterControl)) as MainCharacterControl;
        mainPropControl = FindObjectOfType(typeof(MainPropControl)) as MainPropControl;
        loadScene = FindObjectOfType(typeof(LoadScene)) as LoadScene;

		Maps_Start ();          //属性设置

		characterID_Start ();   //角色头像设置
		weaponID_Start ();      //武器列表赋值

		// Hides the Start button unless the inspector value of PlayerVsEnemy already has both
		// counts above zero.
		StartButtonSet ();      //开始游戏按钮控制
    }
    /// <summary>
    /// 对战模式
    /// </summary>
    /// <param name="lv"></param>
	public void EnableBattleMode(System.Int32 lv)
    {
		// Unlocks the battle-mode button only if it is still non-interactable, hiding
		// GameObjects[0] and [1]; the debug text appears only at lv 30.
		if(!ButtonData_BattleMode.UI_Button[0].interactable)
		{
			ButtonData_BattleMode.UI_Button[0].interactable = true ;
			ButtonData_BattleMode.GameObjects[0].SetActive(false);
			ButtonData_BattleMode.GameObjects[1].SetActive(false);

		}
		if(lv==30)Underworld.DebugText ("对战模式开启!",4);
    }
    /// <summary>
    /// 参战人数赋值
    /// </summary>
    public void CharacterNumSet()
    {

		// Float counts print without decimals, so two players and three enemies give "2Vs3".
		if(gameMainControl)gameMainControl.CharactersVSMode = PlayerVsEnemy.x + "Vs" + PlayerVsEnemy.y;
    }
	/// <summary>
	/// UI难度设置
	/// </summary>
	public void UI_DifficultySet()
	{
		// Cycles through the labels: with five states, ID 4 becomes 5 and wraps to 0.
		DifficultyID++;
		if (DifficultyID >= DifficultyStates.length)DifficultyID = 0;
		DifficultyName.text = (string)DifficultyStates[DifficultyID];

		if(gameMainControl)gameMainControl.Difficulty = DifficultyName.text ;

	}
	/* ----------------地图设置---------------------*/
	/// <summary>
	/// 地图属性赋值
	/// </summary>
	public void Maps_Start ()
	{

		// Sprites and text assets are paired by index and the count comes from the sprites, so the
		// folder needs at least as many text assets as sprites.
		System.Object[] Maps_Imgs = Resources.LoadAll("UI_Maps",typeof(Sprite));              //读取图片
		System.Object[] Maps_Texts = Resources.LoadAll("UI_Maps",typeof(TextAsset));          //读取介绍

		
		MapLength =Maps_Imgs.Length;    //文件个数
		
		Maps = new RectTransform[MapLength];            //地图列表对象
		MapButtons = new UI_Button[MapLength];          //按钮列表对象
		MapDatas = new UI_Data[MapLength];              //UI数据列表对象
		
		for (int i = 0;i<MapLength;i++)
		{
			Maps[i] = Instantiate (mission)as RectTransform;            //进度条对象
			Maps[i].name =  "Map_"+(i+1) ;                              //赋值对象名称
			Maps[i].SetParent (Map);                                    //子集化
			Maps[i].anchoredPosition3D = Vector3.zero;                  //重置位置
			Maps[i].localRotation = Quaternion.identity;                //重置旋转
			Maps[i].localScale = Vector3.one ;                          //重置缩放
			
			MapDatas[i] = Maps[i].GetComponent(typeof(UI_Data)) as UI_Data;         //保存地图属性
			MapDatas[i].UI_Image[0].sprite =  Maps_Imgs[i] as Sprite;               //赋值图片
			TextAsset TA = Maps_Texts[i] as TextAsset;                              //获取介绍文档
			MapDatas[i].UI_Text[0].text =  Underworld.GetTextInfos (TA.text,"<",">",0);
			
			MapButtons[i] = MapDatas[i].GameObjects[0].GetComponent(typeof(UI_Button)) as UI_Button;//地图按钮
			// Maps[i] is replaced by the button's parent, so later scaling and positioning act on
			// that parent.
			Maps[i] = MapButtons[i].transform.parent as RectTransform;
			
		}

		// The template is removed once all copies exist.
		Destroy (mission.gameObject);                       //摧毁模板

		GridLayoutGroup gld = Map.GetComponent(typeof(GridLayoutGroup)) as GridLayoutGroup;      //网格组属性

		// Two extra cell heights let the first and last maps reach the middle of the three visible
		// rows: 5 maps give MapLength 7.
		MapLength += 2;

		if (MapParent.rect.height >= gld.cellSize.y*3)
		{
			Vector2 spacing = gld.spacing;
			// Three cells and four gaps fill the viewport exactly: a height of 400 and a cell of
			// 100 give a spacing of 25.
			spacing.y = (MapParent.rect.height - gld.cellSize.y*3)/4;
			gld.spacing = spacing;
		}
		else Debug.LogError("总长度过低, 请手动设置");
		
		if(Scale!=1)Offset.y = gld.cellSize.y*(Scale-1)*0.5f;
		
		Vector2 size = Map.sizeDelta;
		// MapLength cells plus MapLength+1 gaps: with MapLength 7, a cell of 100 and a spacing of
		// 25, the height is 700+200=900.
		size.y = gld.cellSize.y*MapLength + gld.spacing.y*(MapLength+1);
		Map.sizeDelta = size;

	}
	/// <summary>
	/// 地图ID
	/// </summary>
	public void UI_mapID()
	{
		// pos is a fraction measured from the top: with MapLength 7 the divisor is 4, so MapID 2
		// gives 0.5; Max keeps the divisor at least 1.
		pos = MapID*1f/Mathf.Max(MapLength-3,1);           //设置目标位置
		smooth = 1;
	}
	/// <summary>
	/// UI拖拽事件
	/// </summary>
	/// <param name="ifdrop">拖拽的状态</param>
	public void UI_Drop(System.Boolean ifdrop)
	{
		// EndDrop is the inverse of the flag passed in; Update snaps only while it is true.
		EndDrop = !ifdrop;
	}
	
	public void Update()
	{
		p1 = 1-MapScrollRect.verticalNormalizedPosition;            //移动位置1
		minus = Mathf.Abs(p1 - p2);                                 //移动进度差值
		p2 = 1-MapScrollRect.verticalNormalizedPosition;            //移动位置2
		

       #region //平滑位置设置
		if (smooth>0)                         //当平滑值大于0时滚动条平滑运动到所需位置
		{
			smooth -= Time.deltaTime ;
			// Lerp(pos, current, smooth) stays at current when smooth is 1 and nears pos as smooth
			// falls; current is reread each frame, so the motion compounds.
			MapScrollRect.verticalNormalizedPosition = 1-Mathf.Lerp (pos,1-MapScrollRect.verticalNormalizedPosition ,smooth);

		}else smooth =0;                                      //进度归零

		// Once dragging has ended and the drift per frame is above 0 and no more than 0.005, a
		// weight that small lands almost on pos, snapping the list onto the map.
		if(EndDrop&&smooth==0&&minus<= 0.005f&&minus>0)             //非滑动状态，且进度值小于量小变化值时滚动条平滑运动到所需位置
		{
			MapScrollRect.verticalNormalizedPosition = 1-Mathf.Lerp (pos,1-MapScrollRect.verticalNormalizedPosition ,minus);	
		}
		#endregion
		
		#region //ScrollRect滚动条控制
		// Scroll from the top mapped to a map index: MapLength 7 and a position of 0.6 give 2.4,
		// which rounds to 2.
		float mapPos = (MapLength-3)*(1-MapScrollRect.verticalNormalizedPosition);                     //滚动条关系计算地图位置
		MapID = (int)Mathf.Round (mapPos);                                                              //四舍五入
		MapID = Mathf.Clamp(MapID,0,MapLength-3);                                             //MapID数值范围
		#endregion
		
		#region //地图属性变换
		// Loops over real maps only; the two padding cells have no objects.
		for (int i = 0 ; i < MapLength-2 ;i++)
		{
			if (i!= MapID)
			{
				// Unselected maps shrink toward scale 1 and dim, while the selected one sits at y
				// 0, grows toward Scale and turns white; maps above it shift up and maps below it
				// shift down by Offset.y.
				Maps[i].localScale = Vector3.Lerp (Maps[i].localScale,Vector3.one,Time.deltaTime*10);
				MapDatas[i].UI_Image[0].color = new Color (0.3f,0.3f,0.3f,1);
				
			}
			if (i< MapID)Maps[i].anchoredPosition = new Vector2(Maps[i].anchoredPosition.x,+Offset.y);
			if (i== MapID)
			{
				Maps[i].anchoredPosition = new Vector2(Maps[i].anchoredPosition.x,0);
				Maps[i].localScale = Vector3.Lerp (Maps[i].localScale,Vector3.one*Scale,Time.deltaTime*10);
				MapDatas[i].UI_Image[0].color = Color.white;
			}
			if (i> MapID)Maps[i].anchoredPosition = new Vector2(Maps[i].anchoredPosition.x,-Offset.y);
				
			
		}
		#endregion
		
		
		#region //写入全局数据
		if(_MapID!=MapID)
		{
			// The snap target follows every change of MapID.
			pos = MapID*1f/Mathf.Max(MapLength-3,1);           //修改移动目标

			_MapID = MapID;
			
			// GameMainControl.Map receives the map's description text; UI_StartGame names the
			// scene from MapID separately.
			if(gameMainControl)gameMainControl.Map = MapDatas[MapID].UI_Text[0].text;         //赋全局地图介绍
		}
		#endregion
		
		#region //按钮检测
		// Clearing Pressed makes each click act once; a clicked map becomes MapID and starts the
		// glide through UI_mapID.
		for (int i = 0 ; i < MapButtons.Length;i++)if (MapButtons[i].Pressed)                        //如果按下滚动条锁定
		{
			MapButtons[i].Pressed = false ;
			MapID =i;
			UI_mapID();
		}
		#endregion

		#region //角色框检测
		// Pressing a slot's character box shows the character list for that slot and resets any
		// existing pick to the placeholder before recounting; the weapon box likewise clears
		// weaponID.
		for (int i = 0 ; i < Characters.Length;i++)
		{
			if (Characters[i].characterButton.Pressed)                                              //选择角色框
			{
				SetCharactersListState("角色");
				OpenCharactersList(i);
				_characterID = i;
				Characters[i].characterButton.Pressed = false;
				if (Characters[_characterID].characterID >= 0)
				{
					Characters[_characterID].characterID = -1;
					Characters[_characterID].UIData.UI_Image[0].sprite = CharacterIconTemp;
				}
				CharacterIconSet();
				Debug.Log("选择人物框" + i);
			}
			if (Characters[i].weaponButton.Pressed)                                                 //选择武器框
			{
				SetCharactersListState("武器");
				OpenCharactersList(i);
				_characterID = i;
				Characters[i].weaponButton.Pressed = false;
				if (Characters[_characterID].weaponID != string.Empty)
				{
					Characters[_characterID].weaponID = string.Empty;
					Characters[_characterID].UIData.UI_Image[1].sprite = WeaponIconTemp;
				}
				Debug.Log("选择武器框" + i);
			}
		}
		#endregion

		#region //角色列表检测
		// The pick goes into the slot being edited; CharacterIconSet then disables that
		// character's button so no other slot can take it.
		for (int i = 0 ; i < characterButtons.Length;i++)if (characterButtons[i].Pressed)
		{
			characterButtons[i].Pressed = false;
			Characters[_characterID].characterID = i;
			Characters[_characterID].UIData.UI_Image[0].sprite = mainCharacterControl.CharactersSet[i].Poss;
			CharacterIconSet();
		}
		#endregion

		#region //武器列表检测
		for (int i = 0 ; i < weaponButtons.Length;i++)if (weaponButtons[i].Pressed)
		{
			weaponButtons[i].Pressed = false;
			Characters[_characterID].weaponID = weaponButtons[i].transform.parent.name;
			Characters[_characterID].UIData.UI_Image[1].sprite = weaponIcons[i];
			// Only slot 0's weapon is copied to MainWeaponID here.
			if(gameMainControl)gameMainControl.MainWeaponID = Characters[0].weaponID;
		}
		#endregion
	}
	/* ---------------------------------------------- */
    /* -ㄏ- - - - - - 角色类 - - - - - - -ㄑ-*/
	/// <summary>
	/// 角色选择
	/// </summary>
	public void characterID_Start()
	{
		characterIcon_Temp.SetActive (true);
		// One icon for each CharactersSet entry; index i is the characterID stored in the slots.
		characterButtons = new UI_Button[mainCharacterControl.CharactersSet.Length];                        //角色按钮
		
		for (int i = 0;i<mainCharacterControl.CharactersSet.Length ;i++)                                    //初始化面板物体
		{
			GameObject obj = Instantiate(characterIcon_Temp)as GameObject;                          //新建副本
			obj.transform.SetParent (characterIcon_Temp.transform.parent);                          //设置父物体
			Underworld.TransformReset(obj.transform);                                               //重置位置
			characterButtons[i] = obj.GetComponentInChildren (typeof(UI_Button))as UI_Button;       //获取按钮数据
			Image img = characterButtons[i].gameObject.GetComponent (typeof(Image))as Image;        //获取图像组件
			img.sprite = mainCharacterControl.CharactersSet[i].Icon;                                //设置图片角色头像
			obj.name ="C_"+i;                                                                       //重命名
		}
		

		for (int i = 0;i<Characters.Length ;i++)                                                    //初始化角色选择面板物体
		{
			Characters[i].Obj =(GameObject)Instantiate(characterUIDataTemp);                        //创建副本
			Characters[i].Obj.transform.SetParent(Characters[i].Parent);                            //设置父级对象
			Underworld.RectTransformReset (Characters[i].Obj.transform);                            //重置位置
			Characters[i].UIData = Characters[i].Obj.GetComponent(typeof(UI_Data))as UI_Data;      //获取ui数据
			Characters[i].characterButton = Characters[i].Obj.GetComponent(typeof(UI_Button))as UI_Button;
			Characters[i].weaponButton = Characters[i].UIData.UI_Image[1].gameObject.GetComponent(typeof(UI_Button))as UI_Button;

			// Every slot starts with no character (-1) and an empty weapon; GameObjects[0] stays
			// visible only on the first slot.
			if(i> 0)Characters[i].UIData.GameObjects[0].SetActive(false);                           //锁定离开按钮

			Characters[i].UIData.GameObjects[1].SetActive(false);                                   //关闭下拉物体的对象
			Characters[i].characterID =-1;                                                          //默认ID
			Characters[i].weaponID = string.Empty; 
		}
		
		Destroy(characterUIDataTemp);                                                               //摧毁模板

		characterIcon_Temp.SetActive (false);
	}
	/// <summary>
	/// 武器列表赋值
	/// </summary>
	public void weaponID_Start ()
	{
		characterIcon_Temp.SetActive (true);

		// Two passes: the first counts props whose Class is "Weapon" to size the arrays, and the
		// second fills them, so weaponIndex counts weapons, not props.
		int weaponLength = 0;                                                                       //武器个数临时值

		for (int i = 0;i<mainPropControl.PropsSet.Length;i++)
		{
			if ( mainPropControl.PropsSet[i].Class =="Weapon")                                      //统计武器数量
				weaponLength++;
		}

		weaponButtons = new UI_Button[weaponLength];                                                //武器按钮
		weaponIcons = new Sprite[weaponLength];                                                     //武器图片
		
		int weaponIndex =-1;
		
		for (int i = 0;i<mainPropControl.PropsSet.Length;i++)
		if ( mainPropControl.PropsSet[i].Class =="Weapon")
		{
			GameObject obj = Instantiate(characterIcon_Temp)as GameObject;
			obj.transform.SetParent (characterIcon_Temp.transform.parent);
			Underworld.TransformReset(obj.transform);
			weaponIndex++;
			
			weaponButtons[weaponIndex] = obj.GetComponentInChildren (typeof(UI_Button))as UI_Button;
			Image img = weaponButtons[weaponIndex].gameObject.GetComponent (typeof(Image))as Image;            //获取图像组件
			
			img.sprite =mainPropControl.PropsSet[i].Icon;                                                //设置武器头像
			weaponIcons[weaponIndex] = mainPropControl.PropsSet[i].Icon;
			// The clone's name is the prop Name, which the weapon-list handler in Update reads
			// back as the slot's weaponID.
			obj.name =mainPropControl.PropsSet[i].Name;
			
		}

		characterIcon_Temp.SetActive (false);
	}
	/// <summary>
	/// 设置角色列表状态
	/// </summary>
	/// <param name="state">State.</param>
	public void SetCharactersListState(string state)
	{
		// Hides both lists, then shows the one matching state; any other string leaves both
		// hidden.
		for (int i = 0;i<characterButtons.Length;i++)characterButtons[i].transform.parent.gameObject.SetActive(false);
		for (int i = 0;i<weaponButtons.Length;i++)weaponButtons[i].transform.parent.gameObject.SetActive(false);
		if (state == "角色")
		{
			for (int i = 0;i<characterButtons.Length;i++)characterButtons[i].transform.parent.gameObject.SetActive(true);
		}
		if (state == "武器")
		{
			for (int i = 0;i<weaponButtons.Length;i++)weaponButtons[i].transform.parent.gameObject.SetActive(true);
		}



	}
	/// <summary>
	/// 设置共享选项
	/// </summary>
	public void CharacterIconSet()
	{
		
		// Rebuilds the counts from scratch: if slots 0 and 3 hold IDs 5 and 2, PlayerArray becomes
		// [5,0], EnemyArray becomes [2,0,0,0,0] and PlayerVsEnemy becomes (1,1).
		PlayerVsEnemy = Vector2.zero;
		PlayerArray = new UnityScript.Lang.Array(new object[]{0,0});
		EnemyArray = new UnityScript.Lang.Array(new object[]{0,0,0,0,0});
		for (int i = 0; i < characterButtons.Length;i++) characterButtons[i].button.interactable = true;
		for (int i = 0; i < Characters.Length;i++) 
        {
			if (Characters[i].characterID>=0)
			{
				// A picked character's button stays disabled until a recount finds no slot holding
				// it.
				characterButtons[Characters[i].characterID].button.interactable = false;
								
				if(i< 2)
				{
					PlayerArray[(System.Int32)PlayerVsEnemy.x ]= Characters[i].characterID;
					PlayerVsEnemy.x +=1;
				}
				else
				{
					EnemyArray[(System.Int32)PlayerVsEnemy.y] = Characters[i].characterID;		
					PlayerVsEnemy.y +=1;                    
                }
				
			}
			
		}

       	
		// The last slot is shown again on every recount and hidden once both player slots are
		// filled; then the enemy count is capped at 4.
		Characters[Characters.Length-1].Obj.SetActive (true);
        if(PlayerVsEnemy.x == 2)
        {
			Characters[Characters.Length-1].Obj.SetActive (false);
			if(PlayerVsEnemy.y>4)
			{
				PlayerVsEnemy.y = 4;
				Debug.Log("2 Vs 4");
            }
        }
		// After each recount the Start button follows the new counts.
		StartButtonSet ();

	}
	/// <summary>
	/// 开启角色列表界面
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void OpenCharactersList(System.Int32 id)
	{
		for (int i = 0;i<Characters.Length;i++)
		{
			Characters[i].UIData.GameObjects[1].SetActive(false);

		}
		Characters[id].UIData.GameObjects[1].SetActive(true);

		// Open is called only while CharacterList.Select is false.
		if(!CharacterList.Select)CharacterList.Open();

	}
	/// <summary>
	/// UI关闭角色列表
	/// </summary>
	public void UI_CloseCharactersList()
	{
		for (int i = 0;i<Characters.Length;i++)
		{
			Characters[i].UIData.GameObjects[1].SetActive(false);
			
		}
		CharacterList.Close();
	}
	/// <summary>
	/// 数据重置
	/// </summary>
	public void DataReset()
	{
		// Clears every slot, the team arrays and the counts, unlocks all character buttons and
		// restores difficulty index 1 with its label.
		MapID = 0;
		PlayerVsEnemy = Vector2.zero;
        for (int i = 0; i < Characters.Length; i++)
        {
			Characters[i].UIData.UI_Image[0].sprite = CharacterIconTemp;
			Characters[i].characterID =-1;

			Characters[i].UIData.UI_Image[1].sprite = WeaponIconTemp;
			Characters[i].weaponID = string.Empty;
        }
		PlayerArray = new UnityScript.Lang.Array(new object[]{0,0});
		EnemyArray = new UnityScript.Lang.Array(new object[]{0,0,0,0,0});
		for (int i = 0; i < characterButtons.Length;i++) characterButtons[i].button.interactable = true;

		DifficultyName.text = "普通";
		DifficultyID = 1;

		StartButtonSet ();
	}
	/// <summary>
	/// 开始游戏按钮设定
	/// </summary>
	public void StartButtonSet ()
	{
		StartButton.SetActive (false);
		// Shown only when each side has at least one character.
		if (PlayerVsEnemy.x > 0 && PlayerVsEnemy.y > 0)StartButton.SetActive (true);
	}
	/// <summary>
	/// 进入游戏
	/// </summary>
	public void UI_StartGame()
	{
		if(!gameMainControl)return;
		
		gameMainControl.GameMode = "对战模式";																					//游戏进程
		gameMainControl.CharactersVSMode = PlayerVsEnemy.x+"Vs"+PlayerVsEnemy.y;  //人数赋值
		gameMainControl.PlayerArray = PlayerArray;																// 保存玩家队伍数组
		gameMainControl.EnemyArray = EnemyArray;																  // 保存敌人队伍数组
        // Weapon IDs are copied by slot index, so Characters needs at least as many entries as
        // weaponIDs.
        for (int i = 0; i < gameMainControl.weaponIDs.Length; i++)
            gameMainControl.weaponIDs[i] = Characters[i].weaponID;	                                                          //武器ID
		gameMainControl.Difficulty = DifficultyName.text ;														//难度等级

		// Without a LoadScene the selections are still written, but no scene data is saved.
		if(!loadScene)return;																					//场景对象
		// Scene names are 1-based: MapID 0 gives "Mission1".
		loadScene.LevelName = "Mission"+(MapID+1).ToString();													//场景名称
		loadScene.SceneDataSave ();                                                                             //保存场景数据
	}
}
