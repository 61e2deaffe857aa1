/*
 * Runs one level's guide as a chain of step objects, showing only the object at index Step. Start
 * reads the level number from the object's name and registers this guide in
 * GameLeadSystem.LvDatas. Steps only advance while that system's current Lv equals this guide's
 * level. Entering a step with ObjsSet(1) also runs its UI_Lead setup and its GameLeadEvent start
 * hook.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GameLead : MonoBehaviour {
  GameLeadSystem gameLeadSystem;

	public bool playAutomatically = true;
	
	private int Lv;
	
	public int Step;
	
	public GameObject[] Step_Objs;
	
	private UI_Lead[] leads;
	private GameLeadEvent[] gameLeadEvent;

	public UnityEvent Begin = new UnityEvent();

	public virtual void Start() {
  leads = new UI_Lead[Step_Objs.Length];
  gameLeadEvent = new GameLeadEvent[Step_Objs.Length];
	// Every step object starts hidden, and each UI_Lead gets a back-reference so it can call into
	// this guide.
	for (int i = 0; i < Step_Objs.Length; i++) {
	  leads[i] = (UI_Lead)Step_Objs[i].GetComponent(typeof(UI_Lead));
	  if (leads[i])
	    leads[i].gameLead = this;
  
	  gameLeadEvent[i] = (GameLeadEvent)Step_Objs[i].GetComponent(typeof(GameLeadEvent));
	  Step_Objs[i].SetActive(false);
	}
  
	gameLeadSystem = (GameLeadSystem)FindObjectOfType(typeof(GameLeadSystem));
	if (!gameLeadSystem)
	  gameObject.SetActive(false);
	  else
	  {
	  // The level comes from the part of the object name that Underworld.GetTextInfos extracts
	  // after "_". A name without a number makes int.Parse throw.
	  Lv = int.Parse(Underworld.GetTextInfos(gameObject.name, "_", string.Empty, 0));
	  if (gameLeadSystem) {
	    gameLeadSystem.LvDatas[Lv - 1].name = gameObject.name;
	    gameLeadSystem.LvDatas[Lv - 1].main = gameObject;
	    gameLeadSystem.LvDatas[Lv - 1].gameLead = this;
	    // LvDatasSet hides every level's main object except the current level's, so this guide
	    // hides itself unless it matches the current Lv.
	    gameLeadSystem.LvDatasSet();
	  }
	  ObjsSet(0);
	  if (playAutomatically && gameLeadSystem && gameLeadSystem.Lv == Lv)
	    SetStep(0);
	}
	}

	/// <summary>
	/// State 0 only shows the step object. State 1 also runs that step's setup and start event.
	/// Once Step reaches Step_Objs.Length, every step object stays hidden.
	/// </summary>
	public virtual void ObjsSet(int state) {
	for (int i = 0; i < Step_Objs.Length; i++) {
	  Step_Objs[i].SetActive(false);
	}
	if (Step_Objs.Length > 0 && Step < Step_Objs.Length)
	  Step_Objs[Step].SetActive(true);
	if (state == 1) {
	  if (Step_Objs.Length > 0 && Step < Step_Objs.Length && leads[Step])
	    leads[Step].LeadDataSet();
	  if (Step_Objs.Length > 0 && Step < Step_Objs.Length && gameLeadEvent[Step])
	    gameLeadEvent[Step].OnStart();
	}
	}

	[ContextMenu("Next")]
	public virtual void Next() {
	if (gameLeadSystem && gameLeadSystem.Lv == Lv) {
	  Step++;
	  ObjsSet(1);
	}
	}

	public virtual void SetStep(int step) {
	// Calls made while another level is current are ignored.
	if (gameLeadSystem && gameLeadSystem.Lv == Lv) {
	  Step = step;
	  ObjsSet(1);
	}
	}

	public virtual void OnGUI() {
	if (Step_Objs.Length > 0 && Step < Step_Objs.Length)
	  GUILayout.Box("当前引导模式：" + Step_Objs[Step].name);
	}
}
