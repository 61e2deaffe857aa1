/*
 * A pickup that bobs up and down. When a collider named Character enters its trigger, it adds
 * health or power to that character's CharacterData according to its own object name, plays an
 * optional one-shot sound and deactivates itself.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Scene/SceneProp")]
public class SceneProp : MonoBehaviour {
	
	
	private Transform self;
	
	public AudioClip audioClip;
	
	 public float audioVolume = 1;

	  
	public void Start () {
		self = transform;
	}
	
	 
	public void Update () {
	
		// PingPong over 0..0.5 plus 0.3 keeps the world height between 0.3 and 0.8, moving 2.5
		// seconds each way.
		var height = Mathf.PingPong(Time.time * 0.2f, 0.5f) + 0.3f;
		
		var pos = transform.position;
		pos.y = height;
		transform.position = pos;
	}
	
	
	public void OnTriggerEnter (Collider character) {
	
		if(character.name != "Character") return;
		
		CharacterData _CharacterData = character.transform.root.GetComponent(typeof(CharacterData)) as CharacterData;
		
		// The bonus is picked by exact object name. A name that matches none of the six still
		// plays the sound and hides the prop.
		if(self.name == "Healthy_Max") _CharacterData.Healthy += 60;
		if(self.name == "Healthy_Middle") _CharacterData.Healthy += 35;
		if(self.name == "Healthy_Min") _CharacterData.Healthy += 25;
		
		if(self.name == "Power_Max") _CharacterData.Power += 200;
		if(self.name == "Power_Middle") _CharacterData.Power += 100;
		if(self.name == "Power_Min") _CharacterData.Power += 50;
		 
		if(audioClip) PlayAudioClip(audioClip,self.position,audioVolume);
		
		self.gameObject.SetActive(false);
		
	}
	    
	/// <summary>
	/// The sound plays from a separate GameObject that is destroyed after the clip's length, so it
	/// outlives the deactivated prop.
	/// </summary>
	public AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent(typeof(AudioSource)) as AudioSource;
		source.clip = clip;
		source.volume = volume;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.Play ();
		Destroy(go, clip.length);
		return source;
	}
}
