/*
 * Holds references to sixteen AnimationList objects, one per action group, for other components to
 * read. GetAnimList fills them by scanning this object and its children and matching each list's
 * GameObject name against the field names. Start and Update do nothing.
 */
using System;

using UnityEngine;

[Serializable]
public class ActAnimation : MonoBehaviour {
	/// <summary>
	/// Each list field can be set by hand in the Inspector, or filled by GetAnimList from a list
	/// whose GameObject name equals the field name.
	/// </summary>
	public AnimationList Idle_AnimList;
	public AnimationList Move_AnimList;
	public AnimationList Attack_Normal_AnimList;
	public AnimationList Attack_Add_Normal_AnimList;
	public AnimationList Attack_Up_And_Down_AnimList;
	public AnimationList Attack_Sprint_AnimList;
	public AnimationList Attack_Other_AnimList;
	public AnimationList Beaten_AnimList;
	public AnimationList Defense_Ready_AnimList;
	public AnimationList Defense_Attack_AnimList;
	public AnimationList Defense_Interact_AnimList;
	public AnimationList Interact_Ready_AnimList;
	public AnimationList Interact_Initiative_AnimList;
	public AnimationList Interact_Passive_AnimList;
	public AnimationList Interact_BreakOff_AnimList;
	public AnimationList BackNormal_AnimList;

	/// <summary>
	/// ContextMenu lets this be run from the component's menu in the editor, so the references are
	/// saved with the object rather than looked up at runtime.
	/// </summary>
	[ContextMenu("GetAnimList")]
	public virtual void GetAnimList() {
		// The search covers this object as well as its children, and by default skips inactive
		// ones.
		Component[] lists = this.gameObject.GetComponentsInChildren<AnimationList>();
		// A field with no matching list keeps its previous value. If two lists share a name, the
		// one later in the returned order wins.
		for (int i = 0; i < lists.Length; i += 1) {
			AnimationList list = (AnimationList)lists[i];
			// The comparison is exact and case-sensitive, so a renamed or duplicated object, for
			// example one with a " (1)" suffix, is not picked up.
			if (list.name == "Idle_AnimList") {
				Idle_AnimList = list;
			}
			if (list.name == "Move_AnimList") {
				Move_AnimList = list;
			}
			if (list.name == "Attack_Normal_AnimList") {
				Attack_Normal_AnimList = list;
			}
			if (list.name == "Attack_Add_Normal_AnimList") {
				Attack_Add_Normal_AnimList = list;
			}
			if (list.name == "Attack_Up_And_Down_AnimList") {
				Attack_Up_And_Down_AnimList = list;
			}
			if (list.name == "Attack_Sprint_AnimList") {
				Attack_Sprint_AnimList = list;
			}
			if (list.name == "Attack_Other_AnimList") {
				Attack_Other_AnimList = list;
			}
			if (list.name == "Beaten_AnimList") {
				Beaten_AnimList = list;
			}
			if (list.name == "Defense_Ready_AnimList") {
				Defense_Ready_AnimList = list;
			}
			if (list.name == "Defense_Attack_AnimList") {
				Defense_Attack_AnimList = list;
			}
			if (list.name == "Defense_Interact_AnimList") {
				Defense_Interact_AnimList = list;
			}
			if (list.name == "Interact_Ready_AnimList") {
				Interact_Ready_AnimList = list;
			}
			if (list.name == "Interact_Initiative_AnimList") {
				Interact_Initiative_AnimList = list;
			}
			if (list.name == "Interact_Passive_AnimList") {
				Interact_Passive_AnimList = list;
			}
			if (list.name == "Interact_BreakOff_AnimList") {
				Interact_BreakOff_AnimList = list;
			}
			if (list.name == "BackNormal_AnimList") {
				BackNormal_AnimList = list;
			}
		}
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}
}
