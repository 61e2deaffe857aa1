/*
 * Serializable data holders with no behaviour: VerticalBones keeps a ClothBone array, and each
 * ClothBone links up, down, left and right neighbour transforms, each with a stored position and a
 * ClothBoneDatas record.
 */
using UnityEngine;

[System.Serializable]
public class VerticalBones {
	public ClothBone[] clothBones;
	public int clothBonesLength;
	public VerticalBones(){
		// Starts empty, not null; nothing here keeps clothBonesLength in step with the array.
		clothBones = new ClothBone[0];
	}
	
}

[System.Serializable]
public class ClothBone{
	public bool Static;
	public float GTimes = 1;
	public Transform Bone;
	public Vector3 BonePos;
	public Vector3 _BonePos;
	public Vector3 _TempPos;
	public Quaternion _TempRot;
	public Vector3 _TempDir;
	public Transform Up;
	public Vector3 UpPos;
	public ClothBoneDatas UpData;
	public Transform Down;
	public Vector3 DownPos;
	public ClothBoneDatas DownData;
	public Transform Left;
	public Vector3 LeftPos;
	public ClothBoneDatas LeftData;
	public Transform Right;
	public Vector3 RightPos;
	public ClothBoneDatas RightData;
	public Vector3 speed_old;
	public Vector3 speed_new;
	public Vector3 force;
	public Vector3 speed;
}

[System.Serializable]
public class ClothBoneDatas{
	public float Distance;
	public float distance;
	public Vector3 Direction;
	public Vector3 Force;
}
