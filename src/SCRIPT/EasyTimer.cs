/*
 * Counts time down every frame, showing the remainder in the GameObject's name, then invokes Over
 * and destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class EasyTimer : MonoBehaviour {

	
	[HideInInspector]
	public float time;
	[HideInInspector]
	public string Name;
	[HideInInspector]
	public UnityEvent Over;

	public virtual void Update () {
		time -= Time.deltaTime;
		gameObject.name = Name + "_timer_"+time;
		if(time<=0){

			Over.Invoke();
			Destroy(gameObject);
		}
	}
}
