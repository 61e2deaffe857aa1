/*
 * Update eases the camera to a spot 3.5 back in x, Height above and 1.5 back in z from the target,
 * clamped to x -10..10 and z -18..-5. LateUpdate then aims it at a point easing toward the target
 * at fixed THeight.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/CameraControl_Screen_06") ]
public class CameraControl_Screen_06 : MonoBehaviour
{
		private Transform self;
		public Transform Target;
		private Vector3 TargetPos;	
		public float Smooth=5;
		public float Height=2.5f;
		
		public float THeight=1.2f;
		private float  LerpSmooth;
		private Vector3 pos;

		public virtual void  Start (){
			self=transform;
		}
		public virtual void  Update (){
			if (Target){
				TargetPos =new Vector3(Target.position.x-3.5f, Height+Target.position.y, Target.position.z-1.5f);
				
				self.position=Vector3.Lerp(self.position,TargetPos, Time.deltaTime *  Smooth);

				self.position=new Vector3(Clamp(self.position.x,-10 ,10 ),self.position.y,self.position.z );
				
				self.position=new Vector3(self.position.x,self.position.y,Clamp(self.position.z,-18 ,-5 ));
			}
		}
		/// <summary>
		/// Runs after Update, so the aim uses this frame's clamped position.
		/// </summary>
		public virtual void  LateUpdate () {
			if (Target){
				pos =Vector3.Lerp(pos, new Vector3(Target.position.x, THeight, Target.position.z), Time.deltaTime * 3);
				
				self.LookAt(pos);
			}	
		}

		/// <summary>
		/// Draws the unclamped goal from the last Update, not where the clamped camera will settle.
		/// </summary>
		public virtual void  OnDrawGizmosSelected (){
			Gizmos.color = Color.magenta;
			if (Target)
				Gizmos.DrawLine(transform.position,TargetPos);
		}
		public virtual float  Clamp (float o, float min, float max){
			if (o < min) o = min;
			if (o > max) o = max;
			
			return o;
		}
}
