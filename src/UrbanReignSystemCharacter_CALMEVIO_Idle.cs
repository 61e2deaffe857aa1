/*
 * Two serializable settings classes band the animation's normalized time the same way, each
 * storing 0, 1 or 2 in state, and CALMEVIO_Idle_OverState updates one of each from its Anim when
 * CALMEVIOIdleState is called.
 */
using System;
using UnityEngine;

[Serializable]
public class CALMEVIO_IdleCharacterMainState { public float min; public float max; public int state; public CharacterMainStates CharacterMainState; public CALMEVIO_IdleCharacterMainState() { min = 0.1f; max = 1f; CharacterMainState = CharacterMainStates.Abnormal; }
    /// <summary>
    /// Absolute time at or below min leaves 0, above max gives 2, otherwise 1; with the defaults
    /// 0.1 and 1, a time of -0.5 gives 1 because the sign is dropped.
    /// </summary>
    public virtual void OverStateSet(CALMEVIO_Anim anim) { state = 0; if (!(Mathf.Abs(anim.Anim.norTime) <= min) && !(Mathf.Abs(anim.Anim.norTime) > max)) state = 1; if (!(Mathf.Abs(anim.Anim.norTime) <= max)) state = 2; } }
[Serializable]
public class CALMEVIO_IdleCharacterFaceState { public float min; public float max; public int state; public CharacterFaceStates CharacterFaceState; public CALMEVIO_IdleCharacterFaceState() { min = 0.1f; max = 1f; }
    public virtual void OverStateSet(CALMEVIO_Anim anim) { state = 0; if (!(Mathf.Abs(anim.Anim.norTime) <= min) && !(Mathf.Abs(anim.Anim.norTime) > max)) state = 1; if (!(Mathf.Abs(anim.Anim.norTime) <= max)) state = 2; } }
[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Idle/CALMEVIO_Idle_OverState")]
public class CALMEVIO_Idle_OverState : MonoBehaviour
{
    public CALMEVIO_Anim Anim;
    public CALMEVIO_IdleCharacterMainState OverState_CharacterMainState;
    public CALMEVIO_IdleCharacterFaceState OverState_CharacterFaceState;
    public virtual void Reset() { Anim = this.GetComponent<CALMEVIO_Anim>(); }
    /// <summary>
    /// Both settings objects and Anim must be assigned before this runs, or the calls fail on null.
    /// </summary>
    public virtual void CALMEVIOIdleState() { OverState_CharacterMainState.OverStateSet(Anim); OverState_CharacterFaceState.OverStateSet(Anim); }
    public virtual void Main() { }
}
