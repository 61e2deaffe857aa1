/*
 * Keeps the camera at a fixed offset from the target's ground position, eases a look point 1.5
 * above it, and passes that point to CameraSpecialEffectSystem. While that system is enabled, this
 * script stops moving and aiming the camera and _Target freezes. On return the follow speed ramps
 * back up.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/CameraControl_Screen_03") ]
public class CameraControl_Screen_03 : MonoBehaviour
{
		public bool Enabled=true;
		public Transform Target;
		private Vector3 _Target;
		private Vector3 LookPos;
		private Transform Self;
		private Vector3 SelfPos;
		
		public float Smooth=3;
		private float  LerpSmooth;
		private    CameraSpecialEffectSystem cameraSpecialEffectSystem;

		public virtual void  Start (){
				Self=transform;
				
				cameraSpecialEffectSystem = (CameraSpecialEffectSystem) GetComponent(typeof(CameraSpecialEffectSystem));
				
				LerpSmooth =Smooth;
		}
		public virtual void  LateUpdate (){
				if (Target){
						if (Enabled){
								_Target=new Vector3(Target.position.x, 0,Target.position.z);
				
								// LerpSmooth drops to 0 while disabled and climbs 5 per second
								// back to Smooth, so with Smooth 3 full follow speed returns after
								// 0.6 s.
								if (LerpSmooth < Smooth)  LerpSmooth+= Time.deltaTime*5;else LerpSmooth=Smooth;
								SelfPos=_Target+new Vector3(-0.5f,2,5);
								Self.position=Vector3.Lerp(Self.position,SelfPos, Time.deltaTime * LerpSmooth);
						}else LerpSmooth=0;
			
						LookPos=Vector3.Lerp(LookPos,_Target+Vector3.up *1.5f, Time.deltaTime * Smooth);
						if (cameraSpecialEffectSystem){
								cameraSpecialEffectSystem.CameraEffectData.LookAtPos= LookPos- Vector3.up * 0.7f;
								// Enabled is refreshed after this frame's move, so the move above
								// used last frame's value and only the aiming below sees the new
								// one.
								Enabled=  !cameraSpecialEffectSystem.Enabled;
						}
						if (Enabled){
								Self.LookAt(LookPos);
								if (Self.position.z > 19)Self.position=new Vector3(Self.position.x,	Self.position.y,19	);
								Self.position=new Vector3(Clamp(Self.position.x,-10 ,5 ),Self.position.y,Self.position.z);
								Self.eulerAngles=  new Vector3(Self.eulerAngles.x,Clamp(Self.eulerAngles.y,165 ,210 ),Self.eulerAngles.z);
						}
				}
		}

		public virtual float  Clamp (float o, float min, float max){
				if (o < min) o = min;
				if (o > max) o = max;
				
				return o;
		}
}
