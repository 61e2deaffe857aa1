/*
 * Static helpers for character orientation: finding a named bone anywhere under a transform,
 * classifying which side of a target's local axes a point lies on, and turning a transform so a
 * chosen side of it faces a point. Driection returns string labels that callers compare against
 * literal names, while RotateTo takes a CharacterSides value to pick which side ends up facing the
 * target.
 */
using UnityEngine;

public static class CALMEVIO_Character {
	#region 定义变量
	//角色移动时面向物体的角度
	public enum CharacterSides{
		Forward,
		Back,
		Left,
		Right
	}

	/// <summary>
	/// Scans every Transform under boneParent, boneParent itself included, and keeps the last one
	/// whose name matches exactly, so with duplicate names the last in GetComponentsInChildren
	/// order wins; returns null when nothing matches.
	/// </summary>
	public static Transform GetBones(Transform boneParent, string boneName)
	{
		Component[] Bones= boneParent.gameObject.GetComponentsInChildren(typeof(Transform));
		Transform[] _Bones = new Transform[Bones.Length];
		Transform bones = null;
		for (int i = 0; i < _Bones.Length; i++) {
			_Bones[i] = Bones[i] as Transform;
			if(_Bones[i].name == boneName)bones = _Bones[i];
		}
		return bones;
	}


	public enum DriectionStates{//方向状态
		ForwardAndBack, //Z轴(两个方向) 前后
		LeftAndRight, //X轴(两个方向 )左右
		Universal //通用(XZ轴共4个方向)
	}

	/// <summary>
	/// Classifies self against target's local forward and left axes by dot products with the
	/// normalized offset. In Universal mode left/right wins only when the absolute dot with left
	/// exceeds 0.5, i.e. the offset lies within 60 degrees of the left or right axis; an offset 45
	/// degrees between forward and left gives about 0.707, so "Left". A zero offset normalizes to
	/// zero, giving dot 0, so "Forward" or "Left".
	/// </summary>
	public static string Driection(Transform self,Transform target,DriectionStates DriectionState){//方向判断
		string _Driection = null;
		Vector3 driectionForward = target.TransformDirection(Vector3.forward).normalized; //方向向量（前）
		Vector3 driectionLeft = target.TransformDirection(Vector3.left).normalized; //方向向量（左）
		Vector3 distance = self.position - target.position; //自己位置-方向起始位置
		switch (DriectionState){
		case DriectionStates.ForwardAndBack: //Z轴
			if (Vector3.Dot(driectionForward, distance.normalized) < 0)
				_Driection = "Back"; //返会back
			else
				_Driection = "Forward"; //返回Forward
		break;
		case DriectionStates.LeftAndRight: //X轴
			if (Vector3.Dot(driectionLeft, distance.normalized) < 0)
				_Driection = "Right";
			else
				_Driection = "Left";
			break;
		case DriectionStates.Universal:
			if(Mathf.Abs(Vector3.Dot(driectionLeft, distance.normalized)) <= 0.5f) //判断左右（XZ轴）
			{
				if (Vector3.Dot(driectionForward, distance.normalized) < 0)
					_Driection = "Back";
				else
					_Driection = "Forward";
			}
			else
			{
				if (Vector3.Dot(driectionLeft, distance.normalized) < 0)
					_Driection = "Right";
				else
					_Driection = "Left";
			}
		break;
	}//end select case
		return _Driection;
	}

	//方向判断+标靶
	public static string Driection(Vector3 self,Transform target,DriectionStates DriectionState){//方向判断
		// Same classification as the Transform overload, but it takes a world position directly,
		// so a stored point such as a bounce contact can be tested.
		string _Driection = null;
		Vector3 driectionForward = target.TransformDirection(Vector3.forward).normalized; //方向向量（前）
		Vector3 driectionLeft = target.TransformDirection(Vector3.left).normalized; //方向向量（左）
		Vector3 distance = self - target.position; //自己位置-方向起始位置
		switch (DriectionState){
		case DriectionStates.ForwardAndBack: //Z轴
			if (Vector3.Dot(driectionForward, distance.normalized) < 0)
				_Driection = "Back"; //返会back
			else
				_Driection = "Forward"; //返回Forward
		break;
		case DriectionStates.LeftAndRight: //X轴
			if (Vector3.Dot(driectionLeft, distance.normalized) < 0)
				_Driection = "Right";
			else
				_Driection = "Left";
			break;
		case DriectionStates.Universal:
			if(Mathf.Abs(Vector3.Dot(driectionLeft, distance.normalized)) <= 0.5f) //判断左右（XZ轴）
			{
				if (Vector3.Dot(driectionForward, distance.normalized) < 0)
					_Driection = "Back";
				else
					_Driection = "Forward";
			}
			else
			{
				if (Vector3.Dot(driectionLeft, distance.normalized) < 0)
					_Driection = "Right";
				else
					_Driection = "Left";
			}
		break;
	}//end select case
		return _Driection;
	}

	//物体位置转移,当Speed<=0时候,立刻到达指定旋转
	public static void RotateTo(Transform self,Vector3 target,float speed,CharacterSides CharacterSide,bool LockVertical){
		Vector3 pos = target - self.position;
		Quaternion TargetRotate = Quaternion.identity;
		if(pos != Vector3.zero)TargetRotate = Quaternion.LookRotation(pos.normalized);

		Quaternion Revise = new Quaternion();
		switch (CharacterSide){
		case CharacterSides.Forward:
				Revise = new Quaternion(0,0,0,1);
				break;
		case CharacterSides.Back:
				Revise = new Quaternion(0,1,0,0);
				break;
		case CharacterSides.Left:
				Revise = new Quaternion(0,0.7f,0,0.7f);
				break;
		case CharacterSides.Right:
				Revise = new Quaternion(0,-0.7f,0,0.7f);
				break;
		}

		// Speed is a Slerp rate per second, so 5 at 50 fps covers 10% of the remaining angle each
		// frame; zero or negative snaps at once.
		if(speed <= 0){
			self.rotation = TargetRotate * Revise;
		}else{
			self.rotation = Quaternion.Slerp(self.rotation,TargetRotate * Revise,speed * Time.deltaTime);
		}

		// Zeroing the x and z components leaves only the y and w parts, stripping the pitch and
		// roll that a sloped look direction would add.
		if(LockVertical){
			self.rotation = new Quaternion(self.rotation.x,self.rotation.y,0,self.rotation.w);
			self.rotation = new Quaternion(0,self.rotation.y,self.rotation.z,self.rotation.w);
		}
	}


	#endregion
}
