/*
 * Serializable story-mode data: chapters list missions, each naming a scene, two player and five
 * enemy loadouts by character and weapon ID, and achievement goals stored as operator and value
 * strings, plus a score record for results.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class storyMissions{
	public string chapterName;
	public string missionInfo;
	public mission_Datas[] _missions;
	public string SceneName;

	public storyMissions (){}
}

[Serializable]
public class mission_Datas
{
	public string missionName;//名称
	public string missionInfo;
	public Sprite missionMap;//地图图标
	public string missionScene;//地图名称
	public Vector2 missionPvE;//人机对战数量
	public mission_CharacterDatas Player_01;
	public mission_CharacterDatas Player_02;
	public mission_CharacterDatas Enemy_01;
	public mission_CharacterDatas Enemy_02;
	public mission_CharacterDatas Enemy_03;
	public mission_CharacterDatas Enemy_04;
	public mission_CharacterDatas Enemy_05;

	[Header("每关任务")]
	public achievementDatas[] AchievementData;

	public mission_Datas (){
		// Allocates three slots whose elements start null, since achievementDatas is a class.
		AchievementData = new achievementDatas[3];
	}
}

[Serializable]
public class mission_CharacterDatas
{
	public int characterID;//人物预制体
	public int weaponID;//武器预制体
	public string prop_A;//道具
	public string prop_B;//道具
	public string prop_C;//道具
	public string AI;
	
	public mission_CharacterDatas (){
		
	}
}

[Serializable]
public class achievementDatas {
	public string achievementName;
	/// <summary>
	/// The @ prefix lets the C# keyword operator serve as a field name.
	/// </summary>
	public string @operator;
	public string value;
	public string valueName;
	public bool Get;

	public achievementDatas (){}
}


[Serializable]
public class missionScore{
	public string score;
	public int time;
	public int combos;
	public int healthy;
	public int skillPoint;
	public bool[] tasks;

	public missionScore (){
		// Three flags, all false, the same count as a mission's three achievement slots.
		tasks = new bool[3];
	}
}
