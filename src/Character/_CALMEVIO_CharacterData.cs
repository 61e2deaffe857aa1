/*
 * Supplies health and power amounts on only one call per animation pass. Start stores the
 * configured amounts; each call to CALMEVIO_CharacterDataSet zeroes the public values and restores
 * them only when normalized time has passed AudioAnimTime, so readers see non-zero values just at
 * that point.
 */
using System;

using UnityEngine;

[Serializable]
public class CALMEVIO_CharacterData : MonoBehaviour {
	private CALMEVIO_Anim Anim;

	[Header("●读取播放音效的时间")]
	public float AudioAnimTime = 0.3f;

	/// <summary>
	/// 0 waiting, 1 active; it returns to 0 only when normalized time is exactly 0.
	/// </summary>
	[HideInInspector]
	public int Over;

	private float AnimTime;

	[Header("●人物计量的“加”和“减”")]
	public DataValueModes HealthyValueMode = DataValueModes.Minus;

	public float LocalHealthy;

	private float _LocalHealthy;

	public DataValueModes PowerValueMode;

	public float LocalPower;

	private float _LocalPower;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
		// Copies the audio component's threshold so the data and the sound line up.
		CALMEVIO_Audio characterAudio = (CALMEVIO_Audio)GetComponent(typeof(CALMEVIO_Audio));
		if (characterAudio != null) {
			AudioAnimTime = characterAudio.AudioAnimTime;
		}
	}

	[ContextMenu("GetAudioTime")]
	public virtual void GetAudioTime() {
		CALMEVIO_Audio characterAudio = (CALMEVIO_Audio)GetComponent(typeof(CALMEVIO_Audio));
		if (characterAudio != null) {
			AudioAnimTime = characterAudio.AudioAnimTime;
		}
	}

	public virtual void Start() {
		if (Anim == null) {
			Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
		}
		_LocalHealthy = LocalHealthy;
		_LocalPower = LocalPower;
	}

	public virtual void CALMEVIO_CharacterDataSet() {
		AnimTime = Mathf.Abs(Anim.Anim.norTime);
		LocalHealthy = 0;
		LocalPower = 0;
		if (Mathf.Abs(Anim.Anim.norTime) == 0) {
			Over = 0;
		}
		if (Over == 0 && !(Mathf.Abs(Anim.Anim.norTime) <= AudioAnimTime)) {
			Over = 1;
		}
		if (Over == 1) {
			LocalHealthy = _LocalHealthy;
			LocalPower = _LocalPower;
		}
	}
}
