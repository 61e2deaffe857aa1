/*
 * Keeps play statistics in memory and copies them to and from SaveAndLoad.gameData. Per-mission
 * counters sit in ChapterNums and per-button click counts in DataStatisticDatas. Start sizes
 * ChapterNums from a mission text asset and then calls LoadAll, which also fetches SaveAndLoad.
 * Button_DataStatistics entries read and write their counts by index through
 * Load_DataStatisticDatas and Save_DataStatisticDatas.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class DataStatistics : MonoBehaviour {
	private SaveAndLoad saveAndLoad;

	[Header("※Mission类")]
	public int Mission_Logo;
	public int Mission_MainMenu;

	public chapterNum[] ChapterNums;
	
	public List<dataStatisticData> DataStatisticDatas = new List<dataStatisticData>(); 
	
	/// <summary>
	/// A new button's id is the list count before the add, so ids match list positions as long as
	/// entries are only appended.
	/// </summary>
	public virtual void AddDataStatistic(Button_DataStatistics button_DataStatistics) {
	dataStatisticData _dataStatisticData = new dataStatisticData();
	_dataStatisticData.name = button_DataStatistics.Name;
	_dataStatisticData.info = button_DataStatistics.Info;
	_dataStatisticData.button_DataStatistics = button_DataStatistics;
	_dataStatisticData.times = button_DataStatistics.Times;
	button_DataStatistics.id = DataStatisticDatas.Count;
	DataStatisticDatas.Add(_dataStatisticData);
	// saveAndLoad is set only in LoadAll, so a button that registers before LoadAll runs skips
	// this resize.
	if (saveAndLoad && saveAndLoad.gameData.MenuButtonNumStatistics.Length < DataStatisticDatas.Count)	//按钮比存档的统计位多:加长
	  Array.Resize(ref saveAndLoad.gameData.MenuButtonNumStatistics, DataStatisticDatas.Count);
	}

	public virtual void Start() {
	DontDestroyOnLoad(gameObject);


	// Only the first TextAsset found under StoryMission is used. The number of chapters is the
	// number of "&" markers, and each chapter's mission count is the number of "<" markers inside
	// its i-th {...} block.
	UnityEngine.Object[] objs = Resources.LoadAll("StoryMission", typeof(TextAsset));
	TextAsset MissionText = objs[0] as TextAsset;
	int length = Underworld.GetTextLength(MissionText.text, "&");
	ChapterNums = new chapterNum[length];
	for (int i = 0; i < length; i++)
	{
	  ChapterNums[i] = new chapterNum();
	  string info = Underworld.GetTextInfos(MissionText.text, "{", "}", i);
	  int missionCount = Underworld.GetTextLength(info, "<");
	  ChapterNums[i].missionNum = new int[missionCount];
	}

		// LoadAll needs ChapterNums sized first, because it walks those arrays to find the flat
		// save length.
		LoadAll();
	}

	/// <summary>
	/// Flattens missions chapter by chapter into one array. With chapters of 2 and 3 missions,
	/// chapter 0 goes to slots 0–1 and chapter 1 to slots 2–4. LoadAll reads the slots back in the
	/// same order. Only this method calls saveAndLoad.Save.
	/// </summary>
	public virtual void SaveAll() {
	int count = 0;

	for (int i = 0; i < ChapterNums.Length; i++)
	{
	  for (int j = 0; j < ChapterNums[i].missionNum.Length; j++ )
	  {
	    saveAndLoad.gameData.MissionNumStatistics[count] = ChapterNums[i].missionNum[j];
	    count++;
	  }
	}

	for (int i = 0; i < DataStatisticDatas.Count; i++)
	{
	  saveAndLoad.gameData.MenuButtonNumStatistics[i] = DataStatisticDatas[i].times;
	}


		saveAndLoad.Save();
	}

	public virtual void LoadAll() {
	// The first pass only counts the total missions across all chapters.
	int count = 0;

	for (int i = 0; i < ChapterNums.Length; i++)
	{
	  for (int j = 0; j < ChapterNums[i].missionNum.Length; j++)
	  {
	    count++;
	  }
	}


		saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		// Without existing save data, both arrays are created empty at the total mission count.
		if (!saveAndLoad.HasData)
		{
			saveAndLoad.gameData.MissionNumStatistics = new int[count];
			saveAndLoad.gameData.MenuButtonNumStatistics = new int[count];
		}


		count = 0;
		for (int i = 0; i < ChapterNums.Length; i++)
		{
			for (int j = 0; j < ChapterNums[i].missionNum.Length; j++)
			{
				ChapterNums[i].missionNum[j] = saveAndLoad.gameData.MissionNumStatistics[count];
				count++;
			}
		}

	// Each entry's count is also pushed to its button so the displayed Times matches the loaded
	// value.
	for (int i = 0; i < DataStatisticDatas.Count; i++)
	{
	  DataStatisticDatas[i].times = saveAndLoad.gameData.MenuButtonNumStatistics[i];
	  DataStatisticDatas[i].button_DataStatistics.Times = DataStatisticDatas[i].times;
	}
	}

	public virtual void Load_DataStatisticDatas() {

	for (int i = 0; i < DataStatisticDatas.Count; i++)
	{
	  DataStatisticDatas[i].times = saveAndLoad.gameData.MenuButtonNumStatistics[i];
	  DataStatisticDatas[i].button_DataStatistics.Times = DataStatisticDatas[i].times;
	}
	}

	/// <summary>
	/// Writes only into gameData and does not call saveAndLoad.Save.
	/// </summary>
	public virtual void Save_DataStatisticDatas() {

	for (int i = 0; i < DataStatisticDatas.Count; i++)
	{
	  saveAndLoad.gameData.MenuButtonNumStatistics[i] = DataStatisticDatas[i].times;
	}
	}
}

[Serializable]
public class chapterNum {
	
	public int[] missionNum;
}

[Serializable]
public class dataStatisticData {
	
	public string name;
	
	public string info;
	
	public Button_DataStatistics button_DataStatistics;
	
	public int times;
}
