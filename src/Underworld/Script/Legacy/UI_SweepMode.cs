/*
 * Drives the sweep-mission screen by cloning template UI objects for the mission list, each
 * mission's character slots, the character roster and the running missions, then polling button
 * and slot flags every frame in Update. Missions come from sweepControl.SweepMissions, and
 * SweepMissions, SweepMissionsObj and MissionCharacterData are built in the same order, so one
 * list index addresses all three. Start has to run the builders before loading or refreshing,
 * because every later step indexes the objects they create. A selected mission gets state 2 and a
 * started one state 3. States 3 and 4 appear in the running list, and state 5 is set once the
 * reward is taken. Which missions are shown is saved as "@index#" tokens in
 * SaveData_sweepMission.missionID, and end times are saved as formatted strings in
 * SaveData_sweepMission.times.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[System.Serializable]
[AddComponentMenu("Underworld/MainMenu/UI_SweepMode")]
public class UI_SweepMode : MonoBehaviour
{
	/// <summary>
	/// Found once in Start with FindObjectOfType; every other method assumes these lookups
	/// succeeded.
	/// </summary>
	private MainCharacterControl mainCharacterControl;
	private MainPropControl mainPropControl;
	private SweepControl sweepControl;
	private SaveAndLoad saveAndLoad;
	
	[Header("任务列表")]
	public List<sweepMission> SweepMissions;			//全部的扫荡任务(读取)
	public GameObject missionObj_Temp;						//扫荡任务按钮的模板
	/// <summary>
	/// Parallel to SweepMissions by index; DestroyMission removes from both together.
	/// </summary>
	private List<GameObject> SweepMissionsObj;			//扫荡任务按钮组
	
	[Header("任务列表")]
	public UI_Button RefreshButton;					//刷新任务列表
	public Text RefreshInfo;							//刷新的次数，刷新的时间
	
	[Header("任务详情")]
	public int SelectMissionID;							//选择的扫荡任务ID
	public GameObject CharacterMainSlot_Temp;		//负责显示该任务的主人物槽的模板
	public GameObject CharacterSlotObj_Temp;		//人物槽的模板
	public Sprite CharacterIconTemp;						//带出角色的头像
	
	public UI_Data MissionInfoMainData;							//UI的显示数据
	/// <summary>
	/// One entry per listed mission, each with five slots, kept index-aligned with SweepMissions.
	/// </summary>
	private List<missionCharacterData> MissionCharacterData;		//主人物槽的分支
	
	[Header("角色列表")]
	public GameObject CharacterObj_Temp;			//角色UI的模板
	/// <summary>
	/// These three arrays are indexed by position in mainCharacterControl.CharactersSet, which is
	/// the same number stored in a mission's CharacterIDs.
	/// </summary>
	private GameObject[] CharacterObjs;							//角色按钮组
	private UI_Data[] CharacterDatas;							//角色按钮的显示数据
	private UI_DragUp[] CharacterDragUps;						//角色的下拉框
	
	[Header("正在执行的任务")]
	public int PerformMissionSelectID;							//当前执行的扫荡任务
	public GameObject PerformMissionObj_Temp;		//扫荡任务模板
	/// <summary>
	/// One per entry of sweepControl.SweepMissions; entries are only hidden, never removed, so the
	/// indices stay fixed.
	/// </summary>
	private GameObject[] PerformMissionObjs;					//扫荡任务按钮组
	private UI_Data[] PerformMissionDatas;						//扫荡任务的显示数据
	private UI_Button[] PerformMissionButtons;					//扫荡任务的按钮的数据
	
	[Header("正在执行的任务详情")]
	public UI_Data PerformMissionInfo;				//选择扫荡任务信息的显示数据
	public GameObject PerformMissionCharacter_Temp;	//正在执行任务的人物槽的模板
	/// <summary>
	/// A fixed set of five slots, reused for whichever running mission is selected.
	/// </summary>
	private GameObject[] PerformMissionCharacters;				//正在执行任务的人物组
	private UI_Data[] PerformMissionCharacterData;				//正在执行任务的人物的显示数据
	public GameObject PerformMissionInfo_Obj;					//正在执行任务的详情物体
	
	[Header("出发")]
	public Button Button_StartSweep;					//扫荡任务的出发按钮
	
	[Header("任务完成")]
	public UI_Data CompleteData;							//扫荡任务完成的数据
	public UI_Button Button_GetReward;						//领取奖励的按钮
	public GameObject CompleteTag;							//完成的标志
	
	public void Start ()
	{
		mainCharacterControl = (MainCharacterControl)FindObjectOfType(typeof(MainCharacterControl));
		mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
		sweepControl = (SweepControl)FindObjectOfType(typeof(SweepControl));
		saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		
		// Builders come first because the loading and refresh steps below index the objects they
		// create.
		CreateAllMissions_Start();	//创建全部的扫荡任务
		MissionInfo_Start();			//创建任务信息的UI
		CharacterSet_Start();			//创建人物槽的UI
		PerformMission_Start();		//创建执行扫荡任务的UI
		CreatePerformMission();		//创建或显示执行的扫荡任务
		PerformMissionInfo_Start();	//创建执行扫荡的任务信息
		// Drops missions already started (state 3 or higher) from the selectable lists before
		// their visibility is restored.
		AllMissions_LoadData();
		Time_Start();
		
		// Without saved data, a fresh random set is shown; otherwise the saved set is shown again.
		if(!saveAndLoad.HasData)//如果没有数据，则刷新
		{
			AllMissions_Refresh();
		}else{//读取数据
			// Hide everything first, so only the saved indices end up visible.
			for(int i = 0; i < SweepMissionsObj.Count; i++)
				SweepMissionsObj[i].SetActive(false);
			
			// missionID is written as "@i#" per visible button, e.g. "@1#@3#" after indices 1 and
			// 3 were shown, and is read back here with the same markers.
			int shownCount = Underworld.GetTextLength(sweepControl.SaveData_sweepMission.missionID,"@");
			for(int i = 0; i < shownCount; i++)
			{
				int id = int.Parse(Underworld.GetTextInfos(sweepControl.SaveData_sweepMission.missionID,"@","#",i));
				// The saved value is a button index into SweepMissionsObj, as written by
				// AllMissions_Refresh and SelectMission_Refresh.
				SweepMissionsObj[id].SetActive(true);
			}
		}
	}
	
	public void Update ()
	{	
		int i,a;
		// Shows the free-refresh countdown and the remaining free refreshes, but only while a
		// refresh timer exists.
		if(sweepControl.RefreshTimer)
			RefreshInfo.text =	"剩余 "+		//显示可刷新次数和免费刷新时间
				Underworld.SecToTime(sweepControl.RefreshTimer.lerpSecond)+	//显示时间
				"免费刷新 "+ sweepControl.SaveData_sweepMission.refreshTimes+ " 次";	//显示次数
		
		//在有免费次数的时候点击刷新按钮，刷新扫荡任务
		if(RefreshButton.Pressed)
		{
			// Each Pressed flag is cleared as soon as it is read, so one click is handled once.
			RefreshButton.Pressed = false;
			
			// With no refreshes left, only the wait message is shown; the check below then fails,
			// so nothing refreshes.
			if(sweepControl.SaveData_sweepMission.refreshTimes <= 0)
				Underworld.DebugText("您需要等待 <color=yellow>"+Underworld.SecToTime(sweepControl.RefreshTimer.lerpSecond)+"</color> 后才能再次刷新",3);
			
			// Example: with refreshTimes at 1, it drops to 0, the list is redrawn, and the message
			// reports 0 left.
			if(sweepControl.SaveData_sweepMission.refreshTimes > 0)
			{
				sweepControl.SaveData_sweepMission.refreshTimes -- ;
				AllMissions_Refresh();	//刷新全部的扫荡任务
				Underworld.DebugText("刷新了一次,还可以再刷新 <color=yellow>"+
					sweepControl.SaveData_sweepMission.refreshTimes + "</color> 次",3);
			}
		}
		
		for(i = 0; i < SweepMissions.Count; i++)
		{
			if(SweepMissions[i].button.Pressed)//点击扫荡任务
			{
				SweepMissions[i].button.Pressed = false;
				// The list index i becomes the selection, and everything else in this frame uses
				// it.
				SelectMissionID = i;
				MissionInfo_Set();	//设置任务信息的UI
				// Re-evaluates the start button against this mission's filled-slot count.
				StartSweep_Set(SweepMissions[SelectMissionID].CharacterNum,SweepMissions[SelectMissionID].HasNum);
				// State 2 marks the mission as chosen but not started; the state is written to
				// save data right away.
				SweepMissions[SelectMissionID].state = 2;	//选择了任务，但未出发
				sweepControl.SaveData_sweepMissionSetData();
			}
			
			// The completion tag shows while any listed mission has state 4.
			if(SweepMissions[i].state == 4)
				CompleteTag.SetActive(true);
		}
		
		// Removing missions can leave SelectMissionID past the end, so it falls back to 0 and the
		// slot handling waits for the next frame.
		if(SelectMissionID >= MissionCharacterData.Count)
			SelectMissionID = 0;
		else{
		
		//人物槽
		for(i = 0; i < MissionCharacterData[SelectMissionID].CharacterState.Length; i++)//人物槽状态
		{
			// A slot's EventDone flags a changed choice. CharacterSet reads the slot's new icon to
			// decide which character was picked.
			if(MissionCharacterData[SelectMissionID].CharacterState[i].Done)//有角色被选择了
			{
				MissionCharacterData[SelectMissionID].CharacterState[i].Done = false;
				CharacterSet(i);
				StartSweep_Set(SweepMissions[SelectMissionID].CharacterNum,SweepMissions[SelectMissionID].HasNum);
			}
		}
		
		for(i = 0; i < MissionCharacterData[SelectMissionID].CharacterButton.Length; i++)//拖拽角色信息
		{
			// Pressing a filled slot empties it. HasNum drops only when the slot held a character
			// (id at least 0), so HasNum keeps counting filled slots.
			if(MissionCharacterData[SelectMissionID].CharacterButton[i].Pressed)//删除出征角色
			{
				MissionCharacterData[SelectMissionID].CharacterButton[i].Pressed = false;
				if(SweepMissions[SelectMissionID].CharacterIDs[i] >= 0)//槽里有角色才减少人数
				{
					SweepMissions[SelectMissionID].CharacterIDs[i] = -1;
					sweepControl.SaveData_sweepMissionSetData();
					SweepMissions[SelectMissionID].HasNum--;
				}
				StartSweep_Set(SweepMissions[SelectMissionID].CharacterNum,SweepMissions[SelectMissionID].HasNum);
			}
		}}
		// The tag is hidden here and shown again only if a running mission below has state 4, so
		// that loop decides how the frame ends.
		CompleteTag.SetActive(false);
		
		//正在进行的扫荡任务
		for(i = 0; i < PerformMissionDatas.Length; i++)//任务倒计时
		{
			// Only visible running missions that have a timer get their countdown text updated.
			if(PerformMissionObjs[i].activeSelf && sweepControl.SweepMissions[i].timer)//执行的任务，有倒计时器,
			{
				PerformMissionDatas[i].UI_Text[1].text = Underworld.SecToTime(sweepControl.SweepMissions[i].timer.lerpSecond);
			}
			
			if(sweepControl.SweepMissions[i].state == 4)
				CompleteTag.SetActive(true);
		}
		
		for(i = 0; i < PerformMissionButtons.Length; i++)//任务完成与否
		{
			// Selecting a running mission fills both its detail panel and its reward window.
			if(PerformMissionButtons[i].Pressed)//选择执行中的扫荡任务
			{
				PerformMissionButtons[i].Pressed = false;
				PerformMissionSelectID = i;
				PerformMissionInfo_Set();
				SweepMissionComplete_Set();
			}
		}
		
		// Keeps the detail countdown live while the panel is open.
		if(PerformMissionInfo_Obj.activeSelf && sweepControl.SweepMissions[PerformMissionSelectID].timer)//执行中的扫荡任务的详情(倒计时)
		{
			PerformMissionInfo.UI_Text[4].text = Underworld.SecToTime(sweepControl.SweepMissions[PerformMissionSelectID].timer.lerpSecond);
		}
		
		if(Button_GetReward.Pressed)//完成扫荡任务，领取奖励
		{
			Button_GetReward.Pressed = false;
			// Taking the reward hides the running entry and sets state 5, so CreatePerformMission
			// will no longer show it.
			PerformMissionObjs[PerformMissionSelectID].SetActive(false);
			sweepControl.SweepMissions[PerformMissionSelectID].state = 5;
			
			// Must run before the loop below, which resets CharacterIDs to -1; CharacterSet_Over
			// indexes characters with those ids.
			CharacterSet_Over();
			
			Debug.Log("领取了奖励");
			
			// Each stored character index frees its matching roster drag-up so the character can
			// be chosen again, and the id is then set back to -1.
			for(i = 0; i < sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs.Length; i++)//清空有关的角色
			{
				for(a = 0; a < CharacterDragUps.Length; a ++)
				{
					if(sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs[i] == a)
					{
						CharacterDragUps[a].Clear();//设置为可选择
						sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs[i] = -1;
					}
				}
			}
			sweepControl.SaveData_sweepMissionSetData();
			
			// Each reward prop name is matched against PropsSet names. A match raises the
			// in-memory count and copies it into gameData.PropsNum. A prop named "钻石" also adds
			// one to RMB.
			for(i = 0; i < sweepControl.SweepMissions[PerformMissionSelectID].props.Length; i++)//增加道具
			{
				for(a = 0; a < mainPropControl.PropsSet.Length; a ++)
				{
					if(sweepControl.SweepMissions[PerformMissionSelectID].props[i] == mainPropControl.PropsSet[a].Name)
						saveAndLoad.gameData.PropsNum[a] = ++mainPropControl.PropsSet[a].Num;
				}
				
				if(sweepControl.SweepMissions[PerformMissionSelectID].props[i] == "钻石")
					saveAndLoad.gameData.RMB ++;
			}
			// Coins are added after the props, and the single Save stores both.
			saveAndLoad.gameData.Money += sweepControl.SweepMissions[PerformMissionSelectID].Money;
			saveAndLoad.Save();
		}
	}
	
	//创建全部的扫荡任务(根据预置生成模板)
	public void CreateAllMissions_Start ()
	{
		// Makes one list button per mission from the template, under the template's own parent.
		int missionCount = sweepControl.SweepMissions.Length;
		SweepMissionsObj = new List<GameObject>();
		
		for(int i = 0 ; i < missionCount ; i ++)
		{
			// Adds the entry that sweepControl holds, so later field assignments are seen through
			// both arrays.
			SweepMissions.Add(sweepControl.SweepMissions[i]);//复制扫荡任务
			
			//创建按钮
			GameObject MissionObj = (GameObject)Instantiate(missionObj_Temp);
			MissionObj.transform.SetParent(missionObj_Temp.transform.parent);	//使该物体放在任务栏的同节点中
			Underworld.TransformReset(MissionObj.transform);
			MissionObj.name = SweepMissions[i].name;
			SweepMissionsObj.Add(MissionObj);
			
			//设置数据
			SweepMissions[i].data = (UI_Data)SweepMissionsObj[i].GetComponent(typeof(UI_Data));	//获取界面数据
			// The template's UI_Data must have at least two images and three texts.
			SweepMissions[i].data.UI_Image[0].sprite = SweepMissions[i].propIcons[0];
			SweepMissions[i].data.UI_Image[1].sprite = SweepMissions[i].propIcons[1];
			
			SweepMissions[i].data.UI_Text[0].text = SweepMissions[i].name;
			SweepMissions[i].data.UI_Text[1].text = "人数： "+ SweepMissions[i].CharacterNum;
			SweepMissions[i].data.UI_Text[2].text = SweepMissions[i].time + "min";
			
			//设置按钮
			SweepMissions[i].button = (UI_Button)SweepMissionsObj[i].GetComponent(typeof(UI_Button));
		}Destroy(missionObj_Temp);
	}
	
	public void AllMissions_LoadData()
	{
		// Started missions are matched by id against their position in sweepControl's array,
		// because list positions shift as entries are removed.
		for(int i = 0; i < sweepControl.SweepMissions.Length; i++)
		{
			if(sweepControl.SweepMissions[i].state >= 3)
			{
				for(int k = 0 ; k < SweepMissions.Count; k ++)
				{
					if(SweepMissions[k].id == i)
					{
						DestroyMission(k);
					}
				}
			}
		}
	}
	
	public void DestroyMission(int id)
	{
		// id is a list index. All three parallel lists lose that entry together, so they stay
		// aligned and every later entry moves down by one. Running-mission objects are not
		// touched.
		SweepMissions.RemoveAt(id);
		Destroy(SweepMissionsObj[id]);
		SweepMissionsObj.RemoveAt(id);
		Destroy(MissionCharacterData[id].CharacterMainSlot);
		MissionCharacterData.RemoveAt(id);
		
		Debug.Log ("删除了当前的任务");
	}
	
	//UI刷新
	public void UI_MissionRefresh ()
	{
		int i,a;
		
		// Unassigns every slot of every listed mission: frees each roster drag-up that was taken,
		// resets the ids to -1 and sets HasNum to 0.
		for(i = 0 ; i < SweepMissions.Count ; i ++)
		{
			for(a = 0; a < SweepMissions[i].CharacterIDs.Length; a ++)
			{
				if(SweepMissions[i].CharacterIDs[a] >= 0)
				{
					CharacterDragUps[SweepMissions[i].CharacterIDs[a]].Clear();
					SweepMissions[i].CharacterIDs[a] = -1;
				}
			}SweepMissions[i].HasNum = 0;
		}
		
		for(i = 0 ; i < MissionCharacterData.Count ; i ++)
		{
			for(a = 0; a < MissionCharacterData[i].CharacterSlot.Length; a ++)
				MissionCharacterData[i].CharacterDropDowns[a].Clear();
		}
		
		// No slot is filled after the reset, so starting is disabled.
		Button_StartSweep.interactable = false;
	}
	
	//刷新扫荡任务列表
	public void AllMissions_Refresh ()
	{
		// Picks up to four distinct random indices and shows only those buttons.
		int i,k,id;
		
		List<int> Ids = new List<int>();
		int shownCount = SweepMissions.Count;
		// With fewer than four missions, all of them are picked; e.g. with two missions, both are
		// shown.
		if(shownCount > 4)	shownCount = 4;
		for(i = 0; i < shownCount; i ++)
		{
			// The integer Random.Range excludes its upper bound, so the result is always a valid
			// list index.
			id = UnityEngine.Random.Range(0,SweepMissions.Count);//随机选择4个
			
			for(k = 0; k < Ids.Count; k ++)//去掉重复的
			{
				if(id == Ids[k])
				{
					// A duplicate restarts the whole pick. Setting i to -1 lets the loop's
					// increment bring it back to 0, and Ids is emptied.
					i = -1;//重新判断
					Ids = new List<int>();
				}
			}
			
			// Skipped on the pass that hit a duplicate, because i is -1 there.
			if(i >= 0)
				Ids.Add(id);
		}
		
		for(i = 0; i < SweepMissions.Count; i++)//关闭所有
		{
			SweepMissionsObj[i].SetActive(false);
			
			for(k = 0; k < Ids.Count; k ++)
			{
				if(i == Ids[k])
					SweepMissionsObj[i].SetActive(true);
			}
		}
		
		// Rebuilds the saved set from what is visible, e.g. visible indices 0 and 2 give "@0#@2#".
		sweepControl.SaveData_sweepMission.missionID = "";
		for(i = 0; i < SweepMissionsObj.Count; i++)
		{
			if(SweepMissionsObj[i].activeSelf)
				sweepControl.SaveData_sweepMission.missionID += "@"+i+"#";
		}
		
		saveAndLoad.Save();
	}
	
	//剔除意外关闭的扫荡项目，尽可能保持当前选中的扫荡任务不变
	public void SelectMission_Refresh ()
	{
		// Called after a started mission has been removed. It shows one randomly chosen hidden
		// button, so the list keeps the same number of entries.
		int i,k;
		List<int> Ids = new List<int>();
		for(i = 0; i < SweepMissionsObj.Count; i++)
		{
			if(!SweepMissionsObj[i].activeSelf)
				Ids.Add(i);
		}
		
		// If every button is already visible, nothing new is shown.
		if(Ids.Count > 0)
		{
			k = UnityEngine.Random.Range(0,Ids.Count);
			SweepMissionsObj[Ids[k]].SetActive(true);
		}
		
		// Only missionID is updated here; SweepBegin saves right after this call.
		sweepControl.SaveData_sweepMission.missionID = "";
		for(i = 0; i < SweepMissionsObj.Count; i++)
		{
			if(SweepMissionsObj[i].activeSelf)
				sweepControl.SaveData_sweepMission.missionID += "@"+i+"#";
		}
		
	}
	
	//任务信息的UI
	public void MissionInfo_Start ()
	{
		// Builds one slot panel per listed mission, in the same order as SweepMissions.
		MissionCharacterData = new List<missionCharacterData>();
		for(int i = 0; i < SweepMissions.Count; i++)
		{
			missionCharacterData data = new missionCharacterData();
				// Every mission gets exactly five slots; a mission's CharacterNum decides how many
				// are shown.
				data.CharacterSlotObj = new GameObject[5];
				data.CharacterSlot = new UI_Data[5];
				data.CharacterButton = new UI_Button[5];
				data.CharacterDropDowns = new UI_DropDown[5];
				data.CharacterState = new EventDone[5];
				
				data.CharacterMainSlot = (GameObject)Instantiate(CharacterMainSlot_Temp);
				data.CharacterMainSlot.name = SweepMissions[i].name +"_角色槽";
				data.CharacterMainSlot.transform.SetParent(CharacterMainSlot_Temp.transform.parent);	//使该物体放在任务栏的同节点中
				Underworld.TransformReset(data.CharacterMainSlot.transform);
			MissionCharacterData.Add(data);
			
			for(int k = 0; k < 5; k ++)
			{
				// The slots are parented under this mission's main slot, so hiding the main slot
				// hides all five.
				MissionCharacterData[i].CharacterSlotObj[k] = (GameObject)Instantiate(CharacterSlotObj_Temp);
				MissionCharacterData[i].CharacterSlotObj[k].name = "角色槽_"+(k+1);
				MissionCharacterData[i].CharacterSlotObj[k].transform.SetParent(MissionCharacterData[i].CharacterMainSlot.transform);	//使该物体放在任务栏的同节点中
				Underworld.TransformReset(MissionCharacterData[i].CharacterSlotObj[k].transform);
				
				MissionCharacterData[i].CharacterSlot[k] = (UI_Data)MissionCharacterData[i].CharacterSlotObj[k].GetComponent(typeof(UI_Data));
				MissionCharacterData[i].CharacterButton[k] = (UI_Button)MissionCharacterData[i].CharacterSlotObj[k].GetComponent(typeof(UI_Button));
				// The dropdown sits on a child object, so it is found with GetComponentInChildren.
				MissionCharacterData[i].CharacterDropDowns[k] = (UI_DropDown)MissionCharacterData[i].CharacterSlotObj[k].GetComponentInChildren(typeof(UI_DropDown));
				MissionCharacterData[i].CharacterState[k] = (EventDone)MissionCharacterData[i].CharacterSlotObj[k].GetComponent(typeof(EventDone));
			}
		}
		// Both templates are removed once every panel has its own copies.
		Destroy(CharacterMainSlot_Temp);
		Destroy(CharacterSlotObj_Temp);
	}
	
	//设置任务信息
	public void MissionInfo_Set ()
	{
		int i;
		// Hides every mission's panel, then shows only the selected one.
		for(i = 0; i < SweepMissions.Count; i ++)
			MissionCharacterData[i].CharacterMainSlot.SetActive(false);
		MissionCharacterData[SelectMissionID].CharacterMainSlot.SetActive(true);	//信息全部关闭，只显示需要的
		
		// Hides all five slots, then reopens just the first CharacterNum of them.
		for(i = 0; i < 5; i ++)		//全部人物槽关闭
			MissionCharacterData[SelectMissionID].CharacterSlotObj[i].SetActive(false);
		
		//开启显示的人物槽
		for(i = 0; i < SweepMissions[SelectMissionID].CharacterNum; i ++)
		{
			MissionCharacterData[SelectMissionID].CharacterSlotObj[i].SetActive(true);
			
			//扫描是否有已经出征的角色，展示其信息
			int CharacterID = SweepMissions[SelectMissionID].CharacterIDs[i];
			// An id of -1 marks an empty slot, which gets the placeholder icon; any other id
			// selects that character's icon.
			if(CharacterID >= 0)
			{
				MissionCharacterData[SelectMissionID].CharacterSlot[i].UI_Image[0].sprite = mainCharacterControl.CharactersSet[CharacterID].Icon;
			}else{
				MissionCharacterData[SelectMissionID].CharacterSlot[i].UI_Image[0].sprite = CharacterIconTemp;	//设置初始化的头像
			}
		}
		
		MissionInfoMainData.UI_Image[0].sprite = SweepMissions[SelectMissionID].propIcons[0];
		MissionInfoMainData.UI_Image[1].sprite = SweepMissions[SelectMissionID].propIcons[1];
		
		// Fills in the selected mission's experience, coin and time rewards.
		MissionInfoMainData.UI_Text[0].text = "<b>奖励的经验：</b> "+ SweepMissions[SelectMissionID].Experience;
		MissionInfoMainData.UI_Text[1].text = "<b>奖励的金币：</b> "+ SweepMissions[SelectMissionID].Money;
		MissionInfoMainData.UI_Text[2].text = "<b>所需要的时间：</b> "+ SweepMissions[SelectMissionID].time + "min";
	}
	
	public void CharacterSet_Start ()
	{
		// Builds one roster entry per character, in CharactersSet order, so the roster index
		// equals the character index.
		int characterCount = mainCharacterControl.CharactersSet.Length;
		CharacterObjs = new GameObject[characterCount];
		CharacterDatas = new UI_Data[characterCount];
		CharacterDragUps = new UI_DragUp[characterCount];
		
		for(int i = 0; i < characterCount; i ++)
		{
			CharacterObjs[i] = (GameObject)Instantiate(CharacterObj_Temp);
			CharacterObjs[i].transform.SetParent(CharacterObj_Temp.transform.parent);
			Underworld.TransformReset(CharacterObjs[i].transform);
			CharacterObjs[i].name = mainCharacterControl.CharactersSet[i].Name;
			
			CharacterDatas[i] = (UI_Data)CharacterObjs[i].GetComponent(typeof(UI_Data));
			CharacterDatas[i].UI_Image[0].sprite = mainCharacterControl.CharactersSet[i].Icon;
			CharacterDatas[i].UI_Text[0].text = "Lv "+mainCharacterControl.CharactersSet[i].Level;
			
			CharacterDragUps[i] = (UI_DragUp)CharacterObjs[i].GetComponentInChildren(typeof(UI_DragUp));
		}Destroy(CharacterObj_Temp);
		
		// Any character already stored in any mission's CharacterIDs has its drag-up disabled so
		// it can't be picked twice. An id of -1 matches no roster entry.
		for(int i = 0; i < sweepControl.SweepMissions.Length; i ++)
		{
			for(int k = 0; k < sweepControl.SweepMissions[i].CharacterIDs.Length; k ++)
			{
				for(int t = 0; t < CharacterDragUps.Length; t ++)
				{
					if(sweepControl.SweepMissions[i].CharacterIDs[k] == t)
						CharacterDragUps[t].Disabled();
				}
			}
		}
	}
	
	//刷新UI显示的人物
	public void CharacterSet_Refresh ()
	{
		// Shows every roster entry, then hides characters whose Sweep value is "未编队".
		for(int i = 0; i < mainCharacterControl.CharactersSet.Length; i ++)
		{
			CharacterObjs[i].SetActive(true);
			if(mainCharacterControl.CharactersSet[i].Sweep == "未编队")
				CharacterObjs[i].SetActive(false);
		}
	}
	
	//有人出发
	public void CharacterSet_Begin()
	{
		// Marks each assigned character as "已出征", both on the runtime character and in gameData,
		// so the state survives a save.
		for(int i = 0; i < SweepMissions[SelectMissionID].CharacterIDs.Length; i ++)
		{
			mainCharacterControl.CharactersSet[(SweepMissions[SelectMissionID].CharacterIDs[i])].Sweep = "已出征";
			saveAndLoad.gameData.CharactersSweep[(SweepMissions[SelectMissionID].CharacterIDs[i])] = "已出征";
		}
	}
	
	//完成的人
	public void CharacterSet_Over()
	{
		// Sets the running mission's characters back to "已编队" in both places; it reads
		// CharacterIDs, so the ids must still be set.
		for(int i = 0; i < sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs.Length; i ++)
		{
			mainCharacterControl.CharactersSet[sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs[i]].Sweep = "已编队";
			saveAndLoad.gameData.CharactersSweep[(sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs[i])] = "已编队";
		}
	}
	
	//设置人物槽的图片
	public void CharacterSet (int id)
	{
		// Finds the picked character by comparing the slot's icon name with each character's icon
		// name.
		int a;
		
		for(a = 0; a < mainCharacterControl.CharactersSet.Length; a ++ )
		{
			if(MissionCharacterData[SelectMissionID].CharacterSlot[id].UI_Image[0].sprite.name == mainCharacterControl.CharactersSet[a].Icon.name)
			{
				// HasNum rises only when the slot was empty. Example: HasNum 1 with an empty slot
				// becomes 2, while swapping one character for another keeps it at 2.
				if(SweepMissions[SelectMissionID].CharacterIDs[id] == -1)
					SweepMissions[SelectMissionID].HasNum ++;
				
				SweepMissions[SelectMissionID].CharacterIDs[id] = a;
				sweepControl.SaveData_sweepMissionSetData();
			}	
		}
	}
	
	
	//创建
	public void PerformMission_Start ()
	{
		// Makes one running-mission entry per element of sweepControl.SweepMissions, index-aligned
		// with that array, and hidden until needed.
		int missionCount = sweepControl.SweepMissions.Length;
		PerformMissionObjs = new GameObject[missionCount];
		PerformMissionDatas = new UI_Data[missionCount];
		
		
		PerformMissionButtons = new UI_Button[missionCount];		//任务完成按钮
		
		for(int i = 0; i < missionCount; i ++)
		{
			GameObject MissionObj = (GameObject)Instantiate(PerformMissionObj_Temp);
			PerformMissionObjs[i] = MissionObj;
			PerformMissionObjs[i].name = "正在执行的任务_"+(i+1);
			PerformMissionObjs[i].transform.SetParent(PerformMissionObj_Temp.transform.parent);	//使该物体放在任务栏的同节点中
			Underworld.TransformReset(PerformMissionObjs[i].transform);
			
			PerformMissionDatas[i] = (UI_Data)PerformMissionObjs[i].GetComponent(typeof(UI_Data));	//设置提纲信息
			// The first extra object in the entry starts hidden.
			PerformMissionDatas[i].GameObjects[0].SetActive(false);
			PerformMissionDatas[i].UI_Text[0].text = sweepControl.SweepMissions[i].name;
			
			// The mission gets its own entry's UI_Data and UIButtonNext, so it can update its
			// entry directly.
			sweepControl.SweepMissions[i].performData = PerformMissionDatas[i];
			
			PerformMissionButtons[i] = (UI_Button)PerformMissionObjs[i].GetComponent(typeof(UI_Button));	//设置按钮
			
			sweepControl.SweepMissions[i].performNext = (UIButtonNext) PerformMissionObjs[i].GetComponent (typeof(UIButtonNext));
		}
		Destroy(PerformMissionObj_Temp);
	}
	
	//创建扫荡任务窗口
	public void CreatePerformMission ()
	{
		// Shows only missions in state 3 or 4, which covers both running and
		// finished-but-unclaimed missions.
		for(int i = 0; i < sweepControl.SweepMissions.Length; i ++)
		{
			PerformMissionObjs[i].SetActive(false);
			if(sweepControl.SweepMissions[i].state == 3 || sweepControl.SweepMissions[i].state == 4)
				PerformMissionObjs[i].SetActive(true);
		}
	}
	
	//执行扫荡任务的
	public void PerformMissionInfo_Start ()
	{
		// Five shared slots, filled again by PerformMissionInfo_Set each time a running mission is
		// chosen.
		PerformMissionCharacters = new GameObject[5];
		PerformMissionCharacterData = new UI_Data[5];
		for(int i = 0; i < 5; i ++)
		{
			PerformMissionCharacters[i] = (GameObject)Instantiate(PerformMissionCharacter_Temp);
			PerformMissionCharacters[i].name = "正在执行的任务的人物槽"+(i+1);
			PerformMissionCharacters[i].transform.SetParent(PerformMissionCharacter_Temp.transform.parent);	//使该物体放在任务栏的同节点中
			Underworld.TransformReset(PerformMissionCharacters[i].transform);
			
			PerformMissionCharacterData[i] = (UI_Data)PerformMissionCharacters[i].GetComponent(typeof(UI_Data));
		}
		Destroy(PerformMissionCharacter_Temp);
	}
	
	public void PerformMissionInfo_Set ()
	{
		for(int i = 0; i < PerformMissionCharacters.Length; i ++)
			PerformMissionCharacters[i].SetActive(false);
		
		
		// Shows CharacterNum slots and uses each stored character index for the icon.
		for(int i = 0 ; i < sweepControl.SweepMissions[PerformMissionSelectID].CharacterNum; i ++ )
		{
			PerformMissionCharacters[i].SetActive(true);
			PerformMissionCharacterData[i].UI_Image[0].sprite = mainCharacterControl.CharactersSet[sweepControl.SweepMissions[PerformMissionSelectID].CharacterIDs[i]].Icon;
		}
		
		PerformMissionInfo.UI_Image[0].sprite = sweepControl.SweepMissions[PerformMissionSelectID].propIcons[0];
		PerformMissionInfo.UI_Image[1].sprite = sweepControl.SweepMissions[PerformMissionSelectID].propIcons[1];
		
		// This level text is fixed; it does not depend on the mission.
		PerformMissionInfo.UI_Text[0].text = "33级";
		PerformMissionInfo.UI_Text[1].text = sweepControl.SweepMissions[PerformMissionSelectID].name;
		PerformMissionInfo.UI_Text[2].text = "奖励的经验： "+ sweepControl.SweepMissions[PerformMissionSelectID].Experience;
		PerformMissionInfo.UI_Text[3].text = "奖励的金币： "+ sweepControl.SweepMissions[PerformMissionSelectID].Money;
	}
	
	//是否可以开始扫荡任务
	public void StartSweep_Set (int num, int HasNum)
	{
		Button_StartSweep.interactable = false;
		// Enabled only on an exact match, e.g. 3 needed and 2 assigned leaves the button disabled.
		if(num == HasNum)
			Button_StartSweep.interactable = true;
	}
	
	//出发任务，确定时间
	public void SweepBegin ()	//出发时候进行的倒计时
	{
		Debug.Log ("扫荡_出发任务");
		// SetTime and CharacterSet_Begin must run before DestroyMission, because both read
		// SweepMissions[SelectMissionID] and the removal shifts that index onto another mission.
		SetTime();
		SweepMissions[SelectMissionID].state = 3;
		CharacterSet_Begin();	//给角色设置为已出征状态
		
		// State is already 3 here, so this call shows the mission's running entry.
		CreatePerformMission();
		DestroyMission(SelectMissionID);
		SelectMission_Refresh();		//选择任务
		// Both the mission data and the game data are saved only after the list has been refilled.
		sweepControl.SaveData_sweepMissionSetData();
		saveAndLoad.Save();
	}
	
	//设置好自身任务的时间
	public void SetTime ()
	{
		// The end time is now plus time seconds. The same value starts a timer that calls the
		// mission's Complete when it runs out.
		DateTime newTime = DateTime.Now.AddSeconds(SweepMissions[SelectMissionID].time);
		
		SweepMissions[SelectMissionID].timer =
			Underworld.SetSecondTimer("扫荡倒计时",(int)SweepMissions[SelectMissionID].time,
				new UnityAction (SweepMissions[SelectMissionID].Complete));
		
		// The end time is stored at the slot matching the mission's id, which is where Time_Load
		// reads it back.
		for(int i = 0; i < sweepControl.SweepMissions.Length; i ++)
		{
			if(SweepMissions[SelectMissionID].id == i)
				sweepControl.SaveData_sweepMission.times[i] = newTime.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
	
	//用于恢复正在进行时间的倒计时
	public void Time_Start ()
	{
		// After a reload, restarts or resolves the countdown of every mission in state 3 or 4.
		for(int i = 0; i < sweepControl.SweepMissions.Length; i ++)
		{
			if(sweepControl.SweepMissions[i].state == 3 || sweepControl.SweepMissions[i].state == 4)
			{
				//检查是否该完成了
				Time_Load(i);
			}
		}
	}
	
	public void Time_Load(int id)
	{
		DateTime rightNow = DateTime.Now;
		// Compares the two formatted times through Underworld.TimeToOperator, in the same
		// "yyyy-MM-dd HH:mm:ss" format that SetTime stores.
		if(Underworld.TimeToOperator(rightNow.ToString("yyyy-MM-dd HH:mm:ss"),"<",sweepControl.SaveData_sweepMission.times[id]))
		{
			// The gap up to the saved end time, in seconds ("秒"), becomes the length of a new
			// timer.
			int secNum =Underworld.RealTimeTimes(rightNow.ToString("yyyy-MM-dd HH:mm:ss"),sweepControl.SaveData_sweepMission.times[id],"秒",1);
			sweepControl.SweepMissions[id].timer =
				Underworld.SetSecondTimer("体力恢复",
					secNum, new UnityAction (sweepControl.SweepMissions[id].Complete));
			Debug.Log("时间未到，差 <color=yellow>"+secNum+"</color>值才到时间");
		}else{
			// Once the end time has passed, the mission completes at once, without a timer.
			SweepMissionComplete(id);	//完成任务
		}
	}
	
	public void SweepMissionComplete (int id)
	{
		Debug.Log ("任务完成");
		// Calls the mission's Complete directly and then writes the sweep save data.
		sweepControl.SweepMissions[id].Complete();
		sweepControl.SaveData_sweepMissionSetData();
	}
	
	//任务完成时候的窗口设置
	public void SweepMissionComplete_Set ()
	{
		// Fills the reward window with the running mission's prop icons, experience and coins.
		CompleteData.UI_Image[0].sprite = sweepControl.SweepMissions[PerformMissionSelectID].propIcons[0];
		CompleteData.UI_Image[1].sprite = sweepControl.SweepMissions[PerformMissionSelectID].propIcons[1];
		CompleteData.UI_Text[0].text = "奖励的经验： "+ sweepControl.SweepMissions[PerformMissionSelectID].Experience;
		CompleteData.UI_Text[1].text = "奖励的金币： "+ sweepControl.SweepMissions[PerformMissionSelectID].Money;
	}
}

/// <summary>
/// Holds the slot UI for one listed mission; MissionInfo_Start sizes every array to five and fills
/// them from the same slot objects.
/// </summary>
[System.Serializable]
public class missionCharacterData
{
	public GameObject CharacterMainSlot;		//负责显示该任务的主人物槽
	public GameObject[] CharacterSlotObj;		//当前申请界面的人物槽
	public UI_Data[] CharacterSlot; 			//显示人物的信息
	public UI_Button[] CharacterButton; 			//人物槽的按钮
	public UI_DropDown[] CharacterDropDowns;	//人物槽的下拉框
	/// <summary>
	/// Update polls Done on each slot and resets it after calling CharacterSet.
	/// </summary>
	public EventDone[] CharacterState;			//人物插槽下拉框的状态，如果属性变了，那么刷新人物槽
}
