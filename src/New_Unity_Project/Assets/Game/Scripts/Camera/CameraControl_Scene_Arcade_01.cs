/*
 * Eases the camera toward the target's x at a fixed Height and a depth of Distance plus an offset
 * that grows once the camera is left of x -21.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraControl_Scene_Arcade_01 : MonoBehaviour
{
		private Transform self;
		public Transform Target;
		private Vector3 TargetPos;	
		public float Smooth=5;
		public float Distance=5;
		private float _distance;
		public float Height=4;

		public virtual void  Start (){
				self=transform;
		}
		public virtual void  Update (){
				if (Target){
						TargetPos =new Vector3(Target.position.x, Height, Distance+_distance);
			
						self.position=Vector3.Lerp(self.position,TargetPos, Smooth * Time.deltaTime);
				}
				
				if (self.position.x > 64)
				{
                    self.position = new Vector3(64, self.position.y, self.position.z);
				}
				
				if (self.position.x >= -21){
						_distance=0;
				}
				// Between x -27 and -21 the offset eases toward the target's z plus 1.4 (z 0.6
				// gives 2), and it only moves the camera on the next frame.
				if (self.position.x < -21)
						if (self.position.x >= -27)if (Target)						
								if (Target.position.z > -1.4f)
										_distance= Mathf.Lerp(_distance,Target.position.z+1.4f,Time.deltaTime*Smooth);

				if (self.position.x < -27)
						_distance= Mathf.Lerp(_distance,19,Time.deltaTime*Smooth);
		}
}
