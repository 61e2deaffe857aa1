/*
 * Pushes an inspector-set level and/or experience into GameLeadSystem and re-runs its level
 * calculation. The system is looked up in Start, so these methods fail if called before Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLeadLvAndExperience : MonoBehaviour {
  GameLeadSystem gameLeadSystem;
	
	public int Lv;
	
	public int Experience;

	public virtual void Start() {
		gameLeadSystem = (GameLeadSystem)FindObjectOfType(typeof(GameLeadSystem));
	}

	public virtual void SetLv() {
	gameLeadSystem.Lv = Lv;
	gameLeadSystem.ExperienceSet();
	}

	/// <summary>
	/// ExperienceSet may raise the level again when Experience reaches the current threshold.
	/// </summary>
	public virtual void SetExperience() {
	gameLeadSystem.nowExperience = Experience;
	gameLeadSystem.ExperienceSet();
	}

	public virtual void SetLvAndExperience() {
	gameLeadSystem.Lv = Lv;
	gameLeadSystem.nowExperience = Experience;
	gameLeadSystem.ExperienceSet();
	}
}
