/*
 * Collects the renderers under this object and, from the inspector context menu, flips each one's
 * enabled state.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Tools/ColliderMainControl")]
public class ColliderMainControl : MonoBehaviour {
	
	
	
	public Renderer[] renders;
	

	 
	public void Reset () {
		// This also returns this object's own Renderer, and it skips inactive children.
		var rs = gameObject.GetComponentsInChildren(typeof(Renderer));
		
		renders = new Renderer[rs.Length];
		for(var i = 0;i < rs.Length;i++)
		renders[i] = rs[i] as Renderer;
	}
	
	 
	[ContextMenu("SetRender")]
	public void SetRender () {
		for(var i = 0;i < renders.Length;i++)
		renders[i].enabled = !renders[i].enabled;
	}
}
