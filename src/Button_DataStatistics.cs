/*
 * Counts clicks on a UI Button and stores the count in the shared DataStatistics list. On Start it
 * binds to the list entry whose name equals Name, or appends a new entry. Each click reloads all
 * counts from save data, increments this one and writes it back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Button_DataStatistics : MonoBehaviour {
	DataStatistics dataStatistics;
	[Header("属性")]
	public string Name = "统计的名称";
	
	public string Info;
	
	[Header("变量")]
	public int Times;

	Button button;

	public int id;
	
	/// <summary>
	/// Unity calls Reset when the component is added in the editor, so Name starts out as the
	/// object's name.
	/// </summary>
	public virtual void Reset() {
	Name = gameObject.name;
	}

	public virtual void Start() {
	button = (Button)GetComponent(typeof(Button));
	button.onClick.AddListener(click);
	dataStatistics = (DataStatistics)FindObjectOfType(typeof(DataStatistics));
	if (dataStatistics) {
	  for (int i = 0; i < dataStatistics.DataStatisticDatas.Count; i++) {
	    // The first entry with an equal name wins, so two buttons with the same Name share one
	    // count and one id.
	    if (Name == dataStatistics.DataStatisticDatas[i].name) {
	      dataStatistics.DataStatisticDatas[i].button_DataStatistics = this;
	      id = i;
	      Times = dataStatistics.DataStatisticDatas[i].times;
	      return;
	    }
	  }
	  dataStatistics.AddDataStatistic(this);
	}
	}

	/// <summary>
	/// Reloading before incrementing keeps Times in step with save data that another button may
	/// have changed.
	/// </summary>
	public virtual void click() {
	if (dataStatistics)
	  dataStatistics.Load_DataStatisticDatas();
	Times++;
	if (dataStatistics) {
	  dataStatistics.DataStatisticDatas[id].times = Times;
	  dataStatistics.Save_DataStatisticDatas();
	}
	Debug.Log("点击了" + Name + "一次");
	}
}
