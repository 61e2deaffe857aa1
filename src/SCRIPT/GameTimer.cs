/*
 * Counts wall-clock seconds until newTime and persists across scene loads; each frame Timer
 * recomputes the remainder and shows it in the name, and at zero it invokes Over and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
[System.Serializable]
public class GameTimer : MonoBehaviour {

	string _name;

	public DateTime nowTime;
	public DateTime newTime;
	
	TimeSpan lerpTime;
	
	public int lerpSecond;

	[HideInInspector]
	public UnityEvent Over;
	
	public virtual void     Awake (){
		DontDestroyOnLoad(gameObject);
		_name = name;
	
	}
	public virtual void  Update (){
		nowTime = DateTime.Now;
		
		Timer();
		name = _name + "_Timer_" + lerpSecond;
	}
	
	public virtual void   Timer (){
		// Round-tripping both times through a seconds-only format drops the fractions, so the
		// difference is whole seconds.
		lerpTime = DateTime.Parse(newTime.ToString("yyyy-MM-dd HH:mm:ss"))-DateTime.Parse(nowTime.ToString("yyyy-MM-dd HH:mm:ss"));
		
		lerpSecond = (int)lerpTime.TotalSeconds;
		
		if(lerpSecond <= 0)
		{
			if(Over != null) Over.Invoke();
			
			Debug.Log("时间到了");
			Destroy(gameObject);
		}
		
	}
}
