/*
 * Builds a task list from the TaskDatas text resource, creates one UI entry per task by cloning a
 * template object, and tracks each task's progress, claim state and rewards. Start parses records
 * and builds entries, waits one frame, restores saved progress, then sizes MainConditions from the
 * chapter statistics. Each frame, Update redraws progress, pays out rewards for pressed claim
 * buttons, and marks story tasks complete from the chapter statistics. Progress and claim flags
 * are kept in index-aligned arrays in saveAndLoad.gameData, so Load must run before Save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One parsed task plus its UI entry; rewards, rewardIDs and rewardNums are parallel arrays of
/// three, and a reward id of 0 or more indexes mainPropControl.PropsSet.
/// </summary>
[System.Serializable]
public class taskData
{
    public string name;
    public string info;
    public string condition;
    public string state;
    public bool finish;
    public int experience;

    public Sprite[] rewards;
    public int[] rewardIDs;
    public int[] rewardNums;
    [Range(0f, 100f)]
    public float Complete;

    public GameObject Obj;
    public UI_Data Data;
    public UI_Button FinishButton;
}

[System.Serializable]
public class UI_Task : MonoBehaviour
{
    private MainPropControl mainPropControl;
    private DataStatistics dataStatistics;
    private SaveAndLoad saveAndLoad;

    public GameObject waring_Obj;
    public GameObject TaskDataTemp;
    public Sprite moneyIcon;
    public Sprite rmbIcon;
    public taskData[] TaskDatas;
    public string[] MainConditions;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
        dataStatistics = (DataStatistics)FindObjectOfType(typeof(DataStatistics));
        saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));

        int i = 0, j = 0, k = 0;
        var datas = Resources.Load("TaskDatas", typeof(TextAsset)) as TextAsset;
        // Each record is the i-th block between braces; fields 0 to 4 sit between "@" and "#",
        // reward names are fields 5 to 7, and reward amounts are the first three values in
        // parentheses.
        var taskCount = Underworld.GetTextLength(datas.text, "{");
        TaskDatas = new taskData[taskCount];
        for (i = 0; i < taskCount; i++)
        {
            TaskDatas[i] = new taskData();
            var data = Underworld.GetTextInfos(datas.text, "{", "}", i);
            TaskDatas[i].name = Underworld.GetTextInfos(data, "@", "#", 0);
            TaskDatas[i].info = Underworld.GetTextInfos(data, "@", "#", 1);
            TaskDatas[i].condition = Underworld.GetTextInfos(data, "@", "#", 2);
            TaskDatas[i].state = Underworld.GetTextInfos(data, "@", "#", 3);
            // int.Parse throws if the experience field is not a plain integer.
            TaskDatas[i].experience = int.Parse(Underworld.GetTextInfos(data, "@", "#", 4));
            TaskDatas[i].rewards = new Sprite[3];
            TaskDatas[i].rewardIDs = new int[TaskDatas[i].rewards.Length];
            TaskDatas[i].rewardNums = new int[TaskDatas[i].rewards.Length];

            // Every reward slot is compared against every prop, so the amounts are re-parsed once
            // per prop; if PropsSet is empty the amounts stay 0 and their texts are hidden below.
            for (j = 0; j < mainPropControl.PropsSet.Length; j++)
            {
                string reward = null;
                for (k = 0; k < TaskDatas[i].rewards.Length; k++)
                {
                    reward = Underworld.GetTextInfos(data, "@", "#", k + 5);
                    // The two currency names map to the ids -2 and -1 that TaskFinish uses to pick
                    // RMB or Money.
                    if (reward == "金币")
                    {
                        TaskDatas[i].rewards[k] = rmbIcon;
                        TaskDatas[i].rewardIDs[k] = -2;
                    }
                    if (reward == "银币")
                    {
                        TaskDatas[i].rewards[k] = moneyIcon;
                        TaskDatas[i].rewardIDs[k] = -1;
                    }
                    if (reward == mainPropControl.PropsSet[j].Name)
                    {
                        TaskDatas[i].rewards[k] = mainPropControl.PropsSet[j].Icon;
                        TaskDatas[i].rewardIDs[k] = j;
                    }
                    reward = Underworld.GetTextInfos(data, "(", ")", k);
                    TaskDatas[i].rewardNums[k] = int.Parse(reward);
                }
            }

            TaskDatas[i].Obj = (GameObject)Instantiate(TaskDataTemp);
            TaskDatas[i].Obj.transform.SetParent(TaskDataTemp.transform.parent);
            // UI_Text slots: 0 name, 1 info, 2 to 4 reward amounts, 5 percent, 6 experience;
            // UI_Image slots 0 to 2 hold reward icons and 3 the progress fill.
            Underworld.RectTransformReset(TaskDatas[i].Obj.transform);
            TaskDatas[i].Data = (UI_Data)TaskDatas[i].Obj.GetComponent(typeof(UI_Data));
            TaskDatas[i].FinishButton = (UI_Button)TaskDatas[i].Data.UI_Button[0].GetComponent(typeof(UI_Button));
            TaskDatas[i].Data.UI_Text[0].text = TaskDatas[i].name;
            TaskDatas[i].Data.UI_Text[1].text = TaskDatas[i].info;
            for (j = 0; j < TaskDatas[i].rewardNums.Length; j++)
            {
                TaskDatas[i].Data.UI_Image[j].sprite = TaskDatas[i].rewards[j];
                TaskDatas[i].Data.UI_Text[j + 2].text = TaskDatas[i].rewardNums[j].ToString();
                if (TaskDatas[i].rewardNums[j] == 0) TaskDatas[i].Data.UI_Text[j + 2].gameObject.SetActive(false);
            }
            TaskDatas[i].Data.UI_Text[6].text = "经验值:" + TaskDatas[i].experience;
            TaskDatas[i].Data.UI_Button[0].gameObject.name = "领取_" + TaskDatas[i].name;
            // Claim button and its marker start off; TaskCompletedSet turns them on once the task
            // reaches 100.
            TaskDatas[i].Data.UI_Button[0].interactable = false;
            TaskDatas[i].Data.GameObjects[0].SetActive(false);
        }

        TaskDataTemp.SetActive(false);
        // Runs before Load, so this first pass shows 0 progress for every task.
        TaskCompletedSet();
        TaskModeSelect(0);
        waring_Obj.SetActive(false);
        yield return null;
        // Called only after the one-frame wait, so saved progress is read on the next frame.
        Load();
        MainConditions_Start();
        // Tasks already claimed in the save are hidden after the filter in TaskModeSelect has run.
        for (i = 0; i < TaskDatas.Length; i++) if (TaskDatas[i].finish) TaskDatas[i].Obj.SetActive(false);
    }

    /// <summary>
    /// 在加载后马上执行一次,加载 dataStatistics 后用,存储主线每场战斗对应的任务完成条件。
    /// </summary>
    public virtual void MainConditions_Start()
    {
        int missionCount = 0, j = 0, i = 0;
        for (i = 0; i < dataStatistics.ChapterNums.Length; i++)
            for (j = 0; j < dataStatistics.ChapterNums[i].missionNum.Length; j++) missionCount++; //建立空间==总任务数

        // One slot per mission across all chapters, in the same chapter-then-mission order
        // TaskCondition walks.
        MainConditions = new string[missionCount];
    }//MainConditions_Start

    /// <summary>
    /// 检测玩家完成情况，只有在游戏中对数据统计进行更新，任务完成情况才会刷新
    /// 统计主线任务
    /// </summary>
    public virtual void TaskCondition()
    {
        int missionIndex = 0, i = 0, j = 0;
        for (i = 0; i < dataStatistics.ChapterNums.Length; i++)
            for (j = 0; j < dataStatistics.ChapterNums[i].missionNum.Length; j++)    //遍历所有任务
            {
                // missionIndex flattens chapters: with chapters of 3 and 2 missions, chapter 2
                // mission 1 is index 3 and gets the label with "2-1".
                if (dataStatistics.ChapterNums[i].missionNum[j] > 0 && missionIndex < MainConditions.Length)    //完成量大于0
                    MainConditions[missionIndex] = "主线任务" + (i + 1) + "-" + (j + 1) + "完成";  //给主线任务加上完成标签
                missionIndex++;
            }
        // Progress is only ever raised to 100 here and never lowered, so a task stays complete
        // after its mission is done.
        for (i = 0; i < MainConditions.Length; i++)
            for (j = 0; j < TaskDatas.Length; j++)    //将标签对应的任务完成度设置为100%
                if (MainConditions[i] == TaskDatas[j].condition) TaskDatas[j].Complete = 100;
    }

    public virtual void Save()
    {
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
        {
            // Writes into arrays sized by Load; calling this before Load may fail if the saved
            // arrays are missing or shorter.
            saveAndLoad.gameData.TaskDatas_Complete[i] = TaskDatas[i].Complete;
            saveAndLoad.gameData.TaskDatas_finish[i] = TaskDatas[i].finish;
        }
        saveAndLoad.Save();
    }

    public virtual void Load()
    {
        // A missing save or a changed task count replaces both arrays with zeros and false,
        // discarding earlier progress.
        if (saveAndLoad.gameData.TaskDatas_Complete == null || saveAndLoad.gameData.TaskDatas_Complete.Length != TaskDatas.Length)
        {
            saveAndLoad.gameData.TaskDatas_Complete = new float[TaskDatas.Length];
            saveAndLoad.gameData.TaskDatas_finish = new bool[TaskDatas.Length];
        }
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
        {
            TaskDatas[i].Complete = saveAndLoad.gameData.TaskDatas_Complete[i];
            TaskDatas[i].finish = saveAndLoad.gameData.TaskDatas_finish[i];
        }
    }

    #region 主方法
    /// <summary>
    /// 刷新任务Obj完成度
    /// </summary>
    public virtual void TaskCompletedSet()
    {
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
        {
            // Complete 37.2 gives a fill of 0.372 and the text "38%", because CeilToInt rounds up.
            TaskDatas[i].Data.UI_Image[3].fillAmount = TaskDatas[i].Complete * 0.01f;
            TaskDatas[i].Data.UI_Text[5].text = Mathf.CeilToInt(TaskDatas[i].Complete) + "%";
            // This only switches the claim button, marker and warning on; TaskFinish and
            // WaringObjSet handle switching the warning off.
            if (TaskDatas[i].Complete == 100&&TaskDatas[i].finish==false)
            {
                TaskDatas[i].Data.UI_Button[0].interactable = true;
                TaskDatas[i].Data.GameObjects[0].SetActive(true);
                waring_Obj.SetActive(true);
            }
        }

    }
    /// <summary>
    /// 主界面任务模式调用
    /// </summary>
    /// <param name="id"></param>
    public virtual void TaskModeSelect(int id)
    {
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
        {
            // Every entry is hidden first, so claimed tasks stay hidden in all modes.
            TaskDatas[i].Obj.SetActive(false);
            if (TaskDatas[i].finish == false)
            {
                // Mode 0 shows all unclaimed tasks, and modes 1 and 2 show only those whose state
                // field matches the label.
                if (id == 0)
                { TaskDatas[i].Obj.SetActive(true); }
                if (id == 1 && TaskDatas[i].state == "主线") { TaskDatas[i].Obj.SetActive(true); }
                if (id == 2 && TaskDatas[i].state == "每日") { TaskDatas[i].Obj.SetActive(true); }
            }
        }
    }

    /// <summary>
    /// 点击按钮完成任务
    /// </summary>
    public virtual void TaskFinish()
    {
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
            if (TaskDatas[i].FinishButton.Pressed)
            {
                // Clearing Pressed right away means one press pays out only once, even though this
                // runs every frame.
                TaskDatas[i].FinishButton.Pressed = false;
                TaskDatas[i].finish = true;
                // Warning goes off, then WaringObjSet turns it back on if another task is still
                // claimable.
                waring_Obj.SetActive(false);
                WaringObjSet();
                TaskDatas[i].Obj.SetActive(false);
                Underworld.DebugText("完成了任务: " + TaskDatas[i].name, 2);
                int j;
                // Id 0 or more adds to that prop's count, -1 adds to Money and -2 adds to RMB.
                for (j = 0; j < TaskDatas[i].rewardIDs.Length; j++)         //给--->道具,银币,金币
                {
                    if (TaskDatas[i].rewardIDs[j] >= 0) mainPropControl.PropsSet[TaskDatas[i].rewardIDs[j]].Num += TaskDatas[i].rewardNums[j];
                    if (TaskDatas[i].rewardIDs[j] == -1) mainPropControl.Money += TaskDatas[i].rewardNums[j];
                    if (TaskDatas[i].rewardIDs[j] == -2) mainPropControl.RMB += TaskDatas[i].rewardNums[j];
                }
                // Prop totals and task flags are saved separately, props first.
                mainPropControl.Save();
                Save();
            }
    }//TaskFinish


    /// <summary>
    /// 刷新小红点
    /// </summary>
    public virtual void WaringObjSet()
    {
        int i;
        for (i = 0; i < TaskDatas.Length; i++)
        {
            // Same claimable test as TaskCompletedSet: exactly 100 and not yet claimed.
            if (TaskDatas[i].Complete == 100 && TaskDatas[i].finish == false)
            {
                waring_Obj.SetActive(true);
            }
        }
    }

    public virtual void Update()
    {
        // Progress set by TaskCondition is drawn on the next frame, since the redraw runs first.
        TaskCompletedSet();
        TaskFinish();
        TaskCondition();
    }
    #endregion

}
