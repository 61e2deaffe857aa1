/*
 * Makes the camera follow one Target and runs in LateUpdate, after objects have moved for the
 * frame. The position eases toward Target plus Height and Distance, and can be boxed in by the
 * Limit bounds. The view turns toward a separately smoothed look point at height THeight, with yaw
 * held between 160 and 230 degrees. When a CameraSpecialEffectSystem is on the same object, this
 * script passes it the look point and stops steering while that system is enabled.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/CameraControl_Screen_01") ]
public class CameraControl_Screen_01 : MonoBehaviour
{
		public bool Enabled=true;
		private Transform self;
		public Transform Target;
		private Vector3 TargetPos;	
		public float Smooth=5;
		public float Distance=2;
		public float Height=2.5f;

		public float THeight=1.2f;
		/// <summary>
		/// Follow speed used by the lerp. It is set to 0 while disabled and climbs back by 5 per
		/// second up to Smooth, so turning back on eases in instead of snapping; with Smooth 5 this
		/// takes one second.
		/// </summary>
		private float  LerpSmooth;
		
		public bool Limit;
		public float LimitX;
		public float LimitX2;
		public float LimitY;
		public float LimitZ;
		public float LimitZ2;
		private Vector3 pos;
		private    CameraSpecialEffectSystem cameraSpecialEffectSystem;

		public virtual void  Start (){
				self=transform;
				 cameraSpecialEffectSystem = (CameraSpecialEffectSystem) GetComponent(typeof(CameraSpecialEffectSystem));
				
				LerpSmooth =Smooth;
		}
		public virtual void  LateUpdate (){
				if (Target){
						if (Enabled){
								// Example: a Target at (1,0,0) with Height 2.5 and Distance 2
								// gives (1,2.5,2).
								TargetPos =new Vector3(Target.position.x, Height+Target.position.y, Target.position.z+Distance);
				
								if (LerpSmooth < Smooth)  LerpSmooth+= Time.deltaTime*5;else LerpSmooth=Smooth;
								if (Limit){
										TargetPos.x=Clamp(TargetPos.x,LimitX ,LimitX2 );
										if (TargetPos.y > LimitY)TargetPos.y=LimitY;
										TargetPos.z=Clamp(TargetPos.z,LimitZ ,LimitZ2 );
								}
				
								self.position=Vector3.Lerp(self.position,TargetPos, Time.deltaTime * LerpSmooth);
						}else LerpSmooth=0;
						
						pos =Vector3.Lerp(pos, new Vector3(Target.position.x, THeight, Target.position.z), Time.deltaTime * 3);
						if (cameraSpecialEffectSystem){
								cameraSpecialEffectSystem.CameraEffectData.LookAtPos= pos- Vector3.up * 0.3f;
								// This replaces the inspector value every frame, so the later
								// Enabled check uses it at once, while the position step uses it
								// on the next frame.
								Enabled=  !cameraSpecialEffectSystem.Enabled;
						}

						if (Enabled){
								self.LookAt(pos);
								// eulerAngles.y is read in the 0 to 360 range, so the clamp keeps
								// the camera facing into the 160 to 230 degree arc.
								self.eulerAngles=  new Vector3(self.eulerAngles.x,Clamp(self.eulerAngles.y,160 ,230 ),self.eulerAngles.z);
						}
				}
		}
		
		public virtual void  OnDrawGizmosSelected (){
				Gizmos.color = Color.magenta;
				if (Target)
						Gizmos.DrawLine(TargetPos,pos);
		}
		public virtual float  Clamp (float o, float min, float max){
				if (o < min) o = min;
				if (o > max) o = max;
				
				return o;
		}
}
