/*
 * Forces a full garbage collection on each frame whose frameCount is a multiple of time.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/ClearRubbish")]
[System.Serializable]
public class ClearRubbish : MonoBehaviour
{
	public float time=600;
	
	void Update () {
		if(Time.frameCount%time==0)
		System.GC.Collect();
	}
}
