/*
 * Stores camera move and shake settings. CameraEffectSet merges another settings object in;
 * ShakeSet, called per frame, shakes the camera on three local axes until each ShakeData timer
 * reaches zero.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraEffectDatas
{
	[Header("摄像机目标点")]
	public Vector3 LookAtPos;
	
	[Header("摄像机到目标点的距离")]
	public bool ZMove;
	
	public float Distance;
	
	[Range(0, 1)]
	public float times;
	
	[Header("水平(Left > 0, Up > 0, Forward > 0)")]
	public bool HorizontalMove;
	
	public float HorizontalMoveSpeed;
	
	[Header("垂直(Left > 0, Up > 0, Forward > 0)")]
	public bool VerticalMove;
	
	public float VerticalMoveSpeed;
	
	[Header("前后(Left > 0, Up > 0, Forward > 0)")]
	public bool BeforeAfter;
	
	public float BeforeAfterSpeed;
	
	[Header("水平抖动")]
	[Header("摄像机抖动方式")]
	public ShakeData HorizontalShake;
	
	[Header("垂直抖动")]
	public ShakeData VerticalShake;
	
	[Header("前后抖动")]
	public ShakeData BeforeAfterShake;
	
	public cameraEffectDatas()
	{
		Distance = 2;
		HorizontalShake = new ShakeData();
		VerticalShake = new ShakeData();
		BeforeAfterShake = new ShakeData();
	}
	
	/// <summary>
	/// Flags are only switched on, never off; then values are copied for every flag now on here, so
	/// a flag enabled earlier takes newEffect's value even when newEffect leaves it off.
	/// </summary>
	public virtual void  CameraEffectSet( cameraEffectDatas  newEffect )
	{
		if(newEffect.ZMove) ZMove = newEffect.ZMove;
		if(newEffect.HorizontalMove) HorizontalMove = newEffect.HorizontalMove;
		if(newEffect.VerticalMove) VerticalMove = newEffect.VerticalMove;
		if(newEffect.BeforeAfter) BeforeAfter = newEffect.BeforeAfter;
		
		if(ZMove)
		{
			Distance = newEffect.Distance;
			times = newEffect.times;
		}
		if(HorizontalMove) HorizontalMoveSpeed = newEffect.HorizontalMoveSpeed;
		if(VerticalMove) VerticalMoveSpeed = newEffect.VerticalMoveSpeed;
		if(BeforeAfter) BeforeAfterSpeed = newEffect.BeforeAfterSpeed;
	}
	
	public virtual  ShakeData GetShake( ShakeData  newShake )
	{
		 // A fresh instance keeps SetShake's countdown from altering the source; times is not
		 // copied.
		 ShakeData  data = new ShakeData();
		data.time = newShake.time;
		data.speed = newShake.speed;
		data.length = newShake.length;
		return data;
	}
	
	public virtual  ShakeData SetShake( ShakeData  newShake ,  Transform  cam ,  Vector3  direction  )
	{
		if(newShake.time > 0)
		{
			newShake.time -= Time.deltaTime;
			// PingPong over 0..2 minus 1 gives -1..1, so each frame moves the camera locally by up
			// to 0.01 × length; at speed 5 one full swing takes 0.08 s.
			cam.Translate(direction * (Mathf.PingPong(Time.time * newShake.speed * 10, 2) - 1) * 0.01f * newShake.length);
		}
		else
		{
			newShake.time = 0;
		}
		return newShake;
	}
	
	public virtual void  ShakeSet( Transform  cam )
	{
		HorizontalShake = SetShake(HorizontalShake, cam, Vector3.left);
		VerticalShake = SetShake(VerticalShake, cam, Vector3.up);
		BeforeAfterShake = SetShake(BeforeAfterShake, cam, Vector3.forward);
	}
}
