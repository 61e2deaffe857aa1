/*
 * Holds one save as XML-serializable public fields: the initializers give a new save its values,
 * and since XmlSerializer builds the object with this constructor before reading the file, they
 * also stay in place for any field the file leaves out.
 */
using System;

//存档数据(SaveAndLoad.gameData)
[Serializable]
public class GameData
{
	public int Lv = 1;
	public int RMB;
	public int Money;
	public int PlayerID;
	public int CharacterID;
	public int PhysicalValue;
	public int UsedSkillPoint;
	public int StoryMission_ChapterID_Passed;
	public int StoryMission_MissionID_Passed;
	public string PlayerName;
	public string Account;
	public string Password;
	/// <summary>
	/// The time is taken when the object is built, so an old file that has this element overwrites
	/// it.
	/// </summary>
	public string PhysicalValueFullTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");	//新存档:体力已满
	public bool Music = true;
	public bool Audio = true;
	public int[] MissionNumStatistics;
	public int[] MenuButtonNumStatistics;
	public int[] PropsNum;
	public int[] CharactersLevel;
	public bool[] CharactersUnlock;
	public bool[] TaskDatas_finish;
	public string[] CharactersSweep;
	public float[] TaskDatas_Complete;
	public SaveData_StoryMode[] SaveData_storyMode;
	public SaveData_PropData[] SaveData_PropDatas;
	public SaveData_SweepMission SaveData_sweepMission;
	//新存档:各技能、各装备部位1阶1级
	public SaveData_Strengthen_Advanced SaveData_Skill = new SaveData_Strengthen_Advanced { Lv = new int[] { 1, 1, 1, 1 }, LvState = new int[4] };
	/// <summary>
	/// Equipment has six slots against the skills' four, each starting at Lv 1 with LvState 0.
	/// </summary>
	public SaveData_Strengthen_Advanced SaveData_Equipment = new SaveData_Strengthen_Advanced { Lv = new int[] { 1, 1, 1, 1, 1, 1 }, LvState = new int[6] };
}
