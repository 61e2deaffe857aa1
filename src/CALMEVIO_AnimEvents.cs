/*
 * Fires each UnityEvent once per clip pass, when the owning CALMEVIO_Anim's normalized time
 * reaches that event's time, with CALMEVIOAnimBool calling AnimEventsSet.
 */
using UnityEngine;
using UnityEngine.Events;


[System.Serializable]
  public class animEvent
  {
	public string name="";           // 名称(备注)
	
	[Range (0.0f, 1.0f)]
	public float time = 0.1f;	     // 总时长	
	public UnityEvent @event = new UnityEvent();              // 动画事件
	public bool over;                                        // 动画事件是否完成
	
	
	public virtual void eventSet ( float p  ){
	    // With time 0.1, a p of 0.05 does nothing, 0.12 fires once and later values are skipped. A
	    // p of 0, or one above 1, re-arms the event.
	    if (p == 0 ||p > 1) 
		{
	        over = false;
	    } else if (!(over || p <  time)) 
	    {
	        @event.Invoke();
	        over = true;
	    }
	}
	
}


[System.Serializable]
public class CALMEVIO_AnimEvents : MonoBehaviour
{	
     public  animEvent[] AnimEvents;
	 private CALMEVIO_Anim Anim;
	
	
	public virtual void Start (){
		Anim = GetComponent<CALMEVIO_Anim>();
	}
	
	public virtual void AnimEventsSet (){
		for (var   i = 0; i < AnimEvents.Length; i++) {
			AnimEvents[i].eventSet(Anim.Anim.norTime);
		}
	}

}
