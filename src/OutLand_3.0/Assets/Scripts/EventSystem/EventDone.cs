/*
 * Sets Done when Event_Do is called, so other code can check that the event ran; nothing here
 * clears it.
 */
using UnityEngine;

[AddComponentMenu("CALMEVIO_FightingSystem/Events/EventDone")]
[System.Serializable]
//当执行事件Event_Do时改变，通常用于判断某个事件是否执行过
public class EventDone:MonoBehaviour{
		public bool Done;

	public virtual void Event_Do()
	{
		Done = true;
	}

	public virtual void Main()
	{
		
	}
	
}
