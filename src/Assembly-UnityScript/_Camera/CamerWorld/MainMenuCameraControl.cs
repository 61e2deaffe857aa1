/*
 * Drives a menu camera that orbits a moving look target, and moves that target along waypoint
 * routes. UI_Play starts a route forward, and cameraMoveDatas steps the Target from waypoint to
 * waypoint each LateUpdate. Reaching the last waypoint fires EndPont, which records the route so
 * that UI_Back can replay it in reverse. Finishing the way back fires StartPont, which shows the
 * menu again. Throughout, the camera keeps a smoothed distance from the Target at the route's
 * height and looks at a lagging copy of the Target's position.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraMoveDatas
{
	public String MoveStateName;
	
	/// <summary>
	/// Index of the waypoint being steered to. It persists between calls, so a route run forward
	/// leaves it on the last waypoint, where the way back starts.
	/// </summary>
	public int MoveTargetId;
	
	public moveTargetData[] MoveTarget;
	
	public float MoveSpeed;
	
	public float Height;

	private Vector3 Dir;
	
	public NewEvent StartPont;
	
	public NewEvent EndPont;
	
	public cameraMoveDatas() { MoveSpeed = 3; }
	
	public virtual bool CameraMoveSet(Transform tran)
	{
		bool End = false;
		for(int i = 0; i < MoveTarget.Length; i ++)
			MoveTarget[i].DistanceSet(tran);
		
		// The index advances once the current waypoint is within its distance radius, but never
		// past the last one.
		if(MoveTargetId < MoveTarget.Length - 1)
			if(MoveTarget[MoveTargetId].Distance <= MoveTarget[MoveTargetId].distance)
				MoveTargetId ++;
		// Dir turns smoothly toward the waypoint at that waypoint's smooth rate, and the speed
		// comes from MoveSpeed, not from the remaining distance.
		Dir = Vector3.Lerp(Dir, (MoveTarget[MoveTargetId].MoveTarget.position - tran.position).normalized, Time.deltaTime * MoveTarget[MoveTargetId].smooth);
		tran.Translate(Dir * Time.deltaTime * MoveSpeed, Space.World);
		Height = MoveTarget[MoveTargetId].height;
		
		if(MoveTargetId == MoveTarget.Length - 1)
			if(MoveTarget[MoveTargetId].Distance < MoveTarget[MoveTargetId].distance)
		{
			EndPont.Invoke();
			End = true;
		}
		
		return End;
	}
	
	public virtual bool CameraBackSet(Transform tran)
	{
		bool End = false;
		for(int i = 0; i < MoveTarget.Length; i ++)
			MoveTarget[i].DistanceSet(tran);
		
		if(MoveTargetId > 0)
			if(MoveTarget[MoveTargetId].Distance <= MoveTarget[MoveTargetId].distance)
				MoveTargetId --;
		Dir = Vector3.Lerp(Dir, (MoveTarget[MoveTargetId].MoveTarget.position - tran.position).normalized, Time.deltaTime * MoveTarget[MoveTargetId].smooth);
		tran.Translate(Dir * Time.deltaTime * MoveSpeed, Space.World);
		Height = MoveTarget[MoveTargetId].height;
		
		if(MoveTargetId == 0)
			if(MoveTarget[MoveTargetId].Distance < MoveTarget[MoveTargetId].distance)
		{
			StartPont.Invoke();
			End = true;
		}
		
		return End;
	}
}

[Serializable]
public class moveTargetData
{
	public Transform MoveTarget;
	
	[HideInInspector]
	public float Distance;
	
	public float distance;
	
	public float smooth;
	
	public float height;
	
	public moveTargetData()
	{
		distance = 0.5f;
		smooth = 5;
		height = 2.3f;
	}
	
	public virtual  void DistanceSet( Transform  tran  )
	{
		Distance = (MoveTarget.position - tran.position).magnitude;
	}
}

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/CameraSystem/Controls/MainMenuCameraControl")]
public class MainMenuCameraControl : MonoBehaviour
{
	private int PlayID;
	
	private int BackID;
	
	private int _BackID;
	 
	public cameraMoveDatas[] CameraMove;
	
	public Transform Target;

	[Header("主菜单")]
	public GameObject UI_Menu_Obj;
	
	public float Smooth;
	
	public float Length;
	
	private float _Length;
	
	private Vector3 target;
	
	private Transform self;
	
	private float Height;
	
	private Vector3 _Pos;
	
	public MainMenuCameraControl()
	{
		PlayID = -1;
		BackID = -1;
		_BackID = -1;
		
		Smooth = 3;
		Length = 2;
		_Length = 2;
		Height = 2.3f;
	}
	
	public virtual void Start ()
	{
		if(CameraMove != null)
		for(int i = 0; i < CameraMove.Length; i ++)
		{
			CameraMove[i].EndPont.AddListener(BackIDSet);
			if(UI_Menu_Obj)
				CameraMove[i].StartPont.AddListener(ShowMenu);
		}
		target = Target.position;
		self = transform;
	}
	
	public virtual void LateUpdate ()
	{
		if(PlayID >= 0)
		{
			Height = CameraMove[PlayID].Height;
			// CameraMoveSet invokes EndPont before PlayID is cleared, so BackIDSet still sees this
			// route's index.
			if(CameraMove[PlayID].CameraMoveSet(Target))
				PlayID = -1;
		}
		
		if(BackID >= 0)
		{
			Height = CameraMove[BackID].Height;
			if(CameraMove[BackID].CameraBackSet(Target))
			{
				BackID = -1;
				_BackID = -1;
			}
		}
		
		_Length = Mathf.Lerp(_Length, Length, Time.deltaTime * Smooth);
		_Pos = fixedLength(Target.position, _Pos, _Length, Height);
		
		target = Vector3.Lerp(target, Target.position, Time.deltaTime * Smooth);
		
		self.position = Vector3.Lerp(self.position, _Pos, Time.deltaTime * Smooth);
		self.LookAt(target);
	}
	
	public virtual void UI_Play (int id)
	{
		PlayID = id;
		if(UI_Menu_Obj)
			UI_Menu_Obj.SetActive(false);
	}
	
	public virtual void BackIDSet ()
	{
		_BackID = PlayID;
	}
	
	public virtual void UI_Back ()
	{
		// If no route has finished since the last way back, _BackID is -1 and nothing moves.
		BackID = _BackID;
		if(UI_Menu_Obj)
			UI_Menu_Obj.SetActive(false);
	}
	
	public virtual void ShowMenu ()
	{
		UI_Menu_Obj.SetActive(true);
	}
	
	/// <summary>
	/// Places a point at the given height on the horizontal line from the target through Self,
	/// length away: target (0,0,0), Self (3,5,4), length 2 and height 2.3 give (1.2,2.3,1.6).
	/// </summary>
	public virtual Vector3 fixedLength (Vector3 _Target, Vector3 Self, float length, float height)
	{
		_Target = new Vector3(_Target.x, height, _Target.z);
		Self = new Vector3(Self.x, height, Self.z);
		return (Self - _Target).normalized * length + _Target;
	}
	
	public virtual void OnDrawGizmos ()
	{
		Gizmos.color = Color.red;
		if(CameraMove != null)
		for(int j = 0; j < CameraMove.Length; j ++)
		{
			for(int i = 1; i < CameraMove[j].MoveTarget.Length; i ++)
				if(CameraMove[j].MoveTarget[i - 1].MoveTarget && CameraMove[j].MoveTarget[i].MoveTarget)
					Gizmos.DrawLine(CameraMove[j].MoveTarget[i - 1].MoveTarget.position, CameraMove[j].MoveTarget[i].MoveTarget.position);
		}
	}
	
	public virtual void Main (){}
}
