/*
 * Draws a stick-figure skeleton gizmo from assigned bone transforms while the object is selected.
 * Each AnimationViewerDatas slot holds a bone Transform plus position and rotation curves.
 * OnDrawGizmosSelected links the slots in fixed chains through the AvatarLine overloads.
 * GizmosShow starts true and Start clears it, so the skeleton is drawn only before play mode runs
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class AnimationViewerDatas
{
	/// <summary>
	/// This is the bone whose position is drawn, and every drawing step skips a slot that has none
	/// assigned.
	/// </summary>
	public Transform bip;	
    public Vector3 Pos;
    public AnimationCurve PosX;    
    public AnimationCurve PosY;
	public AnimationCurve PosZ;

	public AnimationCurve RotX;	
    public AnimationCurve RotY;
    public AnimationCurve RotZ;
    public AnimationCurve RotW;
}



[System.Serializable]
public class AnimationViewer : MonoBehaviour
{
    public CALMEVIO_Anim Anim;
    /// <summary>
    /// Once Start sets this to false, OnDrawGizmosSelected returns before drawing anything.
    /// </summary>
    private bool GizmosShow = true;
	//头部骨骼
	public AnimationViewerDatas Head = new AnimationViewerDatas();
	//脖子骨骼
	public AnimationViewerDatas  Neck = new  AnimationViewerDatas();
	//脊椎骨骼
	public AnimationViewerDatas  Spine2 = new AnimationViewerDatas();
	public AnimationViewerDatas  Spine1 = new AnimationViewerDatas();
	public AnimationViewerDatas  Spine = new AnimationViewerDatas();
	//根骨骼
	public AnimationViewerDatas  Bip001 = new AnimationViewerDatas();
	//骨盆骨骼
	public AnimationViewerDatas  Pelvis = new AnimationViewerDatas();
	//左臂骨骼
	public AnimationViewerDatas Clavicle_L = new AnimationViewerDatas();
	public AnimationViewerDatas UpperArm_L = new AnimationViewerDatas();
	public AnimationViewerDatas Forearm_L = new AnimationViewerDatas();
	public AnimationViewerDatas Hand_L = new AnimationViewerDatas();
	//右臂骨骼
	public AnimationViewerDatas Clavicle_R = new AnimationViewerDatas();
	public AnimationViewerDatas UpperArm_R = new AnimationViewerDatas();
	public AnimationViewerDatas Forearm_R = new AnimationViewerDatas();
	public AnimationViewerDatas Hand_R = new AnimationViewerDatas();
	//左腿骨骼
	public AnimationViewerDatas Thigh_L = new AnimationViewerDatas();
	public AnimationViewerDatas Calf_L = new AnimationViewerDatas();
	public AnimationViewerDatas Foot_L = new AnimationViewerDatas();
	public AnimationViewerDatas Toe0_L = new AnimationViewerDatas();
	//右腿骨骼
	public AnimationViewerDatas Thigh_R = new AnimationViewerDatas();
	public AnimationViewerDatas Calf_R = new AnimationViewerDatas();
	public AnimationViewerDatas Foot_R = new AnimationViewerDatas();
	public AnimationViewerDatas Toe0_R = new AnimationViewerDatas();
        	
	


	/// <summary>
	/// The editor calls Reset when the component is added or reset, which links the CALMEVIO_Anim
	/// on the same object.
	/// </summary>
	public virtual void Reset (){
		Anim = GetComponent<CALMEVIO_Anim>();
	}
	
	public virtual void Start (){
		GizmosShow = false;
	}
	
	/// <summary>
	/// Draws one segment and a small sphere at the first bone, but only when both bones are
	/// assigned. Each position is offset by this object's position.
	/// </summary>
	public virtual void AvatarLine ( AnimationViewerDatas AvatarData1 , AnimationViewerDatas AvatarData2  ){
		if(AvatarData1.bip&&AvatarData2.bip)
		{
			Gizmos.DrawLine(AvatarData1.bip.position+transform.position,AvatarData2.bip.position+transform.position);
			Gizmos.DrawSphere(AvatarData1.bip.position+transform.position,0.015f);
		}
	}
	
	/// <summary>
	/// Draws two segments, each only if both of its bones exist. The joint sphere marks the middle
	/// bone and is drawn together with the second segment.
	/// </summary>
	public virtual void AvatarLine ( AnimationViewerDatas AvatarData1 , AnimationViewerDatas AvatarData2 , AnimationViewerDatas AvatarData3  ){
		if(AvatarData1.bip&&AvatarData2.bip)
		{
			Gizmos.DrawLine(AvatarData1.bip.position+transform.position,AvatarData2.bip.position+transform.position);
		}
		if(AvatarData2.bip&&AvatarData3.bip)
		{
			Gizmos.DrawLine(AvatarData2.bip.position+transform.position,AvatarData3.bip.position+transform.position);
			Gizmos.DrawSphere(AvatarData2.bip.position+transform.position,0.015f);
		}
	}

	
	/// <summary>
	/// Draws a three-segment chain with spheres on the second, third and fourth bones. The last two
	/// spheres appear only when the third segment is drawn.
	/// </summary>
	public virtual void AvatarLine ( AnimationViewerDatas AvatarData1 , AnimationViewerDatas AvatarData2 , AnimationViewerDatas AvatarData3 , AnimationViewerDatas AvatarData4  ){
		if(AvatarData1.bip&&AvatarData2.bip)
		{
			Gizmos.DrawLine(AvatarData1.bip.position+transform.position,AvatarData2.bip.position+transform.position);
		}
		if(AvatarData2.bip&&AvatarData3.bip)
		{
			Gizmos.DrawLine(AvatarData2.bip.position+transform.position,AvatarData3.bip.position+transform.position);
			Gizmos.DrawSphere(AvatarData2.bip.position+transform.position,0.015f);
		}
		if(AvatarData3.bip && AvatarData4.bip)
		{
			Gizmos.DrawLine(AvatarData3.bip.position+transform.position,AvatarData4.bip.position+transform.position);
			Gizmos.DrawSphere(AvatarData3.bip.position+transform.position,0.015f);
			Gizmos.DrawSphere(AvatarData4.bip.position+transform.position,0.015f);
		}
	}
		
	
	public virtual void OnDrawGizmosSelected () {
    if(!GizmosShow)return;
    Gizmos.color = Color.green;
    if(Head.bip)
    {
      Gizmos.DrawSphere(Head.bip.position+transform.position,0.05f);
    }
    AvatarLine(Neck,Spine2);
    // The spine chain runs from Spine2 down to Pelvis, which the thigh links below also join.
    AvatarLine(Spine2,Spine1,Spine,Pelvis);
    
    Gizmos.color = Color.red;
    // The root bone is drawn as a red wire sphere to set it apart from the green joints.
    if(Bip001.bip)
    {
      Gizmos.DrawWireSphere(Bip001.bip.position+transform.position,0.05f);
    }
    
    Gizmos.color = Color.green;
    
    // Each arm and leg is a link from its first bone to Neck or Pelvis, then a four-bone chain out
    // to the hand or toe.
    AvatarLine(Clavicle_L,Neck);
    AvatarLine(Clavicle_L,UpperArm_L,Forearm_L,Hand_L);
    AvatarLine(Clavicle_R,Neck);
    AvatarLine(Clavicle_R,UpperArm_R,Forearm_R,Hand_R);
    
    AvatarLine(Thigh_L,Pelvis);
    AvatarLine(Thigh_L,Calf_L,Foot_L,Toe0_L);
    
    AvatarLine(Thigh_R,Pelvis);
    AvatarLine(Thigh_R,Calf_R,Foot_R,Toe0_R);
	}
}
