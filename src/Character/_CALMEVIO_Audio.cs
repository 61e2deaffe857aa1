/*
 * Plays a one-shot sound once per pass through an animation. Start makes a child AudioSource and,
 * in GetMessage mode, gathers every attack message component on the same object. CALMEVIO_AudioSet
 * either plays once each time a message enters its active window, or in Man mode plays once when
 * normalized time passes AudioAnimTime. In Man mode it swaps in the beaten clip unless the
 * character's _Beaten state is a normal or special hit.
 */
using System;

using UnityEngine;

[Serializable]
public class CALMEVIO_Audio : MonoBehaviour {
	public CALMEVIO_Attack_Message[] messages;

	/// <summary>
	/// Latch per message: 0 waiting, 1 just entered the window, 2 already played.
	/// </summary>
	private int[] openStates;

	public AudioSets AudioSet;

	public CALMEVIO_Anim Anim;

	public float AudioAnimTime = 0.3f;

	/// <summary>
	/// Latch for Man mode: 0 waiting, 1 play now, 2 played; it resets only when normalized time is
	/// exactly 0.
	/// </summary>
	private int Over;

	private float AnimTime;

	public AudioClip audioClip;

	public float audioVolume = 1;

	private GameObject audioSourceObj;

	private AudioSource audioSource;

	public AudioClip beatenAudioClip;

	private AudioClip _audioClip;

	private _Beaten beaten;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}

	public virtual void PlayAudioStart() {
		if (audioClip != null) {
			// The child sits at the character's origin so the sound follows it, fading linearly
			// out to 50 units.
			audioSourceObj = new GameObject("AudioSource");
			audioSourceObj.transform.parent = this.transform;
			audioSourceObj.transform.localPosition = Vector3.zero;
			audioSource = (AudioSource)audioSourceObj.AddComponent(typeof(AudioSource));
			audioSourceObj.AddComponent(typeof(AudioSetting));
			audioSource.clip = audioClip;
			audioSource.volume = audioVolume;
			audioSource.maxDistance = 50;
			audioSource.rolloffMode = AudioRolloffMode.Linear;
		}
		if (beatenAudioClip != null) {
			// _audioClip keeps the original clip so it can be restored after the beaten clip has
			// been swapped in.
			beaten = (_Beaten)this.transform.root.GetComponentInChildren(typeof(_Beaten));
			_audioClip = audioClip;
		}
	}

	public virtual void Start() {
		PlayAudioStart();
		if (AudioSet == AudioSets.GetMessage) {
			Component[] components = this.gameObject.GetComponents(typeof(CALMEVIO_Attack_Message));
			messages = new CALMEVIO_Attack_Message[components.Length];
			for (int i = 0; i < components.Length; i += 1) {
				messages[i] = components[i] as CALMEVIO_Attack_Message;
			}
			// openStates is only allocated when at least one message exists; with none, the loop
			// in CALMEVIO_AudioSet never indexes it.
			if (messages.Length > 0) {
				openStates = new int[messages.Length];
			}
		}
	}

	public virtual void CALMEVIO_AudioSet() {
		if (AudioSet == AudioSets.GetMessage) {
			for (int i = 0; i < messages.Length; i += 1) {
				CALMEVIO_Attack_Message message = messages[i];
				// E.g. a message's state goes 0, 1, 1, 2: the latch goes 0, 1 then plays and
				// becomes 2, stays 2, then resets to 0, so the sound plays once per window.
				if (message.MessageLimit.state == 0 || message.MessageLimit.state == 2) {
					openStates[i] = 0;
				}
				if (openStates[i] == 0 && message.MessageLimit.state == 1) {
					openStates[i] = 1;
				}
				if (openStates[i] == 1) {
					AudioPlay();
					openStates[i] = 2;
				}
			}
		} else if (AudioSet == AudioSets.Man) {
			AnimTime = Mathf.Abs(Anim.Anim.norTime);
			if (Mathf.Abs(Anim.Anim.norTime) == 0) {
				Over = 0;
			}
			if (Over == 0 && !(Mathf.Abs(Anim.Anim.norTime) <= AudioAnimTime)) {
				Over = 1;
			}
			if (Over == 1) {
				if (beatenAudioClip != null) {
					audioClip = beatenAudioClip;
					// beaten is only looked up in PlayAudioStart when a beaten clip was set, which
					// is the same condition guarding this line.
					if (beaten.BeatenedState == "NormalHit" || beaten.BeatenedState == "SpecialHit") {
						audioClip = _audioClip;
					}
				}
				AudioPlay();
				Over = 2;
			}
		}
	}

	public virtual void AudioPlay() {
		// No source exists when audioClip was null at start, so nothing plays.
		if (!audioSource)
			return;
		audioSource.volume = audioVolume;
		audioSource.Stop();
		audioSource.PlayOneShot(audioClip);
	}
}
