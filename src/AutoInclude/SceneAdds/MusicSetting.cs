using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/MusicSetting")]
public class MusicSetting : MonoBehaviour {
	
	
	private SaveAndLoad saveAndLoad;
	

	  
	public void Awake () {
		
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		
		if(saveAndLoad) audio.mute = !saveAndLoad.gameData.Music;
		else audio.mute = true;
	}
	
	
}
