/*
 * Holds editor notes describing one animation, namely timing strings and labels grouped under
 * inspector headers, and Reset fills AnimName from the CALMEVIO_Anim on the same object.
 */
using UnityEngine;

/// <summary>
/// Adding this component also adds an AnimationViewer if the object lacks one.
/// </summary>
[RequireComponent (typeof (AnimationViewer))]	
[System.Serializable]

// 动画信息（用于说明某个动画的作用以及需要考虑那些地方）
public class CALMEVIO_AnimInfo : MonoBehaviour
{
public string AnimName; 

[Header ("✔.Target")]
public string LockTime = "0.1~0.2";      // 动画锁定目标时间(相对播放动画总时间而言)

[Header ("✘.Special")]

[Header("✘.BackNormal")]

[Header ("✘.Idle")]

[Header ("✔.Move")]
public string SampleMoveTime = "0.1~0.2";      // 动画采用玩家方向键控制切换站立移动状态的不锁定时间(相对播放动画总时间而言)

[Header ("✔.Attack")]
public  float AttackChangeTime = 0.6f;    // 动画切换站立状态时间(相对播放动画总时间而言)
public string AttackMessageTime = "@0.3#";       // 攻击碰撞器检测时间(相对播放动画总时间而言)

[Header ("✘.Defense")]

[Header ("✘.Weapon")]

[Header ("✔.Audio")]

[Header ("✘.Interact")]
public string AudioTime ="@0.3#";               // 音频播放时间(相对播放动画总时间而言)

[Header ("✔.Effect")]
public string EffectTime ="@0.3#";              // 特效播放时间(相对播放动画总时间而言)

[Header ("✔.AnimInfo")]
public string Info;                             // 备注(写入动画效果和用途)


      /// <summary>
      /// Runs when the component is added or reset in the editor, so AnimName matches the clip name
      /// registered on the Animation.
      /// </summary>
      public virtual void Reset (){
        CALMEVIO_Anim _Anim=GetComponent<CALMEVIO_Anim>();
        AnimName=_Anim.Anim.name;
       }

}
