/*
 * Builds sweep missions from a text resource and keeps their states and character assignments in
 * step with a saved record, which also holds a refresh counter that grows by one per elapsed
 * interval. Start finds MainPropControl and SaveAndLoad and loads the icons, then calls
 * GetSweepMissions, which needs both of those, then RefreshTimerGet. Saved arrays line up with
 * SweepMissions by index, so the saved order must match the order of missions in the text.
 */
using UnityEngine;
using System;

[Serializable]
public class sweepMission
{
	public string name;
	public int id;
	public int level;
	[Range(0, 5)]
	[Header("0:无,1:显示,2:准备,3:正在进行,4:任务结束,5:获取奖励")]
	public int state;
	public string[] props;
	public Sprite[] propIcons;
	public int Experience;
	public int Money;
	public int CharacterNum;
	public int HasNum;
	public int[] CharacterIDs;
	public float time;
	public GameTimer timer;
	[Header("其他属性")]
	public UI_Data data;
	public UI_Button button;
	//完成界面数据
	public UI_Data performData;
	public UIButtonNext performNext;

	/// <summary>
	/// Gives one slot per CharacterNum and sets each to -1, so CharacterNum must be set first, as
	/// GetSweepMissions does.
	/// </summary>
	public virtual void CharacterIDSet()
	{
		CharacterIDs = new int[CharacterNum];
		for (int i = 0; i < CharacterNum; i++)
			CharacterIDs[i] = -1;
	}

	/// <summary>
	/// Sets state 4, activates the first object in performData and writes into its second text;
	/// NextID is set to 2 only when performNext is present.
	/// </summary>
	public virtual void Complete()
	{
		state = 4;
		if (performData != null)
		{
			performData.GameObjects[0].SetActive(true);
			performData.UI_Text[1].text = "完成！";
			if (performNext != null)
				performNext.NextID = 2;
		}
	}
}

[Serializable]
public class SaveData_SweepMission
{
	public string missionID;
	//刷新次数
	public int refreshTimes;
	//上次重置时间
	public string refreshTime;
	//状态
	public int[] states;
	//角色id
	public string[] characterIDs;
	public string[] times;
}

[Serializable]
public class SweepControl : MonoBehaviour
{
	private MainPropControl mainPropControl;
	private SaveAndLoad saveAndLoad;
	public sweepMission[] SweepMissions;
	public Sprite RMBIcon;
	public Sprite MoneyIcon;
	[Header("存储数据")]
	public GameTimer RefreshTimer;
	/// <summary>
	/// Seconds per refresh; 10800 is three hours.
	/// </summary>
	public int IntervalTime = 10800;
	public SaveData_SweepMission SaveData_sweepMission;
	/// <summary>
	/// Keeps the field non-null before Start; GetSweepMissions later replaces it with the object
	/// held by saveAndLoad.
	/// </summary>
	public SweepControl()
	{
		SaveData_sweepMission = new SaveData_SweepMission();
	}
	public virtual void Start()
	{
		DontDestroyOnLoad(gameObject);
		mainPropControl = FindObjectOfType(typeof(MainPropControl)) as MainPropControl;
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		RMBIcon = Resources.Load("钻石", typeof(Sprite)) as Sprite;
		MoneyIcon = Resources.Load("游戏币", typeof(Sprite)) as Sprite;
		GetSweepMissions();
		RefreshTimerGet();
	}
	public virtual void RefreshTimerGet()
	{
		DateTime dateTime = DateTime.Now;
		int refreshCount = 0;
		// Catch-up runs only when the saved time is not in the future; otherwise no timer is
		// scheduled here.
		if (Underworld.TimeToOperator(SaveData_sweepMission.refreshTime, "<=", dateTime.ToString("yyyy-MM-dd HH:mm:ss")))
		{
			refreshCount = Underworld.RealTimeTimes(SaveData_sweepMission.refreshTime, dateTime.ToString("yyyy-MM-dd HH:mm:ss"), "秒", IntervalTime);
			int remainingSeconds = IntervalTime - Underworld.RealTimeR(SaveData_sweepMission.refreshTime, dateTime.ToString("yyyy-MM-dd HH:mm:ss"), "秒", IntervalTime);
			Debug.Log("更新了 <color=yellow>" + refreshCount + "</color>次 " + remainingSeconds + " 秒");
			SaveData_sweepMission.refreshTimes = SaveData_sweepMission.refreshTimes + refreshCount;
			// The saved time advances by whole intervals only, e.g. a count of 2 moves it 21600
			// seconds later, so leftover time is kept for the timer below.
			SaveData_sweepMission.refreshTime = DateTime.Parse(SaveData_sweepMission.refreshTime).AddSeconds(refreshCount * IntervalTime).ToString("yyyy-MM-dd HH:mm:ss");
			// The timer runs AddRefreshTimes, which then reschedules itself.
			RefreshTimer = Underworld.SetSecondTimer("扫荡次数刷新时间", remainingSeconds, new UnityEngine.Events.UnityAction(AddRefreshTimes));
		}
	}
	public virtual void AddRefreshTimes()
	{
		SaveData_sweepMission.refreshTimes = SaveData_sweepMission.refreshTimes + 1;
		SaveData_sweepMission.refreshTime = DateTime.Parse(SaveData_sweepMission.refreshTime).AddSeconds(IntervalTime).ToString("yyyy-MM-dd HH:mm:ss");
		// Re-arms for a full interval each time it fires, forming a repeating chain.
		RefreshTimer = Underworld.SetSecondTimer("体力恢复", IntervalTime, new UnityEngine.Events.UnityAction(AddRefreshTimes));
	}
	/// <summary>
	/// Resets the refresh clock to now and saves; saveAndLoad is only found in Start.
	/// </summary>
	[ContextMenu("RefreshTimerSet")]
	public virtual void RefreshTimerSet()
	{
		DateTime dateTime = DateTime.Now;
		SaveData_sweepMission.refreshTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
		saveAndLoad.Save();
	}
	/// <summary>
	/// Requires saved arrays at least as long as SweepMissions; CharacterIDs {-1, -1} are stored as
	/// "@-1#@-1#".
	/// </summary>
	public virtual void SaveData_sweepMissionSetData()
	{
		int i = 0;
		while (i < SweepMissions.Length)
		{
			SaveData_sweepMission.states[i] = SweepMissions[i].state;
			SaveData_sweepMission.characterIDs[i] = string.Empty;
			int k = 0;
			while (k < SweepMissions[i].CharacterIDs.Length)
			{
				SaveData_sweepMission.characterIDs[i] = SaveData_sweepMission.characterIDs[i] + "@" + SweepMissions[i].CharacterIDs[k] + "#";
				k++;
			}
			i++;
		}
	}
	public virtual void SaveData_sweepMissionGetData()
	{
		int i = 0;
		while (i < SweepMissions.Length)
		{
			SweepMissions[i].state = SaveData_sweepMission.states[i];
			int k = 0;
			while (k < SweepMissions[i].CharacterIDs.Length)
			{
				// Reads the k-th stored id back; int.Parse throws if the string holds fewer ids
				// than CharacterIDs has slots.
				SweepMissions[i].CharacterIDs[k] = int.Parse(Underworld.GetTextInfos(SaveData_sweepMission.characterIDs[i], "@", "#", k));
				k++;
			}
			i++;
		}
	}
	public virtual void GetSweepMissions()
	{
		// Only the first TextAsset found is used; each "{...}" block becomes one mission.
		UnityEngine.Object[] gameTextFile = Resources.LoadAll("SweepMission", typeof(TextAsset));
		TextAsset itemText = gameTextFile[0] as TextAsset;
		string GameString = itemText.text;
		int missionNum = Underworld.GetTextLength(GameString, "{");
		SweepMissions = new sweepMission[missionNum];
		int i = 0;
		while (i < missionNum)
		{
			string GameObjectInfo = Underworld.GetTextInfos(GameString, "{", "}", i);
			SweepMissions[i] = new sweepMission();
			// The first two "@...#" pieces give name and level; props follow ">", experience and
			// money follow "》", character count follows "[", time follows "(".
			SweepMissions[i].name = Underworld.GetTextInfos(GameObjectInfo, "@", "#", 0);
			SweepMissions[i].id = i;
			SweepMissions[i].level = int.Parse(Underworld.GetTextInfos(GameObjectInfo, "@", "#", 1));
			int propCount = Underworld.GetTextLength(GameObjectInfo, ">");
			SweepMissions[i].props = new string[propCount];
			SweepMissions[i].propIcons = new Sprite[propCount];
			int j = 0;
			while (j < propCount)
			{
				SweepMissions[i].props[j] = Underworld.GetTextInfos(GameObjectInfo, ">", "#", j);
				int k = 0;
				while (k < mainPropControl.PropsSet.Length)
				{
					// The last matching entry in PropsSet wins; a prop with no match keeps a null
					// icon unless it is 钻石.
					if (SweepMissions[i].props[j] == mainPropControl.PropsSet[k].Name)
					{
						SweepMissions[i].propIcons[j] = mainPropControl.PropsSet[k].Icon;
					}
					k++;
				}
				if (SweepMissions[i].props[j] == "钻石")
				{
					SweepMissions[i].propIcons[j] = RMBIcon;
				}
				j++;
			}
			SweepMissions[i].Experience = int.Parse(Underworld.GetTextInfos(GameObjectInfo, "》", "#", 0));
			SweepMissions[i].Money = int.Parse(Underworld.GetTextInfos(GameObjectInfo, "》", "#", 1));
			SweepMissions[i].CharacterNum = int.Parse(Underworld.GetTextInfos(GameObjectInfo, "[", "#", 0));
			SweepMissions[i].CharacterIDSet();
			SweepMissions[i].time = float.Parse(Underworld.GetTextInfos(GameObjectInfo, "(", "#", 0));
			i++;
		}
		SaveData_sweepMission = saveAndLoad.gameData.SaveData_sweepMission;
		// With no save, the record starts with refreshTimes 1 and time now, and its arrays are
		// filled from the fresh missions (state 0, ids -1) before being read back below.
		if (!saveAndLoad.HasData)
		{
			SaveData_sweepMission.refreshTimes = 1;
			DateTime dateTime = DateTime.Now;
			SaveData_sweepMission.refreshTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
			SaveData_sweepMission.states = new int[missionNum];
			SaveData_sweepMission.characterIDs = new string[missionNum];
			SaveData_sweepMission.times = new string[missionNum];
			SaveData_sweepMissionSetData();
		}
		SaveData_sweepMissionGetData();
	}

	public virtual void Main()
	{
	}
}
