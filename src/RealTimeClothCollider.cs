/*
 * Models a capsule along one axis of this transform, offset by Center, and pushes cloth points out
 * of it. Update recomputes the two cap centres each frame, and Collection moves a point near a cap
 * or the side out to radius.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("UrbanReignSystem/Physic/CALMEVIOCloth/RealTimeClothCollider")]
public class RealTimeClothCollider : MonoBehaviour
{
	public float radius = 0.5f;

	public float height = 2;

	public ClothColliderDirection direction;

	private Vector3 center;

	private Vector3 centerX;

	private Vector3 centerY;

	public Vector3 Center;

	private Vector3 PointUp;

	private Vector3 PointDown;

	#region CenterSet
	public void CenterSet(Transform objT)
	{
		// Radius is capped at half the height, so the segment between the cap centres never has
		// negative length.
		if (!(radius <= height * 0.5f))
			radius = height * 0.5f;

		if (direction == ClothColliderDirection.up)
		{
			center = objT.up;
			centerX = objT.right;
			centerY = objT.forward;
		}
		if (direction == ClothColliderDirection.right)
		{
			center = objT.right;
			centerX = objT.up;
			centerY = -objT.forward;
		}
		if (direction == ClothColliderDirection.forward)
		{
			center = objT.forward;
			centerX = objT.up;
			centerY = objT.right;
		}
		PointUp = objT.position + center * (height * 0.5f - radius) + objT.TransformDirection(Center);
		PointDown = objT.position - center * (height * 0.5f - radius) + objT.TransformDirection(Center);
	}
	#endregion
	#region Update
	public void Update()
	{
		CenterSet(transform);
	}
	#endregion
	#region Collection
	public Vector3 Collection(Vector3 point, Transform objT)
	{
		// The cap centres lie height - 2*radius apart; height 2 and radius 0.5 put them 1 apart. A
		// point counts as being at a cap when its projection on the axis is at least that far from
		// the other centre. It counts as being at the side when the projection is within that
		// distance of both centres. It is then pushed out to radius.
		Vector3 axis = (center * (height * 0.5f - radius) * 2).normalized;
		float dis = Vector3.Cross(point - (objT.position + objT.TransformDirection(Center)), axis).magnitude;

		float dis_up = (point - PointUp).magnitude;
		float dis_down = (point - PointDown).magnitude;

		Vector3 Project = Vector3.Project(point - (objT.position + objT.TransformDirection(Center)), axis) + (objT.position + objT.TransformDirection(Center));
		Vector3 dir;
		if (dis_up < radius && (Project - PointDown).magnitude >= height - radius * 2)
		{
			dir = point - PointUp;
			point = point + dir.normalized * (radius - dir.magnitude);
		}
		if (dis < radius && (Project - PointUp).magnitude < height - radius * 2 && (Project - PointDown).magnitude < height - radius * 2)
		{
			dir = point - Project;
			point = point + dir.normalized * (radius - dir.magnitude);
		}
		if (dis_down < radius && (Project - PointUp).magnitude >= height - radius * 2)
		{
			dir = point - PointDown;
			point = point + dir.normalized * (radius - dir.magnitude);
		}

		return point;
	}
	#endregion
}
