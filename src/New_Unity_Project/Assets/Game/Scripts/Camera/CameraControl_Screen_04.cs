/*
 * Places the camera CameraDistancce units along -x from the target at a fixed CameraHeight,
 * shifted Offize in z and capped at z 15. Both it and a look point raised TargetHeight above the
 * target ease in at rate 3. Control yields to CameraSpecialEffectSystem while that system is
 * enabled.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/CameraControl_Screen_04") ]
public class CameraControl_Screen_04 : MonoBehaviour
{
		public bool Enabled=true;
		public Transform Target;
		private Vector3 _Target;
		public float TargetHeight=1.5f;
		private Vector3 LookPoint;
		
		private Vector3 CameraPos;
		public float CameraHeight=2;
		public float CameraDistancce=3;
		public float Offize=1;
		private Transform self;
		private    CameraSpecialEffectSystem cameraSpecialEffectSystem;

		public virtual void  Start (){
				self=transform;
				cameraSpecialEffectSystem = (CameraSpecialEffectSystem) GetComponent(typeof(CameraSpecialEffectSystem));
		}
		public virtual void  LateUpdate (){
				if (Target){
						this._Target=Target.position;
						this._Target.y =						 this._Target.y+TargetHeight;
						CameraPos=Target.position;
						CameraPos.x=					 CameraPos.x-CameraDistancce;
						CameraPos.y=					CameraHeight;
						CameraPos.z=					 CameraPos.z+Offize;
						if (CameraPos.z > 15)	CameraPos.z=15;

						if (cameraSpecialEffectSystem){
								// LookPoint is only updated below, so the effect system gets last
								// frame's point, one unit lower.
								cameraSpecialEffectSystem.CameraEffectData.LookAtPos= LookPoint- Vector3.up;
								Enabled= !cameraSpecialEffectSystem.Enabled;
						}

						if (Enabled){
								self.position=Vector3.Lerp(self.position,CameraPos, Time.deltaTime*3  );
								LookPoint=Vector3.Lerp(LookPoint,this._Target, Time.deltaTime*3  );
								self.LookAt(LookPoint);
						}
				}
		}
}
