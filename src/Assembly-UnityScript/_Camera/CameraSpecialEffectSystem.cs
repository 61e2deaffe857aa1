/*
 * Applies the camera effects that the scene's CALMEVIO_CameraEffect components request, in
 * LateUpdate. Each frame it first lets its own shake data act on the camera. It then asks every
 * effect that wants a move whether its animation is in phase 1, and passes the data of each such
 * effect to CameraEffectSet. It also lets every effect hand over shakes that have come due. If any
 * effect was active, the camera dollies, moves and turns to LookAtPos, and EffectReset then clears
 * the move flags, so an effect must set them again every frame.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/CameraSpecialEffectSystem")]
public class CameraSpecialEffectSystem : MonoBehaviour
{
	public bool Enabled;
	
	public cameraEffectDatas CameraEffectData;
	
	public CALMEVIO_CameraEffect[] CALMEVIO_CameraEffects;

	private Transform Self;
	
	public CameraSpecialEffectSystem() { CameraEffectData = new cameraEffectDatas(); }
	
	public virtual void Start ()
	{
		Self = transform;
		GetEffects();
	}
	
	// 获取场景中的特效
	[ContextMenu("GetEffects")]
	public virtual void GetEffects ()
	{
		// Only the components present when this runs are listed; later ones need another
		// GetEffects call, which the context menu can also make.
		var effects = (CALMEVIO_CameraEffect[])FindObjectsOfType(typeof(CALMEVIO_CameraEffect));
		CALMEVIO_CameraEffects = new CALMEVIO_CameraEffect[effects.Length];		
		for(int i = 0; i < CALMEVIO_CameraEffects.Length; i++)
		   CALMEVIO_CameraEffects[i] = effects[i];
	}
	
	// LaterUpdate 确保运动在所有角色都计算过动画之后再执行
	public virtual void LateUpdate ()
	{
		Enabled = false;
		CameraEffectData.ShakeSet(Self);
		 
		for(int i = 0; i < CALMEVIO_CameraEffects.Length; i++)
		{
			if(CALMEVIO_CameraEffects[i].CameraEffectData.ZMove || CALMEVIO_CameraEffects[i].CameraEffectData.HorizontalMove || CALMEVIO_CameraEffects[i].CameraEffectData.VerticalMove || CALMEVIO_CameraEffects[i].CameraEffectData.BeforeAfter)
				if(CALMEVIO_CameraEffects[i].CALMEVIOCameraEffect() == 1)
			{
				Enabled = true;
				CameraEffectData.CameraEffectSet(CALMEVIO_CameraEffects[i].CameraEffectData);
			}
			CALMEVIO_CameraEffects[i].Shaked();
		}
		
		// 更新摄像机位置及角度
		if(Enabled)
		{
			CameraDirectionUpdate();
			CameraMoveUpdate();
			Self.LookAt(CameraEffectData.LookAtPos);
		}
		EffectReset();
	}
	
	public virtual void CameraDirectionUpdate ()
	{
		if(CameraEffectData.ZMove)
			Self.Translate(Vector3.forward * ((CameraEffectData.LookAtPos - Self.position).magnitude - CameraEffectData.Distance) * CameraEffectData.times);
	}
	
	public virtual void CameraMoveUpdate ()
	{
		// to Left
		if(CameraEffectData.HorizontalMove)
			Self.Translate(Vector3.left * Time.deltaTime * CameraEffectData.HorizontalMoveSpeed);
		// to Up
		if(CameraEffectData.VerticalMove)
			Self.Translate(Vector3.up * Time.deltaTime * CameraEffectData.VerticalMoveSpeed);
		// to Forward
		if(CameraEffectData.BeforeAfter)
			Self.Translate(Vector3.forward * Time.deltaTime * CameraEffectData.BeforeAfterSpeed);
	}
	
	public virtual void EffectReset ()
	{
		CameraEffectData.ZMove = false;
		CameraEffectData.Distance = 2;
		CameraEffectData.times = 0;
		CameraEffectData.HorizontalMove = false;
		CameraEffectData.HorizontalMoveSpeed = 0;
		CameraEffectData.VerticalMove = false;
		CameraEffectData.VerticalMoveSpeed = 0;
		CameraEffectData.BeforeAfter = false;
		CameraEffectData.BeforeAfterSpeed = 0;
	}
	
	public virtual void Main (){}
}
