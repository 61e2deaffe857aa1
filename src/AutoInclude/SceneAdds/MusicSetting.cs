/*
 * In Awake, mutes this object's AudioSource according to the saved Music flag of the scene's
 * SaveAndLoad, and always mutes it when there is none.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/MusicSetting")]
public class MusicSetting : MonoBehaviour {
	
	
	private SaveAndLoad saveAndLoad;
	

	  
	public void Awake () {
		
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		
		if(saveAndLoad) (GetComponent(typeof(AudioSource)) as AudioSource).mute = !saveAndLoad.gameData.Music;
		else (GetComponent(typeof(AudioSource)) as AudioSource).mute = true;
	}
	
	
}
