/*
 * Simulates bone chains as a grid of point masses joined by springs, then writes the result back
 * onto the bone transforms. GetBone builds the grid from each root's hierarchy. Start records rest
 * lengths and resets the points. Each Update then pushes points out of colliders, clamps chain
 * lengths, computes spring forces, steps every point with a Verlet-style update, poses the bones,
 * and copies the new positions into each neighbour's cache for the next frame's springs. Static
 * bones stay pinned to this transform instead of being simulated.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("UrbanReignSystem/Physic/CALMEVIOCloth/RealTimeCloth")]
public class RealTimeCloth : MonoBehaviour
{
	public bool Enabled = true;
	/// <summary>
	/// Holds the Enabled value seen last frame, so a toggle in either direction can be detected and
	/// answered with PointReset.
	/// </summary>
	private bool _Enabled = true;
	private Transform Self;
	public Transform[] RootBones = new Transform[0];

	/// <summary>
	/// Columns of the grid: index i is the column and clothBones index v is the row. Columns may
	/// differ in length, and Left/Right links exist only for rows present in both columns.
	/// </summary>
	public VerticalBones[] HorizontalBones = new VerticalBones[0];

	/// <summary>
	/// Cached column count read by the simulation loops. GetBone and Start set it, and while it is
	/// zero those loops do nothing.
	/// </summary>
	private int HorizontalBonesLength;

	/// <summary>
	/// Per-step gravity, recomputed at the end of each Update as g * down * 0.01, so g = 2 gives
	/// 0.02 units down. It stays zero until the first Update reaches that line.
	/// </summary>
	private Vector3 G;

	public float g = 2;

	/// <summary>
	/// Spring stiffness: each linked neighbour pulls with K times the stretch beyond the rest
	/// length.
	/// </summary>
	public float K = 0.6f;

	/// <summary>
	/// Fixed multiplier on the velocity in every step. Frame time is not used, so the step size per
	/// frame is the same at any frame rate.
	/// </summary>
	public float DeltaTime = 0.8f;

	public bool IfLimit;

	/// <summary>
	/// With IfLimit set, a bone may be at most LengthTimes times its rest distance from the bone
	/// above it.
	/// </summary>
	public float LengthTimes = 1.3f;

	public bool IfBoneSmooth;

	/// <summary>
	/// Easing rate used when IfBoneSmooth is on; the blend factor per frame is Time.deltaTime *
	/// BoneSmooth.
	/// </summary>
	public float BoneSmooth = 5;

	/// <summary>
	/// When set, gravity is scaled by each bone's own GTimes; otherwise G applies unscaled to every
	/// bone.
	/// </summary>
	public bool IfHair;

	/// <summary>
	/// Fixed rotation applied after the look rotation when posing each bone.
	/// </summary>
	private Quaternion ManTool = new Quaternion(0, -0.5f, 0, -0.5f);

	/// <summary>
	/// Paired by index with collidersO: collider k is tested against transform collidersO[k], so
	/// collidersO needs at least as many entries as colliders.
	/// </summary>
	public RealTimeClothCollider[] colliders = new RealTimeClothCollider[0];

	public Transform[] collidersO = new Transform[0];

	/// <summary>
	/// Component rotation at the last reset. Static bones rotate their stored offsets by the change
	/// in rotation since this value.
	/// </summary>
	private Quaternion Q;

	public ClothShowStates ClothShowState;

	#region GetBone
	/// <summary>
	/// Context-menu action that rebuilds the whole grid from RootBones, replacing any existing bone
	/// settings. GetComponentsInChildren includes the root itself, so row 0 of each column is the
	/// root. The remaining rows follow the order that call returns, and Up/Down are linked by that
	/// list order.
	/// </summary>
	[ContextMenu("GetBone")]
	public void GetBone()
	{
		HorizontalBones = new VerticalBones[RootBones.Length];
		HorizontalBonesLength = HorizontalBones.Length;
		for (int i = 0; i < RootBones.Length; i++)
		{
			UnityEngine.Component[] bones = RootBones[i].gameObject.GetComponentsInChildren(typeof(Transform));
			HorizontalBones[i] = new VerticalBones();
			HorizontalBones[i].clothBones = new ClothBone[bones.Length];
			HorizontalBones[i].clothBonesLength = HorizontalBones[i].clothBones.Length;
			for (int v = 0; v < bones.Length; v++)
			{
				HorizontalBones[i].clothBones[v] = new ClothBone();
				HorizontalBones[i].clothBones[v].Bone = bones[v] as Transform;
			}
			// Up and Down link neighbours within a column. Left links to the same row of the
			// previous column only when that column has that row.
			for (int v = 0; v < bones.Length; v++)//设置骨骼继承关系
			{
				if (v > 0)
					HorizontalBones[i].clothBones[v].Up = HorizontalBones[i].clothBones[v - 1].Bone;

				if (v < bones.Length - 1)
					HorizontalBones[i].clothBones[v].Down = HorizontalBones[i].clothBones[v + 1].Bone;

				if (i > 0 && v < HorizontalBones[i - 1].clothBones.Length)
					HorizontalBones[i].clothBones[v].Left = HorizontalBones[i - 1].clothBones[v].Bone;
			}
		}
		// Right links need a second pass because column i+1 must already be built. The pass also
		// caches world positions, with _BonePos as the offset from this transform.
		for (int i = 0; i < RootBones.Length; i++)
		{
			for (int v = 0; v < HorizontalBones[i].clothBones.Length; v++)//设置骨骼关系位置
			{
				if (i < RootBones.Length - 1 && v < HorizontalBones[i + 1].clothBones.Length)
					HorizontalBones[i].clothBones[v].Right = HorizontalBones[i + 1].clothBones[v].Bone;

				if (HorizontalBones[i].clothBones[v].Bone)
				{
					HorizontalBones[i].clothBones[v].BonePos = HorizontalBones[i].clothBones[v].Bone.position;
					HorizontalBones[i].clothBones[v]._BonePos = HorizontalBones[i].clothBones[v].Bone.position - transform.position;
				}
				if (HorizontalBones[i].clothBones[v].Up)
					HorizontalBones[i].clothBones[v].UpPos = HorizontalBones[i].clothBones[v].Up.position;
				if (HorizontalBones[i].clothBones[v].Down)
					HorizontalBones[i].clothBones[v].DownPos = HorizontalBones[i].clothBones[v].Down.position;
				if (HorizontalBones[i].clothBones[v].Left)
					HorizontalBones[i].clothBones[v].LeftPos = HorizontalBones[i].clothBones[v].Left.position;
				if (HorizontalBones[i].clothBones[v].Right)
					HorizontalBones[i].clothBones[v].RightPos = HorizontalBones[i].clothBones[v].Right.position;
			}
		}
	}
	#endregion

	#region BonePosSet
	/// <summary>
	/// Pushes each bone's simulated position into the neighbour caches of the bones around it. The
	/// next BoneSpringSet then measures springs between simulated points rather than transforms. It
	/// runs after every bone has moved, so all springs in a frame see positions from the end of the
	/// previous frame.
	/// </summary>
	public void BonePosSet()
	{
		for (int i = 0; i < HorizontalBonesLength; i++)
			for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
			{
				if (v < HorizontalBones[i].clothBonesLength - 1)
					HorizontalBones[i].clothBones[v + 1].UpPos = HorizontalBones[i].clothBones[v].BonePos;
				if (v > 0)
					HorizontalBones[i].clothBones[v - 1].DownPos = HorizontalBones[i].clothBones[v].BonePos;
				if (i < HorizontalBonesLength - 1 && v < HorizontalBones[i + 1].clothBonesLength)
					HorizontalBones[i + 1].clothBones[v].LeftPos = HorizontalBones[i].clothBones[v].BonePos;
				if (i > 0 && v < HorizontalBones[i - 1].clothBonesLength)
					HorizontalBones[i - 1].clothBones[v].RightPos = HorizontalBones[i].clothBones[v].BonePos;
			}
	}
	#endregion

	#region BoneLimitSet
	/// <summary>
	/// Uses UpData.Distance from the previous spring pass. Rows are visited top-down, and each
	/// child is clamped against its parent's position, which may already have been clamped, so a
	/// correction carries down the chain. Example: rest length 1 and LengthTimes 1.3 allow 1.3, so
	/// a child found 2 units away is moved to 1.3 units along the same direction.
	/// </summary>
	public void BoneLimitSet()//长度限制
	{
		for (int i = 0; i < HorizontalBonesLength; i++)
			for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
				if (IfLimit)
					if (v < HorizontalBones[i].clothBonesLength - 1)
						if (!(HorizontalBones[i].clothBones[v + 1].UpData.Distance <= HorizontalBones[i].clothBones[v + 1].UpData.distance * LengthTimes))
							HorizontalBones[i].clothBones[v + 1].BonePos = BoneLimit(HorizontalBones[i].clothBones[v].BonePos, HorizontalBones[i].clothBones[v + 1].BonePos, HorizontalBones[i].clothBones[v + 1].UpData.distance * LengthTimes);

	}
	#endregion

	#region BoneSpringSet
	/// <summary>
	/// With ifStart set, it only records rest lengths from the cached positions. Otherwise, for
	/// each linked neighbour, it stores a force toward that neighbour equal to K times the stretch,
	/// which points away when the spring is compressed. Example: rest 1, current 1.2 and K 0.6 give
	/// 0.12 toward the neighbour. Unlinked directions keep their earlier Force. Callers store the
	/// returned bone back into the array.
	/// </summary>
	public ClothBone BoneSpringSet(ClothBone _ClothBone, bool ifStart)
	{
		if (ifStart)//仅启动时设置骨骼固有长度
		{
			_ClothBone.UpData.distance = (_ClothBone.BonePos - _ClothBone.UpPos).magnitude;
			_ClothBone.DownData.distance = (_ClothBone.BonePos - _ClothBone.DownPos).magnitude;
			_ClothBone.LeftData.distance = (_ClothBone.BonePos - _ClothBone.LeftPos).magnitude;
			_ClothBone.RightData.distance = (_ClothBone.BonePos - _ClothBone.RightPos).magnitude;
		}
		else//骨骼力计算
		{
			if (_ClothBone.Up)
			{
				_ClothBone.UpData.Distance = (_ClothBone.BonePos - _ClothBone.UpPos).magnitude;
				_ClothBone.UpData.Direction = (_ClothBone.UpPos - _ClothBone.BonePos).normalized;
				_ClothBone.UpData.Force = (_ClothBone.UpData.Direction * (_ClothBone.UpData.Distance - _ClothBone.UpData.distance)) * K;
			}
			if (_ClothBone.Down)
			{
				_ClothBone.DownData.Distance = (_ClothBone.BonePos - _ClothBone.DownPos).magnitude;
				_ClothBone.DownData.Direction = (_ClothBone.DownPos - _ClothBone.BonePos).normalized;
				_ClothBone.DownData.Force = (_ClothBone.DownData.Direction * (_ClothBone.DownData.Distance - _ClothBone.DownData.distance)) * K;
			}
			if (_ClothBone.Left)
			{
				_ClothBone.LeftData.Distance = (_ClothBone.BonePos - _ClothBone.LeftPos).magnitude;
				_ClothBone.LeftData.Direction = (_ClothBone.LeftPos - _ClothBone.BonePos).normalized;
				_ClothBone.LeftData.Force = (_ClothBone.LeftData.Direction * (_ClothBone.LeftData.Distance - _ClothBone.LeftData.distance)) * K;
			}
			if (_ClothBone.Right)
			{
				_ClothBone.RightData.Distance = (_ClothBone.BonePos - _ClothBone.RightPos).magnitude;
				_ClothBone.RightData.Direction = (_ClothBone.RightPos - _ClothBone.BonePos).normalized;
				_ClothBone.RightData.Force = (_ClothBone.RightData.Direction * (_ClothBone.RightData.Distance - _ClothBone.RightData.distance)) * K;
			}
		}
		return _ClothBone;
	}
	#endregion

	#region BoneForceSet
	/// <summary>
	/// Verlet-style step: speed_new holds the previous position, so speed is the last displacement
	/// plus the summed force. The new position is the current one plus speed * DeltaTime. Example:
	/// a point at y 1 that was at y 1.1, with G 0.02 down and no springs, gets speed 0.12 down, and
	/// DeltaTime 0.8 moves it to y 0.904.
	/// </summary>
	public ClothBone BoneForceSet(ClothBone _ClothBone, float gTimes)
	{
		_ClothBone.speed_old = _ClothBone.BonePos;
		if (IfHair)
			_ClothBone.force = G * gTimes + _ClothBone.UpData.Force + _ClothBone.DownData.Force + _ClothBone.LeftData.Force + _ClothBone.RightData.Force;
		else
			_ClothBone.force = G + _ClothBone.UpData.Force + _ClothBone.DownData.Force + _ClothBone.LeftData.Force + _ClothBone.RightData.Force;

		_ClothBone.speed = _ClothBone.speed_old - _ClothBone.speed_new + _ClothBone.force;

		_ClothBone.speed_new = _ClothBone.BonePos;
		_ClothBone.BonePos = _ClothBone.speed_old + _ClothBone.speed * DeltaTime;

		// Static bones discard the step and follow this transform: their start offset is rotated
		// by the change in rotation since Q and added to the current position.
		if (_ClothBone.Static)
			_ClothBone.BonePos = Self.rotation * Quaternion.Inverse(Q) * _ClothBone._BonePos + Self.position;

		return _ClothBone;
	}
	#endregion

	#region Start
	public void Start()
	{
		Self = transform;
		Q = transform.rotation;
		BoneLimitSet();
		// Column and row counts are cached here because the simulation loops read only the cached
		// lengths.
		HorizontalBonesLength = HorizontalBones.Length;
		for (int i = 0; i < HorizontalBones.Length; i++)
		{
			HorizontalBones[i].clothBonesLength = HorizontalBones[i].clothBones.Length;
			for (int v = 0; v < HorizontalBones[i].clothBones.Length; v++)
			{
				if (HorizontalBones[i].clothBones[v].Bone)
				{
					HorizontalBones[i].clothBones[v].BonePos = HorizontalBones[i].clothBones[v].Bone.position;
					HorizontalBones[i].clothBones[v]._BonePos = HorizontalBones[i].clothBones[v].Bone.position - transform.position;
				}


				if (HorizontalBones[i].clothBones[v].Up)
					HorizontalBones[i].clothBones[v].UpPos = HorizontalBones[i].clothBones[v].Up.position;
				if (HorizontalBones[i].clothBones[v].Down)
					HorizontalBones[i].clothBones[v].DownPos = HorizontalBones[i].clothBones[v].Down.position;
				if (HorizontalBones[i].clothBones[v].Left)
					HorizontalBones[i].clothBones[v].LeftPos = HorizontalBones[i].clothBones[v].Left.position;
				if (HorizontalBones[i].clothBones[v].Right)
					HorizontalBones[i].clothBones[v].RightPos = HorizontalBones[i].clothBones[v].Right.position;

				// Rest lengths are taken from the transforms as they are placed at start.
				HorizontalBones[i].clothBones[v] = BoneSpringSet(HorizontalBones[i].clothBones[v], true);
				// This preliminary step runs with G still zero, since G is first assigned in
				// Update.
				HorizontalBones[i].clothBones[v] = BoneForceSet(HorizontalBones[i].clothBones[v], HorizontalBones[i].clothBones[v].GTimes);


				// The bone's up direction in this component's local frame, used later as the up
				// hint when aiming the bone.
				HorizontalBones[i].clothBones[v]._TempDir = Quaternion.Inverse (transform.rotation) * HorizontalBones[i].clothBones[v].Bone.up;

			}
		}
		// PointReset re-reads the transforms and drops the motion from the preliminary step.
		// BonesControl(false) then poses the bones without easing.
		PointReset();
		BonesControl(false);
	}
	#endregion

	#region Update
	public void Update()
	{
		// A toggle in either direction resyncs the points with the transforms, so the simulation
		// resumes from the current pose without stored velocity.
		if (Enabled != _Enabled)
		{
			PointReset();
			_Enabled = Enabled;
		}
		if (Enabled)
		{
			// Per-frame order: collisions, length clamp, spring forces and step for every bone,
			// posing, gravity refresh, then the neighbour cache update.
			Collection();
			BoneLimitSet();
			for (int i = 0; i < HorizontalBonesLength; i++)
				for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
				{
					HorizontalBones[i].clothBones[v] = BoneSpringSet(HorizontalBones[i].clothBones[v], false);
					HorizontalBones[i].clothBones[v] = BoneForceSet(HorizontalBones[i].clothBones[v], HorizontalBones[i].clothBones[v].GTimes);
				}

			BonesControl(IfBoneSmooth);
			G = g * Vector3.down * 0.01f;
			BonePosSet();
		}
	}
	#endregion

	#region PointReset
	/// <summary>
	/// Re-reads all bone and neighbour positions from the transforms and re-bases Q and the static
	/// offsets on the current pose. Setting speed_new to the current position means the closing
	/// step moves each point only by its force times DeltaTime. That force uses the spring forces
	/// stored by the last BoneSpringSet.
	/// </summary>
	public void PointReset()
	{
		Q = transform.rotation;
		for (int i = 0; i < HorizontalBonesLength; i++)
			for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
			{
				if (HorizontalBones[i].clothBones[v].Bone)
				{
					HorizontalBones[i].clothBones[v].BonePos = HorizontalBones[i].clothBones[v].Bone.position;
					HorizontalBones[i].clothBones[v]._BonePos = HorizontalBones[i].clothBones[v].Bone.position - transform.position;
					HorizontalBones[i].clothBones[v].speed_new = HorizontalBones[i].clothBones[v].Bone.position;
				}
				if (HorizontalBones[i].clothBones[v].Up)
					HorizontalBones[i].clothBones[v].UpPos = HorizontalBones[i].clothBones[v].Up.position;
				if (HorizontalBones[i].clothBones[v].Down)
					HorizontalBones[i].clothBones[v].DownPos = HorizontalBones[i].clothBones[v].Down.position;
				if (HorizontalBones[i].clothBones[v].Left)
					HorizontalBones[i].clothBones[v].LeftPos = HorizontalBones[i].clothBones[v].Left.position;
				if (HorizontalBones[i].clothBones[v].Right)
					HorizontalBones[i].clothBones[v].RightPos = HorizontalBones[i].clothBones[v].Right.position;
				HorizontalBones[i].clothBones[v] = BoneForceSet(HorizontalBones[i].clothBones[v], HorizontalBones[i].clothBones[v].GTimes);
			}
	}
	#endregion

	/// <summary>
	/// Unity calls these when a renderer on this object becomes visible or invisible to any camera,
	/// so the cloth is simulated only while it is seen.
	/// </summary>
	public void OnBecameVisible() { Enabled = true; }
	public void OnBecameInvisible() { Enabled = false; }

	#region BonesControl
	/// <summary>
	/// Writes simulated positions to the transforms, either directly or eased by Time.deltaTime *
	/// BoneSmooth per frame, about 0.083 at 60 fps with BoneSmooth 5. Each bone except the last in
	/// its column is turned to face the next row's point using its start-time up hint.
	/// </summary>
	public void BonesControl(bool ifSmooth)//骨骼控制
	{
		if (ifSmooth)//平滑模式
		{
			for (int i = 0; i < HorizontalBonesLength; i++)
				for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
				{
					HorizontalBones[i].clothBones[v].Bone.position = Vector3.Lerp(HorizontalBones[i].clothBones[v].Bone.position, HorizontalBones[i].clothBones[v].BonePos, Time.deltaTime * BoneSmooth);
					if (v < HorizontalBones[i].clothBonesLength - 1)
					{
						HorizontalBones[i].clothBones[v]._TempPos = HorizontalBones[i].clothBones[v + 1].BonePos - HorizontalBones[i].clothBones[v].BonePos;
						// The direction is brought into this component's local frame so the local
						// up hint _TempDir applies, and Self.rotation then carries the result back
						// to world space.
						HorizontalBones[i].clothBones[v]._TempRot = Quaternion.LookRotation(Quaternion.Inverse(Self.rotation) * HorizontalBones[i].clothBones[v]._TempPos.normalized, HorizontalBones[i].clothBones[v]._TempDir);
						HorizontalBones[i].clothBones[v].Bone.rotation = Quaternion.Lerp(HorizontalBones[i].clothBones[v].Bone.rotation, Self.rotation * HorizontalBones[i].clothBones[v]._TempRot * ManTool, Time.deltaTime * BoneSmooth);
					}
				}
		}
		else//正常模式
		{
			for (int i = 0; i < HorizontalBonesLength; i++)
				for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
				{
					HorizontalBones[i].clothBones[v].Bone.position = HorizontalBones[i].clothBones[v].BonePos;
					if (v < HorizontalBones[i].clothBonesLength - 1)
					{
						HorizontalBones[i].clothBones[v]._TempPos = HorizontalBones[i].clothBones[v + 1].BonePos - HorizontalBones[i].clothBones[v].BonePos;
						HorizontalBones[i].clothBones[v]._TempRot = Quaternion.LookRotation(Quaternion.Inverse(Self.rotation) * HorizontalBones[i].clothBones[v]._TempPos.normalized, HorizontalBones[i].clothBones[v]._TempDir);
						HorizontalBones[i].clothBones[v].Bone.rotation = Self.rotation * HorizontalBones[i].clothBones[v]._TempRot * ManTool;
					}
				}
		}
	}
	#endregion

	#region Collection
	/// <summary>
	/// Runs every collider over each non-static point in sequence, so a later collider sees the
	/// output of earlier ones. Static points are left to BoneForceSet, which pins them.
	/// </summary>
	public void Collection()//碰撞模块
	{
		for (int i = 0; i < HorizontalBonesLength; i++)
			for (int v = 0; v < HorizontalBones[i].clothBonesLength; v++)
				for (int k = 0; k < colliders.Length; k++)
				{
					if (!HorizontalBones[i].clothBones[v].Static)
						HorizontalBones[i].clothBones[v].BonePos = colliders[k].Collection(HorizontalBones[i].clothBones[v].BonePos, collidersO[k]);
				}
	}
	#endregion

	#region BoneLimit
	/// <summary>
	/// Places Self on the sphere of radius length around Target, keeping its direction. If the two
	/// points coincide, the normalized direction is zero and Target is returned.
	/// </summary>
	public Vector3 BoneLimit(Vector3 Target, Vector3 Self, float length)//长度限制主体
	{
		return ((Self - Target).normalized * length) + Target;
	}
	#endregion

	#region OnDrawGizmosSelected
	/// <summary>
	/// In edit mode it first refreshes the cached positions from the transforms, so the gizmos
	/// follow bones as they are moved. Line draws the simulated grid edges down and to the right.
	/// UpAndRight and DownAndLeft draw the transform links in those directions. Static bones get a
	/// small sphere in every mode except None.
	/// </summary>
	public void OnDrawGizmosSelected()//绘制
	{
		switch (ClothShowState)
		{
			case ClothShowStates.Line:
				Gizmos.color = Color.magenta;
				break;
			case ClothShowStates.UpAndRight:
				Gizmos.color = Color.blue;
				break;
			case ClothShowStates.DownAndLeft:
				Gizmos.color = Color.green;
				break;
		}
		for (int i = 0; i < HorizontalBones.Length; i++)
			for (int v = 0; v < HorizontalBones[i].clothBones.Length; v++)
			{
				if (!Application.isPlaying)
				{
					if (HorizontalBones[i].clothBones[v].Bone)
					{
						HorizontalBones[i].clothBones[v].BonePos = HorizontalBones[i].clothBones[v].Bone.position;
						HorizontalBones[i].clothBones[v]._BonePos = HorizontalBones[i].clothBones[v].Bone.position - transform.position;
					}

					if (HorizontalBones[i].clothBones[v].Up)
						HorizontalBones[i].clothBones[v].UpPos = HorizontalBones[i].clothBones[v].Up.position;
					if (HorizontalBones[i].clothBones[v].Down)
						HorizontalBones[i].clothBones[v].DownPos = HorizontalBones[i].clothBones[v].Down.position;
					if (HorizontalBones[i].clothBones[v].Left)
						HorizontalBones[i].clothBones[v].LeftPos = HorizontalBones[i].clothBones[v].Left.position;
					if (HorizontalBones[i].clothBones[v].Right)
						HorizontalBones[i].clothBones[v].RightPos = HorizontalBones[i].clothBones[v].Right.position;
				}
				switch (ClothShowState)
				{
					case ClothShowStates.Line:
						if (v < HorizontalBones[i].clothBones.Length - 1)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].BonePos, HorizontalBones[i].clothBones[v + 1].BonePos);
						if (i < HorizontalBones.Length - 1 && v < HorizontalBones[i + 1].clothBones.Length)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].BonePos, HorizontalBones[i + 1].clothBones[v].BonePos);
						break;
					case ClothShowStates.UpAndRight:
						if (HorizontalBones[i].clothBones[v].Bone && HorizontalBones[i].clothBones[v].Up)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].Bone.position, HorizontalBones[i].clothBones[v].Up.position);
						if (HorizontalBones[i].clothBones[v].Bone && HorizontalBones[i].clothBones[v].Right)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].Bone.position, HorizontalBones[i].clothBones[v].Right.position);
						break;
					case ClothShowStates.DownAndLeft:
						if (HorizontalBones[i].clothBones[v].Bone && HorizontalBones[i].clothBones[v].Down)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].Bone.position, HorizontalBones[i].clothBones[v].Down.position);
						if (HorizontalBones[i].clothBones[v].Bone && HorizontalBones[i].clothBones[v].Left)
							Gizmos.DrawLine(HorizontalBones[i].clothBones[v].Bone.position, HorizontalBones[i].clothBones[v].Left.position);
						break;
				}

				if (HorizontalBones[i].clothBones[v].Static && ClothShowState != ClothShowStates.None)
					Gizmos.DrawWireSphere(HorizontalBones[i].clothBones[v].BonePos, 0.01f);
			}
	}
	#endregion
}
