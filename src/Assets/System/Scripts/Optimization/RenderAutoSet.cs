/*
 * Enables each non-null CharacterLogic in Objs while this object's renderer is visible to any
 * camera, and disables them once no camera sees it.
 */
using UnityEngine;

[System.Serializable]
public class RenderAutoSet : MonoBehaviour
{
	public CharacterLogic[] Objs;
   	private Renderer render ;  
  public void Start() {  
        render = this.gameObject.renderer;  
  } 
 public void OnBecameVisible() {  
        for(var i=0;i<Objs.Length;i++){
      	if(Objs[i])
		Objs[i].enabled=true;  
		}
  }
    public void OnBecameInvisible() {  
	for(var i=0;i<Objs.Length;i++){
      	if(Objs[i])
		Objs[i].enabled=false; 
		}
   } 
}
