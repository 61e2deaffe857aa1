/*
 * In Awake, mutes this object's AudioSource according to the saved Audio flag of the scene's
 * SaveAndLoad, and always mutes it when there is none.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/AudioSetting")]
public class AudioSetting : MonoBehaviour {
	
	
	private SaveAndLoad saveAndLoad;
	

	  
	public void Awake () {
		
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		
		if(saveAndLoad) (GetComponent(typeof(AudioSource)) as AudioSource).mute = !saveAndLoad.gameData.Audio;
		else (GetComponent(typeof(AudioSource)) as AudioSource).mute = true;
	}
	
	
}
