/*
 * Drifts the camera toward one of four corners of a rectangle around its starting position,
 * choosing a new corner at random every 300 frames while facing Target. Corners are fixed in world
 * space at Start, or rebuilt from the current pose via the SetRange context menu.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/Camera_Idle_Loop")]
public class Camera_Idle_Loop : MonoBehaviour
{
	public float VerticalRange;
	
	public float HorizontalRange;
	
	public float Speed;

	/// <summary>
	/// World-space corners: 0 right-up, 1 right-down, 2 left-up, 3 left-down, offset by
	/// HorizontalRange and VerticalRange along the transform's own axes.
	/// </summary>
	private Vector3[] Directions;
	
	private int ID;
	
	private Vector3 Direction;

	public Transform Target;
	
	public Camera_Idle_Loop()
	{
		VerticalRange = 3;
		HorizontalRange = 5;
		Speed = 0.1f;
		Directions = new Vector3[4];
	}
	
	[ContextMenu("SetRange")]
	public virtual void SetRange ()
	{
		Directions[0] = transform.position + transform.right * HorizontalRange + transform.up * VerticalRange;
		Directions[1] = transform.position + transform.right * HorizontalRange - transform.up * VerticalRange;
		Directions[2] = transform.position - transform.right * HorizontalRange + transform.up * VerticalRange;
		Directions[3] = transform.position - transform.right * HorizontalRange - transform.up * VerticalRange;
	}
	
	public virtual void Start ()
	{
		Directions[0] = transform.position + transform.right * HorizontalRange + transform.up * VerticalRange;
		Directions[1] = transform.position + transform.right * HorizontalRange - transform.up * VerticalRange;
		Directions[2] = transform.position - transform.right * HorizontalRange + transform.up * VerticalRange;
		Directions[3] = transform.position - transform.right * HorizontalRange - transform.up * VerticalRange;
	}
	
	public virtual void Update ()
	{
		// ID starts at 0, so right-up is targeted first; the int overload of Random.Range yields 0
		// to 3.
		if(Time.frameCount % 300 == 0)
			ID = UnityEngine.Random.Range(0, 4);

		Direction = Directions[ID] - transform.position;
		// The step scales with the remaining gap, so motion slows on approach: at Speed 0.1 about
		// 10% of the gap is covered per second.
		transform.Translate(Direction * Time.deltaTime * Speed, Space.World);
		
		transform.LookAt(Target);
	}
	
	public virtual void OnDrawGizmos ()
	{
		for(int i = 0; i < Directions.Length; i ++)
		   Gizmos.DrawWireSphere(Directions[i], 0.1f);
		
		Gizmos.DrawLine(Directions[0], Directions[2]);
		Gizmos.DrawLine(Directions[1], Directions[0]);
		Gizmos.DrawLine(Directions[2], Directions[3]);
		Gizmos.DrawLine(Directions[3], Directions[1]);
		if(Target)
		   Gizmos.DrawLine(Target.position, transform.position);
	}
	
	public virtual void Main (){}
}
