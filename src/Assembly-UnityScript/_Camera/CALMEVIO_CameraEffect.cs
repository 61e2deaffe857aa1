/*
 * Times camera effects against the normalized time of the character animation on the same object.
 * Start builds, for each shake, a float array of trigger times from its text plus a matching array
 * of fired flags, finds the scene's CameraSpecialEffectSystem, and removes this component unless
 * its root is named MainPlayer. That system then calls CALMEVIOCameraEffect each frame to read the
 * animation phase, and Shaked to hand over any shake whose time has passed.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/CALMEVIO_CameraEffect")]
public class CALMEVIO_CameraEffect : MonoBehaviour
{
	private CALMEVIO_Anim Anim;
	
	[Range(0, 1)]
	public float EffectMin;
	
	[Range(0, 1)]
	public float EffectMax;
	
	[Header("摄像机效果")]
	public cameraEffectDatas CameraEffectData;

	private CameraSpecialEffectSystem cameraSpecialEffectSystem;
	
	private float[] HorizontalShakeTime;
	private bool[] HorizontalShakeState;
	
	private float[] VerticalShakeTime;
	private bool[] VerticalShakeState;
	
	private float[] BeforeAfterShakeTime;
	private bool[] BeforeAfterShakeState;

	/// <summary>
	/// Shared loop counter for SetShakeTimes, Shaked and ShakedReset; each one sets it to zero
	/// before use.
	/// </summary>
	private int i;
	
	public CALMEVIO_CameraEffect()
	{
		EffectMin = 0.05f;
		EffectMax = 0.8f;
		CameraEffectData = new cameraEffectDatas();
	}

	public virtual void Reset ()
	{
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}
	
	public virtual void Start ()
	{
		if(!Anim) Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
		
		HorizontalShakeTime = SetShakeTimes(CameraEffectData.HorizontalShake.times);
		HorizontalShakeState = new bool[HorizontalShakeTime.Length];
 
		VerticalShakeTime = SetShakeTimes(CameraEffectData.VerticalShake.times);
		VerticalShakeState = new bool[VerticalShakeTime.Length];
 
		BeforeAfterShakeTime = SetShakeTimes(CameraEffectData.BeforeAfterShake.times);
		BeforeAfterShakeState = new bool[BeforeAfterShakeTime.Length];
		
		cameraSpecialEffectSystem = (CameraSpecialEffectSystem)FindObjectOfType(typeof(CameraSpecialEffectSystem));
		if(transform.root.name != "MainPlayer") Destroy(this);
	}
	 
	/// <summary>
	/// Returns 0 up to EffectMin, 1 above EffectMin up to EffectMax, and 2 above EffectMax, using
	/// the absolute normalized time; with 0.05 and 0.8, a time of 0.5 gives 1 and 0.9 gives 2.
	/// </summary>
	public virtual int CALMEVIOCameraEffect ()
	{
		int state = 0;
		
	   	if(Mathf.Abs(Anim.Anim.norTime) > EffectMin && Mathf.Abs(Anim.Anim.norTime) <= EffectMax)
			state = 1;
		
		if(Mathf.Abs(Anim.Anim.norTime) > EffectMax)
			state = 2;
		
		return state;
	}
	
	public virtual float[] SetShakeTimes (string t)
	{
		// The entry count comes from the "@" separator, and float.Parse throws on any entry that
		// is not a number.
		var length = Underworld.GetTextLength(t, "@");

		float[] times = new float[length];
		for(i = 0; i < length; i ++)
			times[i] = float.Parse(Underworld.GetTextInfos(t, "@", "#", i));
 
		return times;
	}
	
	public virtual void Shaked ()
	{
		// Each threshold fires once: its flag latches when the time passes it while still below 1,
		// and the shake is copied only if a system was found.
		for(i = 0; i < HorizontalShakeTime.Length; i ++)
			if(!HorizontalShakeState[i] && Anim.Anim.norTime > HorizontalShakeTime[i] && Anim.Anim.norTime < 1)
		{
			HorizontalShakeState[i] = true;
			if(cameraSpecialEffectSystem)
				cameraSpecialEffectSystem.CameraEffectData.HorizontalShake = CameraEffectData.GetShake(CameraEffectData.HorizontalShake);
		}

		for(i = 0; i < VerticalShakeTime.Length; i ++)
			if(!VerticalShakeState[i] && Anim.Anim.norTime > VerticalShakeTime[i] && Anim.Anim.norTime < 1)
		{
			VerticalShakeState[i] = true;
			if(cameraSpecialEffectSystem)
				cameraSpecialEffectSystem.CameraEffectData.VerticalShake = CameraEffectData.GetShake(CameraEffectData.VerticalShake);
		}

		for(i = 0; i < BeforeAfterShakeTime.Length; i ++)
			if(!BeforeAfterShakeState[i] && Anim.Anim.norTime > BeforeAfterShakeTime[i] && Anim.Anim.norTime < 1)
		{
			BeforeAfterShakeState[i] = true;
			if(cameraSpecialEffectSystem)
				cameraSpecialEffectSystem.CameraEffectData.BeforeAfterShake = CameraEffectData.GetShake(CameraEffectData.BeforeAfterShake);
		}
 
		// 播放动作结束后重置抖动状态
		if(Anim.Anim.playing != Anims.Ready) ShakedReset();
	}
 
	/// <summary>
	/// Shaked calls this whenever playing differs from Ready, so flags latch only while playing is
	/// Ready.
	/// </summary>
	public virtual void ShakedReset ()
	{
		for(i = 0; i < HorizontalShakeTime.Length; i ++)
			HorizontalShakeState[i] = false;
 
		for(i = 0; i < VerticalShakeTime.Length; i ++)
			VerticalShakeState[i] = false;
 
		for(i = 0; i < BeforeAfterShakeTime.Length; i ++)
			BeforeAfterShakeState[i] = false;
	}
	
	public virtual void Main (){}
}
