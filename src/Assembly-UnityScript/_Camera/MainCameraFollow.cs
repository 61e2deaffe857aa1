/*
 * Follows Target from a fixed offset that is above it and along +z from it. Position eases in
 * Update and aim eases in LateUpdate, so the turn uses the frame's final position. Optional limits
 * clamp x and z to ranges and cap y.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/CameraSystem/MainCameraFollow")]
public class MainCameraFollow : MonoBehaviour
{
	//摄像机自身 
	private Transform self;
	
	public Transform Target;
	
	//目标位置
	private Vector3 TargetPos;
	
	public float Smooth;
	
	//与y轴固定距离
	public float Distance;
	
	public float Height;
	
	public float THeight;
	
	private float LerpSmooth; 
 
	//限定摄像机在一定的地图范围内	
	public bool Limit;
	
	//限定范围的最大（最小）取值  
	public float LimitX; 
	
	public float LimitX2;
	
	public float LimitY;
	
	//限定范围的最大（最小）取值
	public float LimitZ;
	
	public float LimitZ2;
	 
	private Vector3 pos;
	 
	public MainCameraFollow()
	{
		Smooth = 5;
		Distance = 2;
		Height = 2.5f;
		THeight = 1.2f;
	}
	
	public virtual void Start ()
	{
		self = transform;
	}
	
	public virtual void Update ()
	{
		if(Target)
		{
			TargetPos = new Vector3(Target.position.x, Height + Target.position.y, Target.position.z + Distance);
			self.position = Vector3.Lerp(self.position, TargetPos, Time.deltaTime * Smooth);
			
			if(Limit)
			{
				Vector3 position = self.position;
				position.x = Clamp(position.x, LimitX, LimitX2);
				// Height gets only an upper bound.
				if(position.y > LimitY) position.y = LimitY;
				position.z = Clamp(position.z, LimitZ, LimitZ2);
				self.position = position;
			}
		}
	}
	
	public virtual void LateUpdate ()
	{
		if(Target)
		{
			pos = Vector3.Lerp(pos, Target.position + Vector3.up * THeight, Time.deltaTime * 3);
			self.LookAt(pos);
			
			Vector3 angles = self.eulerAngles;
			// Yaw is held between 160 and 230 degrees, which keeps the camera facing roughly along
			// -z toward the target.
			angles.y = Clamp(angles.y, 160, 230);
			self.eulerAngles = angles;
		}
	}
	
	public virtual void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.magenta;
		if(Target)
			Gizmos.DrawLine(transform.position, TargetPos);
	}
	
	/// <summary>
	/// When min exceeds max the result is always max, because the upper check runs last.
	/// </summary>
	public virtual float Clamp (float o, float min, float max)
	{
		if(o < min) o = min;
		if(o > max) o = max;
 
		return o;
	}
	
	public virtual void Main (){}
}
