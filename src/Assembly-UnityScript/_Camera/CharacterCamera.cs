/*
 * Keeps two fighting characters in frame. The camera looks at their smoothed midpoint, backs off
 * far enough for their separation to fit the view, and holds a fixed height.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色摄像机
/// </summary>
[Serializable]
[AddComponentMenu("UrbanReignSystem/CameraSystem/CharacterCamera")]
public class CharacterCamera : MonoBehaviour
{
	public _Target Target;

	private Vector3 MidPoint;
	
	private Vector3 _MidPoint;

	//获得摄像机视野大小
	private float tan;

	//角色间的距离
	private float length;
	
	private float _distance;
	
	//摄像机之位置
	public float Distance;

	private Vector3 CameraPos;
	
	//镜头平滑
	public float Smooth;
	
	//屏幕注视点的高
	public float TargetHeight;
	
	//摄像机高度
	public float CameraHeight;

	public CharacterCamera()
	{
		Distance = 3;
		 
		Smooth = 3;
		TargetHeight = 1;
		CameraHeight = 2;
	}
	
	public virtual void Start ()
	{
		// Tangent of half the vertical field of view; Start needs a Camera on this object.
		tan = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
	
	public virtual void LateUpdate ()
	{
		_MidPoint = (Target.Self.character.position + Target.Target.character.position) * 0.5f + Vector3.up * (Target.Self.character.position.y * 0.5f + TargetHeight);
		MidPoint = Vector3.Lerp(MidPoint, _MidPoint, Time.deltaTime * Smooth);
		 
		transform.LookAt(MidPoint);
		
		length = (Target.Self.character.position - Target.Target.character.position).magnitude * 0.5f + 1;		
		// Half the separation plus one, divided by the tangent: with a 60 degree view and
		// characters 4 apart, 3 / 0.577 is about 5.2.
		_distance = length / tan;
		
		// The negated comparison also replaces NaN, and the result never goes below Distance.
		if(!(_distance >= Distance)) _distance = Distance;
		
		CameraPos = fixedLength(CameraPos, MidPoint, _distance);

		transform.position = Vector3.Lerp(transform.position, CameraPos, Time.deltaTime * Smooth);
		// Mantain a fixed camera height
		Vector3 position = transform.position;
		position.y = CameraHeight;
		transform.position = position;
	}
	 
	public virtual Vector3 fixedLength (Vector3 Target, Vector3 Self, float length)
	{
		// Keeps the bearing from the midpoint to the previous camera position but sets its
		// horizontal length; CameraHeight later overwrites the y.
		return (new Vector3(Target.x, 0, Target.z) - new Vector3(Self.x, 0, Self.z)).normalized * length + Self;
	}
	
	public virtual void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.yellow;
		if(Target && Target.Target.character)
			Gizmos.DrawLine(Target.Self.character.position, Target.Target.character.position);
		
		Gizmos.DrawLine(MidPoint, transform.position);
	}
	
	public virtual void Main (){}
}
