/*
 * Loads every character and weapon prefab from Resources, picks which characters fight on each
 * side, then spawns them and wires them into cameras, input, weapons, AI, networking and the
 * shared character-data component. Reset or the context menus fill AllCharacters, AllWeapons and
 * the seven Player/Enemy slots from PlayerArray, EnemyArray and CharactersVSMode. Awake picks
 * keyboard or touch control, registers this component with GameMainControl and may hand off to
 * TemporaryTask. BuildCharacters swaps each filled slot's prefab for a scene instance and then
 * runs the setup methods in a fixed order, because later steps read component references that
 * SetCharacterDatas fills. DestroyCharacter later removes, hides or forgets a single slot.
 */
using UnityEngine;

[System.Serializable]
public class MainControl:MonoBehaviour{

	/// <summary>
	/// Stays null when the scene has no GameMainControl; NetworkSet checks it before reading
	/// networkState.
	/// </summary>
	private GameMainControl gameMainControl;

	private TemporaryTask temporaryTask;

	private PCControl pcControl;

	private TouchControl touchControl;

	/// <summary>
	/// Only two literals are compared against this: the keyboard default and the touch value set by
	/// MainPlatformSet on Android. MainCharacterSet matches on both, and NetworkSet passes the
	/// value on, so renaming a literal means changing every comparison.
	/// </summary>
	string ControlState = "键盘控制";

	//(pc/android)设置对战角色数
	public string CharactersVSMode = "1Vs1";
	//角色ID对应名字数据
	public CharacterIDDatas[] CharactersIDData = new CharacterIDDatas[0];
	//游戏中玩家方角色
	public CharacterIDDatas[]  Players = new CharacterIDDatas[0];
	//(pc/android)设置游戏中玩家方角色ID
	public UnityScript.Lang.Array PlayerArray = new UnityScript.Lang.Array(new object[]{0,1});
	//游戏中电脑方角色
	public CharacterIDDatas[]  Enemies = new CharacterIDDatas[0];
	//(pc/android)设置游戏中电脑方角色ID
	public UnityScript.Lang.Array EnemyArray = new UnityScript.Lang.Array(new object[]{2,3,4,5,6});

	//(pc/android)所有角色
	public Transform[] AllCharacters;
	//所有角色的控制组件
	public CharacterControls[] CharactersData;

	/// <summary>
	/// Each Transform slot first holds a prefab chosen by MainCharactersSet, and BuildCharacters
	/// then replaces it with the spawned instance. The paired Data object keeps that character's ID
	/// and component references, and it must already exist because MainCharactersSet writes its ID
	/// without a null check.
	/// </summary>
	public Transform Player_01;
	public CharacterControls Player_01Data;
	public Transform Player_02;
	public CharacterControls Player_02Data;
	public Transform Enemy_01;
	public CharacterControls Enemy_01Data;
	public Transform Enemy_02;
	public CharacterControls Enemy_02Data;
	public Transform Enemy_03;
	public CharacterControls Enemy_03Data;
	public Transform Enemy_04;
	public CharacterControls Enemy_04Data;
	public Transform Enemy_05;
	public CharacterControls Enemy_05Data;

	//所有武器(pc/android)
	public Transform[] AllWeapons;
	
	/// <summary>
	/// Spawned weapon objects are parented under this object, and its GetWeapons is called during
	/// BuildCharacters after they are created.
	/// </summary>
	public WeaponEasyCollider weaponEasyCollider;

	//角色位置控制
	public CharactersFirstPosition charactersFirstPosition;

	//-----------------镜头控制组件-------------------

	//(pc/android)分屏幕1镜头控制
	public CameraControl_Screen_01 cameraControl_Screen_01;
	//(pc/android)分屏幕2镜头控制
	public CameraControl_Screen_02 cameraControl_Screen_02;
	//(pc/android)分屏幕3镜头控制
	public CameraControl_Screen_03 cameraControl_Screen_03;
	//(pc/android)分屏幕4镜头控制
	public CameraControl_Screen_04 cameraControl_Screen_04;
	//(pc/android)分屏幕5镜头控制
	public CameraControl_Screen_05 cameraControl_Screen_05;
	/// <summary>
	/// Like the other camera fields, this stays null when no such component is in the scene, and
	/// MainCameraSet then skips it.
	/// </summary>
	public CameraControl_Screen_06 cameraControl_Screen_06;
	public CameraControl_Scene_Arcade_01 cameraControl_Scene_Arcade_01;

	//-----------------基础方法-----------------------

	public virtual void Reset(){
		// Unity calls Reset in the editor when the component is added or reset. The order matters,
		// because MainCharactersSet indexes into the AllCharacters array that GetCharacters
		// builds.
		GetCharacters();
		GetWeapons();
		MainCharactersSet();
	}

	public virtual void Awake(){

		// Runs first so that ControlState and both input components are ready before any later
		// setup.
		MainPlatformSet();
		
		gameMainControl = FindObjectOfType<GameMainControl>();
		
		if(gameMainControl){
			
			Debug.Log("获取到了游戏控制");
			
			// This gives GameMainControl a back reference, so it can reach this component's slots
			// and methods.
			gameMainControl.mainControl = this;
			
			// The story-mode data is only applied when GameMode equals this exact string.
			if(gameMainControl.GameMode == "剧情模式")gameMainControl.SetStoryModeData();
			
		}else{
			
			Debug.Log("当前模式没有获取到GameMainControl组件");
			
			}

		temporaryTask = FindObjectOfType<TemporaryTask>();

		if(temporaryTask){

			// The no-argument GetComponent belongs to TemporaryTask itself; it is called before
			// Enabled is read.
			temporaryTask.GetComponent();

			// When TemporaryTask is disabled, Awake builds nothing, and characters appear only if
			// BuildCharacters is called some other way.
			if(temporaryTask.Enabled){

				temporaryTask.BuildCharacter();
				
				}

			}

	}

	public virtual void MainPlatformSet(){

		
		// pcControl is searched only among this object's children, but touchControl is searched in
		// the whole scene. MainCharacterSet writes to both, so both must exist whenever Player_01
		// is set.
		pcControl = GetComponentInChildren<PCControl>();
		
		touchControl = FindObjectOfType<TouchControl>();
		
		// Every other platform keeps the keyboard default.
		if(Application.platform == RuntimePlatform.Android){

		ControlState = "触摸控制";

		Debug.Log("当前为Android平台");

		}
		

	}

	[ContextMenu("GetCharacters")]
	public virtual void GetCharacters(){
		// The index of each loaded prefab becomes its character ID. PlayerArray and EnemyArray
		// store these indices, so adding or removing a prefab under Resources/Characters can move
		// the IDs.
		var characters = Resources.LoadAll("Characters",typeof(Transform));

		AllCharacters = new Transform[characters.Length];

		CharactersData = new CharacterControls[characters.Length];
		CharactersIDData = new CharacterIDDatas[characters.Length];
		
		for(int i = 0;i < characters.Length;i++){
			
			AllCharacters[i] = characters[i] as Transform;
			
			// SetCharacterData fills this entry from the prefab itself, so
			// CharactersData[i].Weapon carries the prefab's weapon choice, which SetCharacterDatas
			// copies later.
			CharactersData[i] = new CharacterControls();
			
			CharactersData[i] = SetCharacterData(CharactersData[i],AllCharacters[i],i);
			
			CharactersIDData[i] = new CharacterIDDatas();
			
			CharactersIDData[i].character = characters[i] as Transform;
			
			CharactersIDData[i].name = CharactersIDData[i].character.name;
			
			// The ID is just the load index. For example, the third prefab loaded gets ID 2, which
			// is the default first entry of EnemyArray.
			CharactersIDData[i].ID = i;
			
		}


		// Each camera type is looked up separately, and any type missing from the scene leaves its
		// field null.
		cameraControl_Screen_01 = FindObjectOfType<CameraControl_Screen_01>();
		cameraControl_Screen_02 = FindObjectOfType<CameraControl_Screen_02>();
		cameraControl_Screen_03 = FindObjectOfType<CameraControl_Screen_03>();
		cameraControl_Screen_04 = FindObjectOfType<CameraControl_Screen_04>();
		cameraControl_Screen_05 = FindObjectOfType<CameraControl_Screen_05>();
		cameraControl_Screen_06 = FindObjectOfType<CameraControl_Screen_06>();
		cameraControl_Scene_Arcade_01 = FindObjectOfType<CameraControl_Scene_Arcade_01>();

		charactersFirstPosition = FindObjectOfType<CharactersFirstPosition>();

		Debug.Log("获取角色成功,获取到了 " + AllCharacters.Length + " 个角色");

	}

	[ContextMenu("GetWeapons")]
	public virtual void GetWeapons(){
		
		// AllWeapons is read with an offset of one by CharacterWeaponSet: weapon value 1 maps to
		// AllWeapons[0], and 0 means no weapon.
		var weapons = Resources.LoadAll("Weapons",typeof(Transform));

		AllWeapons = new Transform[weapons.Length];
		
		for(int i = 0;i < weapons.Length;i++){
			AllWeapons[i] = weapons[i] as Transform;
		}
		
		Debug.Log("获取武器成功,获取到了 " + AllWeapons.Length + " 个武器");


		weaponEasyCollider = FindObjectOfType<WeaponEasyCollider>();

		// Only a log is written on failure; BuildCharacters and CharacterWeaponSet still use the
		// field afterwards.
		if(weaponEasyCollider)Debug.Log("武器系统获取成功");
		else Debug.LogError("武器系统获取失败");

	}

	[ContextMenu("MainCharactersSet")]
	public virtual void MainCharactersSet(){
		
		//清空上次设定的出战角色
		Player_01 = Player_02 = Enemy_01 = Enemy_02 = Enemy_03 = Enemy_04 = Enemy_05 = null;

		//设置主要角色个数
		if(CharactersVSMode == "1Vs1"){
			// Each recognised mode only sizes the two arrays. The supported strings are 1Vs1 to
			// 1Vs5 and 2Vs1 to 2Vs4. An unrecognised mode leaves both arrays at their previous
			// lengths, and the loops below still refill them.
			Players = new CharacterIDDatas[1];
			Enemies = new CharacterIDDatas[1];
			
		}
		if(CharactersVSMode == "1Vs2"){
			Players = new CharacterIDDatas[1];
			Enemies = new CharacterIDDatas[2];
			
		}
		if(CharactersVSMode == "1Vs3"){
			Players = new CharacterIDDatas[1];
			Enemies = new CharacterIDDatas[3];
			
		}
		if(CharactersVSMode == "1Vs4"){
			Players = new CharacterIDDatas[1];
			Enemies = new CharacterIDDatas[4];
			
		}
		if(CharactersVSMode == "1Vs5"){
			Players = new CharacterIDDatas[1];
			Enemies = new CharacterIDDatas[5];
			
		}
		if(CharactersVSMode == "2Vs1"){
			Players = new CharacterIDDatas[2];
			Enemies = new CharacterIDDatas[1];
			
		}
		if(CharactersVSMode == "2Vs2"){
			Players = new CharacterIDDatas[2];
			Enemies = new CharacterIDDatas[2];
			
		}
		if(CharactersVSMode == "2Vs3"){
			Players = new CharacterIDDatas[2];
			Enemies = new CharacterIDDatas[3];
			
		}
		if(CharactersVSMode == "2Vs4"){
			Players = new CharacterIDDatas[2];
			Enemies = new CharacterIDDatas[4];
			
		}


		// Player i takes its ID from PlayerArray[i]. An ID at or past the end of AllCharacters
		// leaves the entry without a character and its slot null. Only the first two entries map
		// to Player_01 and Player_02.
		for(int i = 0;i < Players.Length;i++){
			
			Players[i] = new CharacterIDDatas();
			
			// The cast needs boxed ints in PlayerArray, like the default {0,1}.
			Players[i].ID = (int)PlayerArray[i];
			
			if(Players[i].ID < AllCharacters.Length){
				
				Players[i].character = AllCharacters[Players[i].ID];
				
				Players[i].name = Players[i].character.name;
				
				if(i == 0){
					
					Player_01 = Players[i].character;
					
					Player_01Data.ID = Players[i].ID;
					
				}

				if(i == 1){
					
					Player_02 = Players[i].character;
					
					Player_02Data.ID = Players[i].ID;
					
				}
				

				
			}
			
		}
		
		
		// Enemies are mapped the same way into five slots. For example, in mode 1Vs2 with the
		// default EnemyArray and four loaded prefabs, Enemy_01 gets AllCharacters[2] and Enemy_02
		// gets AllCharacters[3]. With only three prefabs loaded, Enemy_02 stays null.
		for(int i = 0;i < Enemies.Length;i++){
			
			Enemies[i] = new CharacterIDDatas();
			
			Enemies[i].ID = (int)EnemyArray[i];
			
			if(Enemies[i].ID < AllCharacters.Length){
				
				Enemies[i].character = AllCharacters[Enemies[i].ID];
				
				Enemies[i].name = Enemies[i].character.name;
				
				if(i == 0){
					
					Enemy_01 = Enemies[i].character;
					
					Enemy_01Data.ID = Enemies[i].ID;
					
				}
				
				if(i == 1){
					
					Enemy_02 = Enemies[i].character;
					
					Enemy_02Data.ID = Enemies[i].ID;
					
				}
				
				if(i == 2){
					
					Enemy_03 = Enemies[i].character;
					
					Enemy_03Data.ID = Enemies[i].ID;
					
				}
				
				if(i == 3){
					
					Enemy_04 = Enemies[i].character;
					
					Enemy_04Data.ID = Enemies[i].ID;
					
				}
				
				if(i == 4){
					
					Enemy_05 = Enemies[i].character;
					
					Enemy_05Data.ID = Enemies[i].ID;
					
				}
				
				
				
			}
			
		}

		Debug.Log("出战角色设定完毕");


	}

	[ContextMenu("BuildCharacters")]
	public virtual void BuildCharacters(){
		// Each filled slot is instantiated at its matching spawn point in charactersFirstPosition
		// and activated. The slot is then pointed at the instance, so every later step configures
		// the scene copy and not the prefab.
		if(Player_01){
			
			Player_01 = Instantiate(Player_01,charactersFirstPosition.Player_01.characer.position,charactersFirstPosition.Player_01.characer.rotation) as Transform;

			Player_01.gameObject.SetActive(true);

			// The instance gets a fixed name in place of the prefab's name plus the clone suffix.
			Player_01.name = "MainPlayer";
			
		}

		if(Player_02){
			
			Player_02 = Instantiate(Player_02,charactersFirstPosition.Player_02.characer.position,charactersFirstPosition.Player_02.characer.rotation) as Transform;
			
			Player_02.gameObject.SetActive(true);
			
			Player_02.name = "SecondPlayer";
			
		}

		if(Enemy_01){
			
			Enemy_01 = Instantiate(Enemy_01,charactersFirstPosition.Enemy_01.characer.position,charactersFirstPosition.Enemy_01.characer.rotation) as Transform;
			
			Enemy_01.gameObject.SetActive(true);
			
			Enemy_01.name = "Enemy_01";
			
		}
		
		if(Enemy_02){
			
			Enemy_02 = Instantiate(Enemy_02,charactersFirstPosition.Enemy_02.characer.position,charactersFirstPosition.Enemy_02.characer.rotation) as Transform;
			
			Enemy_02.gameObject.SetActive(true);
			
			Enemy_02.name = "Enemy_02";
			
		}
		
		if(Enemy_03){
			
			Enemy_03 = Instantiate(Enemy_03,charactersFirstPosition.Enemy_03.characer.position,charactersFirstPosition.Enemy_03.characer.rotation) as Transform;
			
			Enemy_03.gameObject.SetActive(true);
			
			Enemy_03.name = "Enemy_03";
			
		}
		
		if(Enemy_04){
			
			Enemy_04 = Instantiate(Enemy_04,charactersFirstPosition.Enemy_04.characer.position,charactersFirstPosition.Enemy_04.characer.rotation) as Transform;
			
			Enemy_04.gameObject.SetActive(true);
			
			Enemy_04.name = "Enemy_04";
			
		}

		if(Enemy_05){
			
			Enemy_05 = Instantiate(Enemy_05,charactersFirstPosition.Enemy_05.characer.position,charactersFirstPosition.Enemy_05.characer.rotation) as Transform;
			
			Enemy_05.gameObject.SetActive(true);
			
			Enemy_05.name = "Enemy_05";
			
		}

		// This must run first, because every later step dereferences the component references it
		// fills from the new instances.
		SetCharacterDatas();

		// This also creates the weapon instances, using the Weapon values that SetCharacterDatas
		// just copied.
		CharacterTargetSet();

		MainCharacterSet();

		NetworkSet();

		// This runs only after the weapons are parented under weaponEasyCollider by the
		// CharacterWeaponSet calls.
		weaponEasyCollider.GetWeapons();

		SetCharactersData();

		AIControlSet();

		Debug.Log("创建了角色");
	
	}

	//设置镜头对象
	public virtual void MainCameraSet(Transform tar,CharacterControls tarData){
		
		// Every camera found in the scene gets this character as its target. Because each branch
		// overwrites FollowCamera, the move component ends up following the last camera present in
		// this order.
		if(tar){
			
			if(cameraControl_Screen_01){
				
				cameraControl_Screen_01.Target = tar;
				
				tarData.move.FollowCamera = cameraControl_Screen_01.transform;
				
			}

			if(cameraControl_Screen_02){
				
				// Screens 02 and 05 are given the character's _Target component, while the other
				// cameras get the root Transform.
				cameraControl_Screen_02.Target = tarData.target;
				
				tarData.move.FollowCamera = cameraControl_Screen_02.transform;
				
			}
			
			if(cameraControl_Screen_03){
				
				cameraControl_Screen_03.Target = tar;
				
				tarData.move.FollowCamera = cameraControl_Screen_03.transform;
				
			}
			
			if(cameraControl_Screen_04){
				
				cameraControl_Screen_04.Target = tar;
				
				tarData.move.FollowCamera = cameraControl_Screen_04.transform;
				
			}
			
			if(cameraControl_Screen_05){
				
				cameraControl_Screen_05.Target = tarData.target;
				
				tarData.move.FollowCamera = cameraControl_Screen_05.transform;

				
			}

			if(cameraControl_Screen_06){
				
				cameraControl_Screen_06.Target = tar;
				
				tarData.move.FollowCamera = cameraControl_Screen_06.transform;
				
			}
			
			if(cameraControl_Scene_Arcade_01){
				
				cameraControl_Scene_Arcade_01.Target = tar;
				
				tarData.move.FollowCamera = cameraControl_Scene_Arcade_01.transform;
				
			}

		}

		
		
	}

	//设置角色数据
	public virtual void SetCharacterDatas(){
		
		// Each Data is refreshed from its spawned instance. Empty slots pass null, so
		// SetCharacterData leaves their old values untouched.
		Player_01Data = SetCharacterData(Player_01Data,Player_01,Player_01Data.ID);
		
		Player_02Data = SetCharacterData(Player_02Data,Player_02,Player_02Data.ID);
		
		Enemy_01Data = SetCharacterData(Enemy_01Data,Enemy_01,Enemy_01Data.ID);
		
		Enemy_02Data = SetCharacterData(Enemy_02Data,Enemy_02,Enemy_02Data.ID);
		
		Enemy_03Data = SetCharacterData(Enemy_03Data,Enemy_03,Enemy_03Data.ID);
		
		Enemy_04Data = SetCharacterData(Enemy_04Data,Enemy_04,Enemy_04Data.ID);

		Enemy_05Data = SetCharacterData(Enemy_05Data,Enemy_05,Enemy_05Data.ID);

		// The weapon is taken from the prefab's entry in CharactersData. This reads
		// PlayerArray[0..1] and EnemyArray[0..4] whatever the mode, so both arrays need at least
		// that many entries.
		Player_01Data.Weapon = CharactersData[(int)PlayerArray[0]].Weapon;
		
		Player_02Data.Weapon = CharactersData[(int)PlayerArray[1]].Weapon;
		
		Enemy_01Data.Weapon = CharactersData[(int)EnemyArray[0]].Weapon;
		
		Enemy_02Data.Weapon = CharactersData[(int)EnemyArray[1]].Weapon;
		
		Enemy_03Data.Weapon = CharactersData[(int)EnemyArray[2]].Weapon;
		
		Enemy_04Data.Weapon = CharactersData[(int)EnemyArray[3]].Weapon;

		Enemy_05Data.Weapon = CharactersData[(int)EnemyArray[4]].Weapon;
		
		Debug.Log("获取了角色信息");

	}

	//设置每个角色相关的数据
	public virtual CharacterControls SetCharacterData(CharacterControls characterData,Transform character,int id){
		
		// With a null character, the passed object is returned unchanged. Otherwise the same
		// object is returned after its fields are filled from the instance's components.
		if(character){
			
			characterData.Character = character;
			
			characterData.Name = character.name;
			
			characterData.ID = id;

			characterData.characterLogic = character.gameObject.GetComponent<CharacterLogic>();

			characterData.characterCollider = character.gameObject.GetComponentInChildren<CALMEVIO_CharacterCollider>();
			
			characterData.controller = character.gameObject.GetComponentInChildren<Controller>();
			
			characterData.ai = character.gameObject.GetComponentInChildren<_AI>();
			
			characterData.target = character.gameObject.GetComponentInChildren<_Target>();
			
			characterData.move = character.gameObject.GetComponentInChildren<_Move>();
			
			characterData.attack = character.gameObject.GetComponentInChildren<_Attack>();
			
			characterData.beaten = character.gameObject.GetComponentInChildren<_Beaten>();
			
			characterData.weapon = character.gameObject.GetComponentInChildren<_Weapon>();
			
			characterData.characterData = character.gameObject.GetComponent<CharacterData>();
			
		}
		
		return characterData;
		
	}

	//设置对象及目标
	public virtual void CharacterTargetSet(){
		
		// Each present character is put on a side: its target is renamed, its attack MessageSend
		// object gets the Player or Enemy tag, and beaten.OtherSideTag is set to the opposite tag.
		// Weapons are then spawned for all seven slots.
		if(Player_01){
			
			Player_01Data.target.name = "Target_Player";
			
			Player_01Data.attack.MessageSend.gameObject.tag = "Player";
			
			Player_01Data.beaten.OtherSideTag = "Enemy";
			
		}
		
		if(Player_02){
			
			Player_02Data.target.name = "Target_Player";
			
			Player_02Data.attack.MessageSend.gameObject.tag = "Player";
			
			Player_02Data.beaten.OtherSideTag = "Enemy";
			
		}
		
		if(Enemy_01){
			
			Enemy_01Data.target.name = "Target_Enemy";
			
			Enemy_01Data.attack.MessageSend.gameObject.tag = "Enemy";
			
			Enemy_01Data.beaten.OtherSideTag = "Player";
			
		}
		
		if(Enemy_02){
			
			Enemy_02Data.target.name = "Target_Enemy";
			
			Enemy_02Data.attack.MessageSend.gameObject.tag = "Enemy";
			
			Enemy_02Data.beaten.OtherSideTag = "Player";
			
		}
		
		if(Enemy_03){
			
			Enemy_03Data.target.name = "Target_Enemy";
			
			Enemy_03Data.attack.MessageSend.gameObject.tag = "Enemy";
			
			Enemy_03Data.beaten.OtherSideTag = "Player";
			
		}
		
		if(Enemy_04){
			Enemy_04Data.target.name = "Target_Enemy";
			
			Enemy_04Data.attack.MessageSend.gameObject.tag = "Enemy";
			
			Enemy_04Data.beaten.OtherSideTag = "Player";
			
		}

		if(Enemy_05){
			
			Enemy_05Data.target.name = "Target_Enemy";
			
			Enemy_05Data.attack.MessageSend.gameObject.tag = "Enemy";
			
			Enemy_05Data.beaten.OtherSideTag = "Player";
			
		}
		
		//设置角色武器
		Player_01Data = CharacterWeaponSet(Player_01Data,Player_01);
		
		Player_02Data = CharacterWeaponSet(Player_02Data,Player_02);
		
		Enemy_01Data = CharacterWeaponSet(Enemy_01Data,Enemy_01);
		
		Enemy_02Data = CharacterWeaponSet(Enemy_02Data,Enemy_02);
		
		Enemy_03Data = CharacterWeaponSet(Enemy_03Data,Enemy_03);
		
		Enemy_04Data = CharacterWeaponSet(Enemy_04Data,Enemy_04);

		Enemy_05Data = CharacterWeaponSet(Enemy_05Data,Enemy_05);
		
	}

	//设置角色武器
	public virtual CharacterControls CharacterWeaponSet(CharacterControls characterData,Transform character){
		
		// A weapon is created only for a present character whose Weapon hash h is above zero. It
		// uses AllWeapons[h - 1]; for example, h = 3 picks AllWeapons[2].
		if(character && characterData.Weapon.GetHashCode() > 0){
			
			//复制一个武器物体并且放到武器碰撞器下面
			GameObject weaponInstantiate = Instantiate(AllWeapons[characterData.Weapon.GetHashCode() - 1].gameObject) as GameObject;
			
			// The copy is parented under the shared weapon collider rather than under the
			// character.
			weaponInstantiate.transform.SetParent(weaponEasyCollider.transform);
			
			characterData.weapon.NowWeapon = weaponInstantiate.transform;
			
			characterData.weapon.NowWeaponCollider = weaponInstantiate.GetComponent<CALMEVIO_WeaponCollider>();
			
		}
		
		return characterData;
		
	}

	//角色主控制设置
	public virtual void MainCharacterSet(){
		
		// The cameras follow Player_01 only. This call does nothing when Player_01 is null.
		MainCameraSet(Player_01,Player_01Data);

		if(Player_01){
			
			// The AI is switched off so that only player input drives Player_01.
			Player_01Data.ai.AIMode = AIModes.Disabled;
			
			// Both controllers are cleared first, so only the input scheme that matches
			// ControlState ends up driving Player_01.
			pcControl.controller = null;

			touchControl.controller = null;
			
			if(ControlState == "键盘控制")pcControl.controller = Player_01Data.controller;
			
			if(ControlState == "触摸控制"){

				touchControl.controller = Player_01Data.controller;

				touchControl.characterLogic = Player_01Data.characterLogic;

			}
			
		}

	}

	//网络对战:网络控制对应各角色,按当前控制方式设置
	public virtual void NetworkSet(){

		// Without a NetworkControl in the scene, this step is skipped entirely.
		var networkControl = FindObjectOfType<NetworkControl>();

		if(!networkControl)return;

		// Only four slots are mapped, in this order, to networkControl.characterData entries 0 to
		// 3, so that array needs at least four entries. Enemy_03 to Enemy_05 are not networked.
		CharacterControls[] datas = {Player_01Data,Player_02Data,Enemy_01Data,Enemy_02Data};

		for(int i = 0;i < datas.Length;i++){

			// The Data reference is stored even for empty slots; the rest of the loop body is
			// skipped for them.
			networkControl.characterData[i].characterControl = datas[i];

			if(!datas[i].Character)continue;

			// On a client, each present character's AnimationPlayForNetwork component is enabled.
			networkControl.characterData[i].animationPlayForNetwork = datas[i].Character.GetComponent<AnimationPlayForNetwork>();

			//客户端:角色由主机发来的动画和位置驱动
			if(gameMainControl && gameMainControl.networkState == networkStates.client)networkControl.characterData[i].animationPlayForNetwork.Enabled = true;

		}

		networkControl.NetworkControlSet(ControlState);

	}

	//设置角色实时信息
	public virtual void SetCharactersData(){
		
		// This component is fetched from this object and used without a null check.
		var charactersDataController = GetComponent<CharactersDataControl>();
		
		// These ternaries guard against the Data object itself being null before its characterData
		// is read.
		charactersDataController.Player_01CharacterData = Player_01Data == null?null:Player_01Data.characterData;
		
		charactersDataController.Player_02CharacterData = Player_02Data == null?null:Player_02Data.characterData;
		
		charactersDataController.Enemy_01CharacterData = Enemy_01Data == null?null:Enemy_01Data.characterData;
		
		charactersDataController.Enemy_02CharacterData = Enemy_02Data == null?null:Enemy_02Data.characterData;
		
		charactersDataController.Enemy_03CharacterData = Enemy_03Data == null?null:Enemy_03Data.characterData;
		
		charactersDataController.Enemy_04CharacterData = Enemy_04Data == null?null:Enemy_04Data.characterData;

		charactersDataController.Enemy_05CharacterData = Enemy_05Data == null?null:Enemy_05Data.characterData;

		charactersDataController.Player_01_Target = Player_01Data == null?null:Player_01Data.target;
		
		// A slot counts as alive (1) exactly when its Data holds a CharacterData.
		charactersDataController.Player_01_Live = charactersDataController.Player_01CharacterData?1:0;
		
		charactersDataController.Player_02_Live = charactersDataController.Player_02CharacterData?1:0;
		
		charactersDataController.Enemy_01_Live = charactersDataController.Enemy_01CharacterData?1:0;
		
		charactersDataController.Enemy_02_Live = charactersDataController.Enemy_02CharacterData?1:0;
		
		charactersDataController.Enemy_03_Live = charactersDataController.Enemy_03CharacterData?1:0;
		
		charactersDataController.Enemy_04_Live = charactersDataController.Enemy_04CharacterData?1:0;

		charactersDataController.Enemy_05_Live = charactersDataController.Enemy_05CharacterData?1:0;

		// The vector is reset and then counted: x is the number of player slots with a
		// CharacterData and y the number of enemy slots. For example, 1Vs2 with both enemies built
		// gives (1, 2).
		charactersDataController.PlayerVsEnemy = Vector2.zero;
		
		if(charactersDataController.Player_01CharacterData)charactersDataController.PlayerVsEnemy.x += 1; 
		
		if(charactersDataController.Player_02CharacterData)charactersDataController.PlayerVsEnemy.x += 1;
		
		if(charactersDataController.Enemy_01CharacterData)charactersDataController.PlayerVsEnemy.y += 1;
		
		if(charactersDataController.Enemy_02CharacterData)charactersDataController.PlayerVsEnemy.y += 1;
		
		if(charactersDataController.Enemy_03CharacterData)charactersDataController.PlayerVsEnemy.y += 1;
		
		if(charactersDataController.Enemy_04CharacterData)charactersDataController.PlayerVsEnemy.y += 1;

		if(charactersDataController.Enemy_05CharacterData)charactersDataController.PlayerVsEnemy.y += 1;
		
	}

	//设置AI
	public virtual void AIControlSet(){
		
		// Only present slots are assigned. The AI fields of empty slots keep whatever value they
		// held before.
		var aiControl = GetComponent<AIControl>();
		
		if(Player_01)aiControl.MainPlayer = Player_01Data.ai;
		
		if(Player_02)aiControl.SecondPlayer = Player_02Data.ai;
		
		if(Enemy_01)aiControl.Enemy_A = Enemy_01Data.ai;
		
		if(Enemy_02)aiControl.Enemy_B = Enemy_02Data.ai;
		
		if(Enemy_03)aiControl.Enemy_C = Enemy_03Data.ai;
		
		if(Enemy_04)aiControl.Enemy_D = Enemy_04Data.ai;

		if(Enemy_05)aiControl.Enemy_E = Enemy_05Data.ai;

	}

	//销毁角色
	public virtual void DestroyCharacter(int characterID,DestroyCharacterStates destroy){
		
		// IDs 0 to 4 select Enemy_01 to Enemy_05, and IDs 5 and 6 select Player_01 and Player_02;
		// these are not character IDs. Destroy removes the object, SetActive hides it, and None
		// only clears the slot field. Any other ID, or an already empty slot, does nothing.
		if(characterID == 0 && Enemy_01){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Enemy_01.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Enemy_01.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Enemy_01 = null;
		}
		
		if(characterID == 1 && Enemy_02){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Enemy_02.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Enemy_02.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Enemy_02 = null;
		}
		
		if(characterID == 2 && Enemy_03){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Enemy_03.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Enemy_03.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Enemy_03 = null;
		}
		
		if(characterID == 3 && Enemy_04){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Enemy_04.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Enemy_04.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Enemy_04 = null;
		}

		if(characterID == 4 && Enemy_05){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Enemy_05.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Enemy_05.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Enemy_05 = null;
		}
		
		if(characterID == 5 && Player_01){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Player_01.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Player_01.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Player_01 = null;
		}
		
		if(characterID == 6 && Player_02){
			if(destroy == DestroyCharacterStates.Destroy)Destroy(Player_02.gameObject);
			if(destroy == DestroyCharacterStates.SetActive)Player_02.gameObject.SetActive(false);
			if(destroy == DestroyCharacterStates.None)Player_02 = null;
		}

	}


}
