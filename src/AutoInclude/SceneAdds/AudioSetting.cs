using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/AudioSetting")]
public class AudioSetting : MonoBehaviour {
	
	
	private SaveAndLoad saveAndLoad;
	

	  
	public void Awake () {
		
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		
		if(saveAndLoad) audio.mute = !saveAndLoad.gameData.Audio;
		else audio.mute = true;
	}
	
	
}
