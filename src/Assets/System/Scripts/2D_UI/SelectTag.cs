/*
 * Keeps every SelectTag in the scene aware of all the others. SetInstanceIDs, which runs on Reset,
 * gathers all loaded SelectTag components and the instance IDs of their GameObjects, then gives
 * each tag the same two arrays.
 */
using UnityEngine;

[System.Serializable]
public class SelectTag : MonoBehaviour
{
    public selectTagModes selectTagMode;
    public Color color=Color.white;  
    public string _tag="键入标签名字";  
    public Texture2D icon;
    public SelectTag[] selectTags=new SelectTag[0];
    public int instanceID; 
    public int[] instanceIDs=new int[0];
    public string guid;

    public void  Reset (){
        SetInstanceIDs();
	}

	 public void  SetInstanceIDs (){
           selectTags = GameObject.FindObjectsOfType(typeof(SelectTag)) as SelectTag[]; 
        instanceIDs = new int[selectTags.Length];
        for(int i= 0;i<selectTags.Length;i++)
         instanceIDs[i]=selectTags[i].gameObject.GetInstanceID();
          
			  // Every tag gets references to the same two arrays, so entry i in instanceIDs
			  // belongs to entry i in selectTags.
			  for(int i= 0;i<selectTags.Length;i++){
         selectTags[i].selectTags=selectTags;
         selectTags[i].instanceIDs=instanceIDs;
		}
		
        instanceID=gameObject.GetInstanceID();
      }
}
