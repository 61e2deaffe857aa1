/*
 * Looks up a scene object by name on demand and caches it with any Button and Toggle it carries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GameLeadFind : MonoBehaviour {
	public string findName;
	
	public GameObject finded;
	
	public Button button;
	
	public Toggle toggle;

	[ContextMenu("Refresh")]
	public virtual void Refresh() {
	// GameObject.Find only returns active objects. Either component field becomes null when the
	// found object lacks that component.
	finded = GameObject.Find(findName);
	if (finded) {
	  button = (Button)finded.GetComponent(typeof(Button));
	  toggle = (Toggle)finded.GetComponent(typeof(Toggle));
	}  else  {
	  Debug.Log("未获得到" + findName + "物体");
	}
	}
}
