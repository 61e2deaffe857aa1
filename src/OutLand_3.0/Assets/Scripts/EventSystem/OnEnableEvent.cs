/*
 * Invokes the inspector-set OnEnabled event each time the component becomes enabled, including
 * when the object starts out active.
 */
using UnityEngine;
using UnityEngine.Events;

//广义enable开关，当物体发现开启后，将调用OnEnabled事件，如果物体本身已经开启则开启后调用
[AddComponentMenu("CALMEVIO_FightingSystem/Events/OnEnableEvent")]
[System.Serializable]
public class OnEnableEvent:MonoBehaviour{

	public UnityEvent OnEnabled=new UnityEvent();
	
	public virtual void  OnEnable (){
		OnEnabled.Invoke();
	}
	
	public virtual void  Main (){}
}
