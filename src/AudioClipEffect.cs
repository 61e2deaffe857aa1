/*
 * Logs the pitch of this object's audio source every frame.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipEffect:MonoBehaviour{
	
	
	public virtual void  Start (){
	}
	
	
	public virtual void  Update (){
		Debug.Log(this.audio.pitch);
	}
	
}
