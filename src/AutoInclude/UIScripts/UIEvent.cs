/*
 * Exposes two UnityEvents, Open and Close, that can be assigned in the inspector and invoked by
 * other code.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/Adds/UIEvent")]
public class UIEvent : MonoBehaviour {
	
	[Header("UI事件")]
	public UnityEvent Open = new UnityEvent();
	public UnityEvent Close = new UnityEvent();
	
}
