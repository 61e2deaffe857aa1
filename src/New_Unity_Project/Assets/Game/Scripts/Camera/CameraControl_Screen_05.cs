/*
 * Frames two fighters the same way as the Screen_02 camera, using a wider area for the camera. The
 * camera aims at an eased midpoint between Target.Self and Target.Target. It backs off until half
 * their separation plus 1 fits inside half the field of view, and it keeps its horizontal bearing
 * from the midpoint through CameraPos. It is then clamped to x -10..9 and z -7.5..7 and pinned at
 * CameraHeight. A CharacterLogic is also fetched from the root of Target's hierarchy, and a
 * CameraSpecialEffectSystem on the same object takes over while enabled.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/CameraControl_Screen_05") ]
public class CameraControl_Screen_05 : MonoBehaviour
{
		public bool Enabled=true;
		private CharacterLogic	characterLogic;
		public _Target	Target;
		private Vector3 MidPoint;
		
		private Vector3 _MidPoint;
		private float tan;
		private float length;
		private float _distance;
		public float Distance=3;
		
		private Vector3 CameraPos;
		public float Smooth=3;
		private float  LerpSmooth;
		
		public float TargetHeight=1;
		public float CameraHeight=2;
		
		private    CameraSpecialEffectSystem cameraSpecialEffectSystem;

		public virtual void  Start (){
			tan=Mathf.Tan(GetComponent<Camera>().fieldOfView*0.5f*Mathf.Deg2Rad);
			cameraSpecialEffectSystem = (CameraSpecialEffectSystem) GetComponent(typeof(CameraSpecialEffectSystem));
			
			LerpSmooth =Smooth;
		}
		public virtual void  LateUpdate (){
			if (Target){
				// The lookup is retried every frame until a CharacterLogic is found.
				if (!characterLogic)
					characterLogic=	 (CharacterLogic)	Target.transform.root.GetComponent(typeof(CharacterLogic));
				
				_MidPoint= (Target.Self.character.position+ Target.Target.character.position)*0.5f+ Vector3.up *(Target.Self.character.position.y *0.5f+TargetHeight );
				
				MidPoint=Vector3.Lerp(MidPoint,_MidPoint, Time.deltaTime*Smooth);
				// Only the horizontal part of the lerp persists, because the height is forced to
				// TargetHeight.
				MidPoint.y=TargetHeight;
				
				if (cameraSpecialEffectSystem){
									cameraSpecialEffectSystem.CameraEffectData.LookAtPos=MidPoint;
					// This overrides the inspector toggle every frame while the effect system is
					// present.
					Enabled= !cameraSpecialEffectSystem.Enabled;
				}

				if (Enabled){
					transform.LookAt(MidPoint);
					
					if (LerpSmooth <Smooth )LerpSmooth+= Time.deltaTime*5;else LerpSmooth=Smooth;
				}else LerpSmooth=0;
		
				length=(Target.Self.character.position- Target.Target.character.position).magnitude*0.5f+1;
				_distance=length/tan;
				// Example: fov 60 (tan of about 0.577) with fighters 2 apart gives 2/0.577, about
				// 3.5; fighters closer together fall back to Distance.
				if (_distance < Distance)
					_distance=Distance;
				CameraPos=fixedLength(CameraPos,MidPoint,_distance);
		
				// Positions past these bounds are first pulled toward (-0.5, 0) so later frames
				// steer back inside, then clamped hard below.
				if (CameraPos.x < -10 || CameraPos.x >9 || CameraPos.z < -7.5f || CameraPos.z > 7)
					CameraPos=Vector3.Lerp(CameraPos,new Vector3(-0.5f,CameraPos.y,0), Time.deltaTime*10);
		
		   	if (CameraPos.x < -10) CameraPos.x= -10;
				if (CameraPos.x >9) CameraPos.x=9;
				if (CameraPos.z < -7.5f) CameraPos.z=-7.5f;
				if (CameraPos.z > 7) CameraPos.z=7;
		
				transform.position=Vector3.Lerp(transform.position,CameraPos,Time.deltaTime*LerpSmooth);
					transform.position=new Vector3(transform.position.x, CameraHeight,transform.position.z);
			}
		}

		/// <summary>
		/// Same flattened projection as in the other camera; it returns Self when the two points
		/// share x and z.
		/// </summary>
		public virtual Vector3 fixedLength (Vector3 _Target,Vector3 Self,float length){
			return (new Vector3(_Target.x, 0 ,_Target.z)- new Vector3(Self.x,0,Self.z)).normalized*length+Self;
		}
		
		public virtual void  OnDrawGizmosSelected (){
			Gizmos.color = Color.yellow;
			if (Target && Target.Target.character)
				Gizmos.DrawLine(Target.Self.character.position,Target.Target.character.position);
			Gizmos.DrawLine(MidPoint, transform.position);
		}
}
