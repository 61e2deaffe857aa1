/*
 * Moves this camera in one of two modes while always facing Target. Until UI_BejinMove sets Bejin,
 * it drifts toward one of four points laid out around its start position and picks a new one at
 * random every 300th frame. After that it flies to MoveTarget and fires Closed once on arrival,
 * because Speed then stays 0.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/Camera_Regist_Move")]
public class Camera_Regist_Move : MonoBehaviour
{
	private float Speed;
	
	private Vector3[] Directions;
	
	private int ID;
	
	private Vector3 Direction;
	
	public Transform Target;
	
	public bool Bejin;
	
	public Transform MoveTarget;
	
	private float Distance;
	
	private float startZDistance;
	
	private float zDistance;

	public NewEvent Closed;
	
	public Camera_Regist_Move()
	{
		Speed = 0.1f;
		Directions = new Vector3[4];
	}
	
	public virtual void Start ()
	{
		Directions[0] = transform.position + new Vector3(1, 1, 0);
		Directions[1] = transform.position + new Vector3(-1, 1, 0);
		Directions[2] = transform.position + new Vector3(1, -0.5f, 0);
		Directions[3] = transform.position + new Vector3(-1, -0.5f, 0);
		
		startZDistance = transform.position.z - MoveTarget.position.z;
		startZDistance = Mathf.Abs(startZDistance);
	}
	
	public virtual void Update ()
	{
		if(!Bejin)
		{
			if(Time.frameCount % 300 == 0)
				ID = UnityEngine.Random.Range(0, 4);
	
			// Direction is not normalized, so the drift slows as the point gets closer.
			Direction = Directions[ID] - transform.position;
			Speed = 0.1f;
		}
		else
		{
			zDistance = transform.position.z - MoveTarget.position.z;
			zDistance = Mathf.Abs(zDistance);
			Distance = (MoveTarget.position - transform.position).magnitude;
			// The blend runs from a fixed sideways heading to the straight line to MoveTarget, by
			// the share of the starting z gap already closed: a start gap of 4 and a current gap
			// of 1 give 0.75.
			Direction = Vector3.Lerp(new Vector3(-1.5f, 0, -0.3f), MoveTarget.position - transform.position, (startZDistance - zDistance) / startZDistance);
			if(Speed != 0) Speed = 2;

			if(Speed == 2)
				if((MoveTarget.position - transform.position).magnitude < 0.1f)
			{
				Speed = 0;
				Closed.Invoke();
			}
		}
		
		
		transform.Translate(Direction * Time.deltaTime * Speed, Space.World);
		
		transform.LookAt(Target);
	}
	
	public virtual void OnDrawGizmos ()
	{
		for(int i = 0; i < Directions.Length; i ++)
		   Gizmos.DrawWireSphere(Directions[i], 0.01f);
	}
	
	public virtual void UI_BejinMove ()
	{
		Bejin = true;
	}
	
	public virtual void Main (){}
}
