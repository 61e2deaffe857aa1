/*
 * Drives one character's particle hit effects, its rim-glow material value and its voice sounds.
 * Awake finds particle prefabs by name and picks an Attack/Beaten clip pair from a Resources
 * folder chosen by the CharacterSummary's sex and age. Start makes one instance of each prefab,
 * gathers the CALMEVIO child components, gives the skinned mesh its own material copy and
 * subscribes to the attack, beaten and health-loss events. After that, Update runs every frame,
 * while the event handlers trigger hit effects and randomly chosen voice lines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterEffectAndAudio :MonoBehaviour{//角色音效和特效控制类
	
	/// <summary>
	/// Awake fills these with prefab references; Start replaces each one with this character's own
	/// instance, so all eight prefabs must exist under Resources/Effects before Start runs.
	/// </summary>
	private ParticleControl NormalAttackEffect,FlyWeaponEffect,ShortWeaponEffect,MiddleWeaponEffect,LongWeaponEffect,//特效粒子
	GentlyBeatenEffect,HeavyBeatenEffect,SpecialBeatenEffect;
	
	/// <summary>
	/// Start fills this array from the child components, in the order GetComponentsInChildren
	/// returns them.
	/// </summary>
	private CALMEVIO_Effect[] CALMEVIO_Effects;//动画特效，只有人型才有，0动作大的招式(主动)，1动作大的招式(被动)，2动作较大的招式(主动)，3动作较大的招式(被动)，4动作较平缓的招式(主动)，5动作较平缓的招式(被动)
	/// <summary>
	/// Cached count used as the loop bound by both Update and BeatenedEffectWait.
	/// </summary>
	private int CALMEVIO_EffectsLength;
	
	/// <summary>
	/// Each entry holds a normalized-time window; Update turns that window into a 0/1 rim value and
	/// keeps the last written value in _Value.
	/// </summary>
	private CALMEVIO_Effect_Material[] CALMEVIO_Effect_Materials;
	/// <summary>
	/// Although public, Start overwrites it with the first SkinnedMeshRenderer found in the
	/// children.
	/// </summary>
	public SkinnedMeshRenderer characterMaterial;//角色皮肤材质
	
	
	private CALMEVIO_Audio[] CALMEVIO_Audios;//动画音效，目前只有，0脚步声
	
	private _Attack attack;//攻击状态
	private _Beaten beaten;//被攻击状态
	private CharacterData characterData;//角色数值
	
	/// <summary>
	/// Applied again before every voice play, so a change made at runtime takes effect on the next
	/// sound.
	/// </summary>
	public float audioVolume=1;
	/// <summary>
	/// These stay null unless both clips were found in Awake.
	/// </summary>
	private GameObject audioSourceObj;
	private AudioSource audioSource;
	private AudioClip attackClip;
	private AudioClip beatenClip;
	public virtual void Awake(){
		//加载和实例化所有特效
		Object[] loadEffects = Resources.LoadAll("Effects", typeof(ParticleControl)); 
		ParticleControl[] ParticleControls = new ParticleControl[loadEffects.Length];
		int i;
		for(i = 0 ; i < loadEffects.Length ; i++){
			ParticleControls[i] = loadEffects[i] as ParticleControl;
			
			// Matching uses the exact GameObject name: loaded assets with any other name are
			// ignored, and if two assets share a name, the later one in load order wins.
			if(ParticleControls[i].gameObject.name == "NormalAttackEffect")
				NormalAttackEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "FlyWeaponEffect")
				FlyWeaponEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "ShortWeaponEffect")
				ShortWeaponEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "MiddleWeaponEffect")
				MiddleWeaponEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "LongWeaponEffect")
				LongWeaponEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "GentlyBeatenEffect")
				GentlyBeatenEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "HeavyBeatenEffect")
				HeavyBeatenEffect = ParticleControls[i];
			if(ParticleControls[i].gameObject.name == "SpecialBeatenEffect")
				SpecialBeatenEffect = ParticleControls[i];
			
		}
		
		
		
		//加载和实例化人类音效
		CharacterSummary cs = gameObject.GetComponent<CharacterSummary>();
		Object[] loadClips;
		AudioClip clip = null;
		// Age bands are half-open, so Years 25 matches only the 25~30 folder. Men are covered from
		// 20 to 49 and women from 15 to 24; any other age or sex leaves both clips null.
		if(cs.GetSex()=="男"){
			if(cs.Years >= 20 && cs.Years < 25){
				loadClips = Resources.LoadAll("Man_20~25", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					// Only clips named exactly Attack and Beaten are kept from the folder.
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 25 && cs.Years < 30){
				loadClips = Resources.LoadAll("Man_25~30", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 30 && cs.Years < 35){
				loadClips = Resources.LoadAll("Man_30~35", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 35 && cs.Years < 40){
				loadClips = Resources.LoadAll("Man_35~40", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 40 && cs.Years < 45){
				loadClips = Resources.LoadAll("Man_40~45", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 45 && cs.Years < 50){
				loadClips = Resources.LoadAll("Man_45~50", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
		}
		if(cs.GetSex()=="女"){
			if(cs.Years >= 15 && cs.Years < 20){
				loadClips = Resources.LoadAll("Woman_15~20", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
			if(cs.Years >= 20 && cs.Years < 25){
				loadClips = Resources.LoadAll("Woman_20~25", typeof(AudioClip));
				for (i = 0; i < loadClips.Length; i++) {
					clip = (AudioClip)loadClips[i];
					if(clip.name == "Attack")
						attackClip = clip;
					if(clip.name == "Beaten")
						beatenClip = clip;
				}
			}
		}
		
		
		
		
		// Both clips are needed; with only one, no AudioSource is made, and the play methods are
		// still guarded by their own clip checks.
		if(attackClip && beatenClip){
	      	//添加音效
			audioSourceObj = new GameObject("HumanAudioSource");
	      	// Parenting at zero local offset makes the voice follow the character as it moves.
	      	audioSourceObj.transform.parent = transform;
	      	audioSourceObj.transform.localPosition = Vector3.zero;
	      	audioSource = audioSourceObj.AddComponent<AudioSource>();
	      	audioSourceObj.AddComponent<AudioSetting>();
	      	
	      	
	      	// This default clip is never played directly; the play methods pass their clip to
	      	// PlayOneShot.
	      	audioSource.clip = attackClip;
	      	audioSource.volume = audioVolume;
	      	// With linear rolloff the voice fades to silence at 15 units from the character.
	      	audioSource.maxDistance  = 15;
	      	audioSource.rolloffMode  = AudioRolloffMode.Linear;
		}
	}
	public virtual void Start(){
		
		// The instances are parked 500 units up and out of view until ParticleEnter is called and
		// they are moved to a hit position.
		NormalAttackEffect = Instantiate(NormalAttackEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		FlyWeaponEffect = Instantiate(FlyWeaponEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		ShortWeaponEffect = Instantiate(ShortWeaponEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		MiddleWeaponEffect = Instantiate(MiddleWeaponEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		LongWeaponEffect = Instantiate(LongWeaponEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		GentlyBeatenEffect = Instantiate(GentlyBeatenEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		HeavyBeatenEffect = Instantiate(HeavyBeatenEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		SpecialBeatenEffect = Instantiate(SpecialBeatenEffect, Vector3.up * 500, Quaternion.identity) as ParticleControl;
		
		// GetComponentsInChildren also includes components on this GameObject itself.
		Component[] CALMEVIO_EffectArray = gameObject.GetComponentsInChildren(typeof(CALMEVIO_Effect));
		CALMEVIO_Effects = new CALMEVIO_Effect[(CALMEVIO_EffectArray.Length)];
		int i;
		for (i = 0 ; i < CALMEVIO_Effects.Length ; i++) {
			CALMEVIO_Effects[i] = CALMEVIO_EffectArray[i] as CALMEVIO_Effect;
		}
		CALMEVIO_EffectsLength = CALMEVIO_Effects.Length;
		
		Component[] CALMEVIO_Effect_MaterialArray = gameObject.GetComponentsInChildren(typeof(CALMEVIO_Effect_Material));
		CALMEVIO_Effect_Materials = new CALMEVIO_Effect_Material[(CALMEVIO_Effect_MaterialArray.Length)];
		for (i = 0 ; i < CALMEVIO_Effect_Materials.Length ; i++) {
			CALMEVIO_Effect_Materials[i] = CALMEVIO_Effect_MaterialArray[i] as CALMEVIO_Effect_Material;
		}
		
		
		// The material is cloned so that SetFloat on _RimPower in Update changes only this
		// character, not every renderer that shares the original asset.
		characterMaterial = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		Material oldMaterial = characterMaterial.renderer.sharedMaterial ;
		Material newMaterial = Instantiate(oldMaterial) as Material;
		newMaterial.name = oldMaterial.name + "_Temp";
		characterMaterial.renderer.sharedMaterial = newMaterial;
		
		
		Component[] CALMEVIO_AudioArray = gameObject.GetComponentsInChildren(typeof(CALMEVIO_Audio));
		CALMEVIO_Audios = new CALMEVIO_Audio[(CALMEVIO_AudioArray.Length)];
		for (i = 0 ; i < CALMEVIO_Audios.Length ; i++) {
			CALMEVIO_Audios[i] = CALMEVIO_AudioArray[i] as CALMEVIO_Audio;
		}
		
		
		
		//攻击和被击状态
		attack = gameObject.GetComponentInChildren<_Attack>();
		// Attack success plays the attack voice, a beaten event starts the delayed hit effect, and
		// health loss plays the beaten voice.
		attack.AttackSuccessEvent.AddListener (PlayHumanAttackAudio);
		beaten = gameObject.GetComponentInChildren<_Beaten>();
		beaten.BeatenEvent.AddListener (BeatenEffect);
		//角色状态
		characterData = gameObject.GetComponent<CharacterData>();
		characterData.HealthyMinus.AddListener (PlayHumanBeatenAudio);//监听掉血事件，播放角色音效
		
		// The folder is created at the scene root rather than under the character, so effects
		// placed in the world don't move with it afterward.
		GameObject EffectFolder = new GameObject(gameObject.name + "_Effects");
		NormalAttackEffect.transform.parent = EffectFolder.transform;
		FlyWeaponEffect.transform.parent = EffectFolder.transform;
		ShortWeaponEffect.transform.parent = EffectFolder.transform;
		MiddleWeaponEffect.transform.parent = EffectFolder.transform;
		LongWeaponEffect.transform.parent = EffectFolder.transform;
		GentlyBeatenEffect.transform.parent = EffectFolder.transform;
		HeavyBeatenEffect.transform.parent = EffectFolder.transform;
		SpecialBeatenEffect.transform.parent = EffectFolder.transform;
		
	}
	
	public virtual void Update(){
		
		
		//特效粒子移动
		if(NormalAttackEffect.Open)
			NormalAttackEffect.ParticleStay();
		if(FlyWeaponEffect.Open)
			FlyWeaponEffect.ParticleStay();
		if(ShortWeaponEffect.Open)
			ShortWeaponEffect.ParticleStay();
		if(MiddleWeaponEffect.Open)
			MiddleWeaponEffect.ParticleStay();
		if(LongWeaponEffect.Open)
			LongWeaponEffect.ParticleStay();
		if(GentlyBeatenEffect.Open)
			GentlyBeatenEffect.ParticleStay();
		if(HeavyBeatenEffect.Open)
			HeavyBeatenEffect.ParticleStay();
		if(SpecialBeatenEffect.Open)
			SpecialBeatenEffect.ParticleStay();
		
		int i;
		for (i = 0 ; i < CALMEVIO_EffectsLength ; i++) {
			CALMEVIO_Effects[i].CALMEVIOEffect();
			// Over == 1 is consumed by setting it to 2, so each trigger fires the effect once.
			// Only the Normal mode spawns anything here, but every mode still gets Over set to 2.
			if(CALMEVIO_Effects[i].EffectCreateMode == EffectCreateModes.Anim && CALMEVIO_Effects[i].Over == 1){//由于URSEffect不清楚人物的状态，所以不能放在该脚本中，只能在这里控制
				EffectModes loadMode = CALMEVIO_Effects[i].EffectMode;
				switch(loadMode) {
					case EffectModes.Normal://普通攻击
					NormalAttackEffect.ParticleEnter();
					// The effect is placed at the attack point and faces the same way as the
					// character.
					NormalAttackEffect.transform.position = attack.AttackPos;
					NormalAttackEffect.transform.rotation = transform.rotation;
					break;
				}
				CALMEVIO_Effects[i].Over = 2;
			}
		}
		
		for (i = 0 ; i < CALMEVIO_Effect_Materials.Length ; i++) {
			// Value is 1 only while norTime is in [StartTime, EndTime) and the animation's playing
			// flag is 1. For example, with a window of 0.2 to 0.5, a norTime of 0.3 gives 1, and
			// 0.5 gives 0.
			if(CALMEVIO_Effect_Materials[i].Anim.Anim.norTime >= CALMEVIO_Effect_Materials[i].StartTime
			&& CALMEVIO_Effect_Materials[i].Anim.Anim.norTime < CALMEVIO_Effect_Materials[i].EndTime)
				CALMEVIO_Effect_Materials[i].Value = 1;
			else
				CALMEVIO_Effect_Materials[i].Value = 0;
			if(CALMEVIO_Effect_Materials[i].Anim.Anim.playing != 1)
				CALMEVIO_Effect_Materials[i].Value = 0;
			// Every entry writes the same _RimPower property, so when several entries change in
			// one frame, the last one in the array sets the final value.
			if(CALMEVIO_Effect_Materials[i]._Value != CALMEVIO_Effect_Materials[i].Value){//只有两个值发生改变时才修改材质
				characterMaterial.sharedMaterial.SetFloat("_RimPower",CALMEVIO_Effect_Materials[i].Value);
				CALMEVIO_Effect_Materials[i]._Value = CALMEVIO_Effect_Materials[i].Value;
			}
		}
		
		// Each audio component updates itself every frame; this class only calls it.
		for (i = 0 ; i < CALMEVIO_Audios.Length ; i++) {
			CALMEVIO_Audios[i].CALMEVIO_AudioSet();
		}
		
	}
	
	/// <summary>
	/// Called through beaten.BeatenEvent; the coroutine lets the effect appear a moment after the
	/// hit.
	/// </summary>
	public virtual void BeatenEffect(){//被攻击特效
		StartCoroutine(BeatenedEffectWait());
	}
	
	public virtual IEnumerator BeatenedEffectWait(){
		// The 0.1 s wait happens before BeatenedState and BeatenedPos are read, so the effect uses
		// their values as they stand at that point.
		yield return new WaitForSeconds (0.1f);
		for (int i = 0 ; i < CALMEVIO_EffectsLength ; i++) {
			
			// Only hand-created entries whose AnimTime is above zero trigger an effect; if several
			// entries qualify, the same effect is re-entered and moved once for each of them.
			if(CALMEVIO_Effects[i].EffectCreateMode == EffectCreateModes.Hand
			&& CALMEVIO_Effects[i].AnimTime > 0){
				
				// For NormalHit, the entry's EffectMode picks the gentle or the heavy effect; all
				// other states ignore EffectMode and use a fixed effect.
				if(beaten.BeatenedState == "NormalHit"){
					EffectModes loadMode = CALMEVIO_Effects[i].EffectMode;
					switch(loadMode) {
						case EffectModes.GentlyBeaten://普通中招1
						GentlyBeatenEffect.ParticleEnter();
						// Horizontal position comes from the character and height from
						// BeatenedPos, so the effect appears on the character's body axis at the
						// height of the hit.
						GentlyBeatenEffect.transform.position = 
						new Vector3(transform.position.x,
									beaten.BeatenedPos.y,
									transform.position.z);
						break;
						
						case EffectModes.HeavyBeaten://普通中招2
						HeavyBeatenEffect.ParticleEnter();
						HeavyBeatenEffect.transform.position = 
						new Vector3(transform.position.x,
									beaten.BeatenedPos.y,
									transform.position.z);
						break;
					}
				}
				
				if(beaten.BeatenedState == "FlyWeaponHit"){
					FlyWeaponEffect.ParticleEnter();
					FlyWeaponEffect.transform.position = 
					new Vector3(transform.position.x,
								beaten.BeatenedPos.y,
								transform.position.z);
				}
				if(beaten.BeatenedState == "ShortWeaponHit"){
					ShortWeaponEffect.ParticleEnter();
					ShortWeaponEffect.transform.position = 
					new Vector3(transform.position.x,
								beaten.BeatenedPos.y,
								transform.position.z);
				}
				if(beaten.BeatenedState == "MiddleWeaponHit"){
					MiddleWeaponEffect.ParticleEnter();
					MiddleWeaponEffect.transform.position = 
					new Vector3(transform.position.x,
								beaten.BeatenedPos.y,
								transform.position.z);
				}
				if(beaten.BeatenedState == "LongWeaponHit"){
					LongWeaponEffect.ParticleEnter();
					LongWeaponEffect.transform.position = 
					new Vector3(transform.position.x,
								beaten.BeatenedPos.y,
								transform.position.z);
				}
				
				if(beaten.BeatenedState == "SpecialHit"){
					SpecialBeatenEffect.ParticleEnter();
					SpecialBeatenEffect.transform.position = 
					new Vector3(transform.position.x,
								beaten.BeatenedPos.y,
								transform.position.z);
				}
			}
		}	
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes 10, giving 0 to 9. Values 0 to 3 pass the check, so
	/// about 4 attacks in 10 play a voice.
	/// </summary>
	private int attackTimes;//随机数用于随机播放音效
	public virtual void PlayHumanAttackAudio(){//攻击-人物音效
		if(attackClip){
			attackTimes = Random.Range(0, 10);
			if(attackTimes <= 3){
				audioSource.volume = audioVolume;
				audioSource.Stop();
				audioSource.PlayOneShot(attackClip);
			}
		}
	}
	private int beatenTimes;//随机数用于随机播放音效
	/// <summary>
	/// Triggered by CharacterData.HealthyMinus rather than by the beaten event, and it uses the
	/// same 4-in-10 chance as the attack voice.
	/// </summary>
	public virtual void PlayHumanBeatenAudio(){//角色被攻击-人物音效
		if(beatenClip){
			beatenTimes = Random.Range(0, 10);
			if(beatenTimes <= 3){
				audioSource.volume = audioVolume;
				audioSource.Stop();
				audioSource.PlayOneShot(beatenClip);
			}
		}
	}
	
}
