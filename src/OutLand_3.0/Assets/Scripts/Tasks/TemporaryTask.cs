/*
 * Keeps a mission list alive across scene loads; the list is parsed from the TemporaryTask text
 * resource at Start. StartTask passes the scene of mission id to LoadScene and sets Enabled.
 * Later, GetComponent must find MainControl, because BuildCharacter does nothing without it.
 * BuildCharacter fills the team arrays and weapons through MainControl and then builds the
 * characters, and OpenCharacterAIAndData starts AI and data on whichever components were found.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TemporaryTask:MonoBehaviour{
	private LoadScene loadScene;
	private MainControl mainControl;
	//自动设置AI
	private AIControl aiControl;
	//自动设置角色数据
	private CharactersDataControl charactersDataControl;
	//开始
	public bool Enabled;

	//使用的任务
	public int id;
	[Header("<当前的选择>")]
		//游戏模式
		public string GameMode="紧急任务";
		//地图
		public string Map;
		//游戏玩家和敌人对阵(用于传输队伍数据)
		public string CharactersVSMode;
		//游戏玩家队伍数组
		public Array PlayerArray=new Array();
		//游戏敌人队伍数组
		public Array EnemyArray=new Array();
		//游戏难度
		public string Difficulty="普通";

	/// <summary>
	/// Filled by TempMission_Start; id indexes it and must be below its length.
	/// </summary>
	public mission_Datas[] Missions;

	public virtual void  Awake (){
		DontDestroyOnLoad(gameObject);
	}

	public virtual void  Start (){
		TempMission_Start();
		loadScene=(LoadScene)FindObjectOfType(typeof(LoadScene));
	}

	/// <summary>
	/// Sets mainControl, aiControl and charactersDataControl from the current scene; mainControl is
	/// set only here, so this must run before BuildCharacter.
	/// </summary>
	public virtual void  GetComponent (){
		//获取组件
		mainControl=(MainControl)FindObjectOfType(typeof(MainControl));
		aiControl=(AIControl)FindObjectOfType(typeof(AIControl));
		charactersDataControl=(CharactersDataControl)FindObjectOfType(typeof(CharactersDataControl));

	}

	public virtual void  TempMission_Start (){
		// A missing resource leaves txtAsset null and the next line throws; a non-numeric ID makes
		// int.Parse throw a FormatException.
		TextAsset txtAsset =(Resources.Load("TemporaryTask",typeof(TextAsset)) as TextAsset);
		string txt=txtAsset.text;
		
		// Mission i is read from the i-th piece between "{" and "}". Inside it, the "@"/"#" fields
		// 0 to 6 hold the scene, name, info, a P-V pair, and the character, weapon and AI lists.
		int L= Underworld.GetTextLength(txt,"{");
		Missions=new mission_Datas[L];
		for(int i=0;i<Missions.Length;i++){
			string m=Underworld.GetTextInfos(txt,"{","}",i);
			Missions[i]=new mission_Datas();
			Missions[i].missionScene=Underworld.GetTextInfos(m,"@","#",0);
			Missions[i].missionName=Underworld.GetTextInfos(m,"@","#",1);
			Missions[i].missionInfo=Underworld.GetTextInfos(m,"@","#",2);
			int P=int.Parse(Underworld.GetTextInfos(m,"@","-",3));
			int V=int.Parse(Underworld.GetTextInfos(m,"-","#",1));
			// P goes in x and V in y; CharacterSet later writes them as "PVsV", so (1,3) gives
			// "1Vs3".
			Missions[i].missionPvE=new Vector2(P,V);
			//角色ID
			string CID=Underworld.GetTextInfos(m,"@","#",4);
			//武器ID
			string WID=Underworld.GetTextInfos(m,"@","#",5);
			//AI
			string AI=Underworld.GetTextInfos(m,"@","#",6);
			
			// Every mission gets all seven slots, and each list is read by index 0 to 6 in this
			// slot order.
			Missions[i].Player_01=new mission_CharacterDatas();
			Missions[i].Player_02=new mission_CharacterDatas();
			Missions[i].Enemy_01=new mission_CharacterDatas();
			Missions[i].Enemy_02=new mission_CharacterDatas();
			Missions[i].Enemy_03=new mission_CharacterDatas();
			Missions[i].Enemy_04=new mission_CharacterDatas();
			Missions[i].Enemy_05=new mission_CharacterDatas();
			Missions[i].Player_01.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",0));
			Missions[i].Player_02.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",1));
			Missions[i].Enemy_01.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",2));
			Missions[i].Enemy_02.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",3));
			Missions[i].Enemy_03.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",4));
			Missions[i].Enemy_04.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",5));
			Missions[i].Enemy_05.characterID=int.Parse(Underworld.GetTextInfos(CID,"_",";",6));
			Missions[i].Player_01.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",0));
			Missions[i].Player_02.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",1));
			Missions[i].Enemy_01.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",2));
			Missions[i].Enemy_02.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",3));
			Missions[i].Enemy_03.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",4));
			Missions[i].Enemy_04.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",5));
			Missions[i].Enemy_05.weaponID=int.Parse(Underworld.GetTextInfos(WID,"_",";",6));
			Missions[i].Player_01.AI=Underworld.GetTextInfos(AI,"_",";",0);
			Missions[i].Player_02.AI=Underworld.GetTextInfos(AI,"_",";",1);
			Missions[i].Enemy_01.AI=Underworld.GetTextInfos(AI,"_",";",2);
			Missions[i].Enemy_02.AI=Underworld.GetTextInfos(AI,"_",";",3);
			Missions[i].Enemy_03.AI=Underworld.GetTextInfos(AI,"_",";",4);
			Missions[i].Enemy_04.AI=Underworld.GetTextInfos(AI,"_",";",5);
			Missions[i].Enemy_05.AI=Underworld.GetTextInfos(AI,"_",";",6);
		}

	}

	/// <summary>
	/// Character IDs above 0 are stored minus one, and 0 or below becomes 0, the same as ID 1: ID 4
	/// gives 3 and ID 0 gives 0. The arrays always get 2 and 5 entries, whatever missionPvE says.
	/// They go to mainControl, so mainControl must already be set.
	/// </summary>
	public virtual void  CharacterSet (){
		Vector2 v=Missions[id].missionPvE;
		string CV=v.x.ToString()+"Vs";
		CharactersVSMode=CV+v.y.ToString();
		PlayerArray=new Array();
		
		if(Missions[id].Player_01.characterID>0)
			PlayerArray.Add(Missions[id].Player_01.characterID-1);
		else
			PlayerArray.Add(0);
		
		if(Missions[id].Player_02.characterID>0)
			PlayerArray.Add(Missions[id].Player_02.characterID-1);
		else
			PlayerArray.Add(0);

		EnemyArray=new Array();
		
		if(Missions[id].Enemy_01.characterID>0)
			EnemyArray.Add(Missions[id].Enemy_01.characterID-1);
		else 
			EnemyArray.Add(0);
		
		if(Missions[id].Enemy_02.characterID>0)
			EnemyArray.Add(Missions[id].Enemy_02.characterID-1);
		else
			EnemyArray.Add(0);
		
		if(Missions[id].Enemy_03.characterID>0)
			EnemyArray.Add(Missions[id].Enemy_03.characterID-1);
		else
			EnemyArray.Add(0);
		
		if(Missions[id].Enemy_04.characterID>0)
			EnemyArray.Add(Missions[id].Enemy_04.characterID-1);
		else
			EnemyArray.Add(0);
		
		if(Missions[id].Enemy_05.characterID>0)
			EnemyArray.Add(Missions[id].Enemy_05.characterID-1);
		else
			EnemyArray.Add(0);

		mainControl.CharactersVSMode=CharactersVSMode;
		mainControl.PlayerArray=PlayerArray;
		mainControl.EnemyArray=EnemyArray;
	}

	/// <summary>
	/// Uses the indices stored by CharacterSet to pick CharactersData entries, so this must run
	/// after it; each weapon ID is cast straight to WeaponStates. When slots share an index, the
	/// later slot wins: if Enemy_04 and Enemy_05 both have ID 0, entry 0 keeps Enemy_05's weapon.
	/// </summary>
	public virtual void  WeaponSet (){
		mainControl.CharactersData[int.Parse(
			PlayerArray[0].ToString())].Weapon=
			(WeaponStates)Missions[id].Player_01.weaponID;
		
		mainControl.CharactersData[int.Parse(
			PlayerArray[1].ToString())].Weapon=
			(WeaponStates)Missions[id].Player_02.weaponID;
		
		mainControl.CharactersData[int.Parse(
			EnemyArray[0].ToString())].Weapon=
			(WeaponStates)Missions[id].Enemy_01.weaponID;
		
		mainControl.CharactersData[int.Parse(
			EnemyArray[1].ToString())].Weapon=
			(WeaponStates)Missions[id].Enemy_02.weaponID;
		
		mainControl.CharactersData[int.Parse(
			EnemyArray[2].ToString())].Weapon=
			(WeaponStates)Missions[id].Enemy_03.weaponID;
		
		mainControl.CharactersData[int.Parse(
			EnemyArray[3].ToString())].Weapon=
			(WeaponStates)Missions[id].Enemy_04.weaponID;
		
		mainControl.CharactersData[int.Parse(
			EnemyArray[4].ToString())].Weapon=
			(WeaponStates)Missions[id].Enemy_05.weaponID;

	}

	//开始任务
	[ContextMenu("StartTask")]
	public virtual void  StartTask (){
		//设定地图
		loadScene.LevelName=Missions[id].missionScene;
		//保存设定
		loadScene.SceneDataSave();
		//赋予开始
		Enabled=true;
	}

	[ContextMenu("BuildCharacter")]
	public virtual void  BuildCharacter (){
		if(mainControl){
			//获取组件 AI判断 数据判断
			aiControl=(AIControl)mainControl.gameObject.GetComponent(typeof(AIControl));
			charactersDataControl=(CharactersDataControl)mainControl.gameObject.GetComponent(typeof(CharactersDataControl));
			//获取角色和武器
			mainControl.GetCharacters();
			mainControl.GetWeapons();
			//设置队伍
			CharacterSet();
			// Runs after CharacterSet has handed the team arrays to mainControl and before
			// WeaponSet writes weapons for them.
			mainControl.MainCharactersSet();
			//设置武器
			WeaponSet();
			//生成角色
			mainControl.BuildCharacters();
		}
	}

	[ContextMenu("OpenCharacterAIAndData")]
	public virtual void  OpenCharacterAIAndData (){
		// Each step is skipped when its component was not found, so calling this before
		// GetComponent or BuildCharacter only logs.
		Debug.Log("设置紧急任务的AI和角色数据");
		//AI
		if(aiControl)
			aiControl.SetAI();
		//角色数据
		if(charactersDataControl)
			charactersDataControl.DataStart();
	}

	public virtual void  Main (){}
}
