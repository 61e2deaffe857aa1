/*
 * Serializable story-mode save: an array of records, each starting with three skill points and a
 * fresh score.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SaveData_StoryMode
{
	public SaveData_StoryModeData[] SaveData_StoryModeDatas;
}

[Serializable]
public class SaveData_StoryModeData
{
	public int SkillPoint;
	public missionScore MissionScore;

	public SaveData_StoryModeData()
	{
		SkillPoint = 3;
		MissionScore = new missionScore ();
	}
}
