/*
 * Serializable settings for one guide step. They cover the lead button and its optional
 * background, the target Button, Toggle or GameLeadFind, position mirroring, a blocking
 * background, delays, extra objects and begin/over events.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class leadData {
	
	public string name;
	
	public string info;

	[Header("创建引导按钮")]
	public bool createLeadButton = true;
	public UI_Button mirrorButton;
	public bool createLeadButtonBackground;
	public GameObject LeadButtonBackgroundObj;

	[Header("引导目标")]
	public Button targetButton;
	
	public Toggle targetToggle;
	
	public GameLeadFind targetFind;

	[Header("镜像位置")]
	public bool mirrorPos = true;
	
	public RectTransform mirrorPosObj;

	[Header("强制引导")]
	public bool lockBackground = true;
	
	public GameObject backgroundObj;

	[Header("附带属性")]
	public float yieldTime;
	
	public float yieldTimeToNext;
	
	/// <summary>
	/// The array and both events are created at declaration, so new instances never hold null
	/// collections or events.
	/// </summary>
	public GameObject[] objs = new GameObject[] {};

	public UnityEvent begin = new UnityEvent();

	public UnityEvent over = new UnityEvent();
}
