/*
 * Holds a guide step's start and finish events and lets the step finish itself by advancing its
 * GameLead.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GameLeadEvent : MonoBehaviour {
	
	public GameLead gameLead;

	public UnityEvent onStart;
	
	public UnityEvent onOver;

	public GameLeadEvent() {
		onStart = new UnityEvent();
		onOver = new UnityEvent();
	}

	public virtual void OnStart() {
	onStart.Invoke();
	}

	[ContextMenu("Over")]
	public virtual void Over() {
	// Next runs before onOver, so the next step's start hooks fire before this step's onOver
	// listeners. Nothing happens while the guide object is inactive.
	if (gameLead.gameObject.activeSelf) {
	  gameLead.Next();
	  onOver.Invoke();
	}
	}
}
