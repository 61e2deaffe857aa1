/*
 * Records the rest local positions of 22 named biped bones, pins them back every frame, and draws
 * an editor gizmo skeleton. Reset finds each bone by name under this object through
 * CALMEVIO_Character.GetBones and stores its current localPosition. LateUpdate then writes each
 * stored position back, so any change to a bone's position during the frame is undone while
 * rotations are left alone. Bones that were not found keep a null bip, and both the per-frame
 * restore and the gizmo drawing skip them.
 */
using UnityEngine;

[System.Serializable]
public class AvatarDatas
{
    /// <summary>
    /// Bone found by name in AvatarDataSet. It is null when the lookup failed, which makes every
    /// other method skip this entry.
    /// </summary>
    public Transform bip;
    /// <summary>
    /// Local position captured at lookup time and reapplied each LateUpdate. It is left unchanged
    /// when the bone is not found.
    /// </summary>
    public Vector3 Pos;
}

[System.Serializable]
public  class _Avatar : MonoBehaviour
{
    public AvatarDatas Head;
    public AvatarDatas Neck;
    public AvatarDatas Spine2;
    public AvatarDatas Spine1;
    public AvatarDatas Spine;
    public AvatarDatas Pelvis;
    public AvatarDatas Clavicle_L;
    public AvatarDatas UpperArm_L;
    public AvatarDatas Forearm_L;
    public AvatarDatas Hand_L;
    public AvatarDatas Clavicle_R;
    public AvatarDatas UpperArm_R;
    public AvatarDatas Forearm_R;
    public AvatarDatas Hand_R;
    public AvatarDatas Thigh_L;
    public AvatarDatas Calf_L;
    public AvatarDatas Foot_L;
    public AvatarDatas Toe0_L;
    public AvatarDatas Thigh_R;
    public AvatarDatas Calf_R;
    public AvatarDatas Foot_R;
    public AvatarDatas Toe0_R;

    /// <summary>
    /// Gives each slot an instance up front so AvatarDataSet can fill its fields in place. Reset
    /// relies on these being non-null.
    /// </summary>
    public _Avatar()
    {
        Head = new AvatarDatas();
        Neck = new AvatarDatas();
        Spine2 = new AvatarDatas();
        Spine1 = new AvatarDatas();
        Spine = new AvatarDatas();
        Pelvis = new AvatarDatas();
        Clavicle_L = new AvatarDatas();
        UpperArm_L = new AvatarDatas();
        Forearm_L = new AvatarDatas();
        Hand_L = new AvatarDatas();
        Clavicle_R = new AvatarDatas();
        UpperArm_R = new AvatarDatas();
        Forearm_R = new AvatarDatas();
        Hand_R = new AvatarDatas();
        Thigh_L = new AvatarDatas();
        Calf_L = new AvatarDatas();
        Foot_L = new AvatarDatas();
        Toe0_L = new AvatarDatas();
        Thigh_R = new AvatarDatas();
        Calf_R = new AvatarDatas();
        Foot_R = new AvatarDatas();
        Toe0_R = new AvatarDatas();
    }
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so positions are
    /// captured from the pose the model has at that moment. Resetting again after changing the rig
    /// recaptures them.
    /// </summary>
    public virtual void Reset()
    {
    Head = AvatarDataSet(Head, "Bip001 Head");
    Neck = AvatarDataSet(Neck, "Bip001 Neck");
    Spine2 = AvatarDataSet(Spine2, "Bip001 Spine2");
    Spine1 = AvatarDataSet(Spine1, "Bip001 Spine1");
    Spine = AvatarDataSet(Spine, "Bip001 Spine");
    Pelvis = AvatarDataSet(Pelvis, "Bip001 Pelvis");
    Clavicle_L = AvatarDataSet(Clavicle_L, "Bip001 L Clavicle");
    UpperArm_L = AvatarDataSet(UpperArm_L, "Bip001 L UpperArm");
    Forearm_L = AvatarDataSet(Forearm_L, "Bip001 L Forearm");
    Hand_L = AvatarDataSet(Hand_L, "Bip001 L Hand");
    Clavicle_R = AvatarDataSet(Clavicle_R, "Bip001 R Clavicle");
    UpperArm_R = AvatarDataSet(UpperArm_R, "Bip001 R UpperArm");
    Forearm_R = AvatarDataSet(Forearm_R, "Bip001 R Forearm");
    Hand_R = AvatarDataSet(Hand_R, "Bip001 R Hand");
    Thigh_L = AvatarDataSet(Thigh_L, "Bip001 L Thigh");
    Calf_L = AvatarDataSet(Calf_L, "Bip001 L Calf");
    Foot_L = AvatarDataSet(Foot_L, "Bip001 L Foot");
    Toe0_L = AvatarDataSet(Toe0_L, "Bip001 L Toe0");
    Thigh_R = AvatarDataSet(Thigh_R, "Bip001 R Thigh");
    Calf_R = AvatarDataSet(Calf_R, "Bip001 R Calf");
    Foot_R = AvatarDataSet(Foot_R, "Bip001 R Foot");
    Toe0_R = AvatarDataSet(Toe0_R, "Bip001 R Toe0");
    }

    /// <summary>
    /// Fills the given entry in place and returns the same object. On a failed lookup it logs the
    /// name and leaves Pos at its previous value.
    /// </summary>
    public virtual AvatarDatas AvatarDataSet(AvatarDatas AvatarData, string name)
    {
        AvatarData.bip = CALMEVIO_Character.GetBones(transform, name);
        if (AvatarData.bip)
            AvatarData.Pos = AvatarData.bip.localPosition;
        else
            Debug.Log(name + "获取失败!");
        return AvatarData;
    }

    public virtual AvatarDatas AvatarDataGet(AvatarDatas AvatarData)
    {
        if (AvatarData.bip) AvatarData.bip.localPosition = AvatarData.Pos;
        return AvatarData;
    }

    /// <summary>
    /// Runs after the Animator each frame, so restoring localPosition here overrides any
    /// translation the animation applied. For example, a pelvis moved by a clip snaps back to its
    /// captured Pos.
    /// </summary>
    public virtual void LateUpdate()
    {
 Head = AvatarDataGet(Head);
        Neck = AvatarDataGet(Neck);
        Spine2 = AvatarDataGet(Spine2);
        Spine1 = AvatarDataGet(Spine1);
        Spine = AvatarDataGet(Spine);
        Pelvis = AvatarDataGet(Pelvis);
        Clavicle_L = AvatarDataGet(Clavicle_L);
        UpperArm_L = AvatarDataGet(UpperArm_L);
        Forearm_L = AvatarDataGet(Forearm_L);
        Hand_L = AvatarDataGet(Hand_L);
        Clavicle_R = AvatarDataGet(Clavicle_R);
        UpperArm_R = AvatarDataGet(UpperArm_R);
        Forearm_R = AvatarDataGet(Forearm_R);
        Hand_R = AvatarDataGet(Hand_R);
        Thigh_L = AvatarDataGet(Thigh_L);
        Calf_L = AvatarDataGet(Calf_L);
        Foot_L = AvatarDataGet(Foot_L);
        Toe0_L = AvatarDataGet(Toe0_L);
        Thigh_R = AvatarDataGet(Thigh_R);
        Calf_R = AvatarDataGet(Calf_R);
        Foot_R = AvatarDataGet(Foot_R);
        Toe0_R = AvatarDataGet(Toe0_R);
    }

    /// <summary>
    /// Draws a segment between two found bones with a 0.01-unit wire sphere at the first bone.
    /// Nothing is drawn when either bone is missing.
    /// </summary>
    public virtual void AvatarLine(AvatarDatas AvatarData1, AvatarDatas AvatarData2)
    {
        if (AvatarData1.bip && AvatarData2.bip)
        {
            Gizmos.DrawLine(AvatarData1.bip.position, AvatarData2.bip.position); Gizmos.DrawWireSphere(AvatarData1.bip.position, 0.01F);
        }


    }
    /// <summary>
    /// Chain of three: a sphere marks only the middle joint. Each segment is drawn independently,
    /// so a missing end bone hides just its own segment.
    /// </summary>
    public virtual void AvatarLine(AvatarDatas AvatarData1, AvatarDatas AvatarData2, AvatarDatas AvatarData3)
    {
        if (AvatarData1.bip && AvatarData2.bip) Gizmos.DrawLine(AvatarData1.bip.position, AvatarData2.bip.position);
        if (AvatarData2.bip && AvatarData3.bip)
        {
            Gizmos.DrawLine(AvatarData2.bip.position, AvatarData3.bip.position); Gizmos.DrawWireSphere(AvatarData2.bip.position, 0.01F);
        }


    }
    /// <summary>
    /// Chain of four: spheres mark the second, third and fourth joints, including the final end
    /// point such as Hand or Toe0.
    /// </summary>
    public virtual void AvatarLine(AvatarDatas AvatarData1, AvatarDatas AvatarData2, AvatarDatas AvatarData3, AvatarDatas AvatarData4)
    {
        if (AvatarData1.bip && AvatarData2.bip) Gizmos.DrawLine(AvatarData1.bip.position, AvatarData2.bip.position);
        if (AvatarData2.bip && AvatarData3.bip)
        {
            Gizmos.DrawLine(AvatarData2.bip.position, AvatarData3.bip.position); Gizmos.DrawWireSphere(AvatarData2.bip.position, 0.01F);
        }
        if (AvatarData3.bip && AvatarData4.bip)
        {
            Gizmos.DrawLine(AvatarData3.bip.position, AvatarData4.bip.position); Gizmos.DrawWireSphere(AvatarData3.bip.position, 0.01F); Gizmos.DrawWireSphere(AvatarData4.bip.position, 0.01F);
        }

    }
    /// <summary>
    /// 模型线框的绘制
    /// </summary>
    public virtual void OnDrawGizmosSelected()
    {
        // Only shows while the object is selected. Neck and Pelvis act as hubs joining the spine
        // to the clavicles and thighs.
        Gizmos.color = Color.green;
        AvatarLine(Head, Neck, Spine2);
        AvatarLine(Spine2, Spine1, Spine, Pelvis);
        AvatarLine(Clavicle_L, Neck);
        AvatarLine(Clavicle_L, UpperArm_L, Forearm_L, Hand_L);
        AvatarLine(Clavicle_R, Neck);
        AvatarLine(Clavicle_R, UpperArm_R, Forearm_R, Hand_R);
        AvatarLine(Thigh_L, Pelvis);
        AvatarLine(Thigh_L, Calf_L, Foot_L, Toe0_L);
        AvatarLine(Thigh_R, Pelvis);
        AvatarLine(Thigh_R, Calf_R, Foot_R, Toe0_R);
    }
}
