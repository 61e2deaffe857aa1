/*
 * Copies its band edges from the sibling CALMEVIO_Attack_Message's MessageLimit at Start, then on
 * each CALMEVIOWeaponEffect call sets the band's state to 0, 1 or 2 from the animation's absolute
 * normalized time.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Weapon_Effect")]
public class CALMEVIO_Weapon_Effect : MonoBehaviour
{
    CALMEVIO_Anim Anim;
    CALMEVIO_Attack_Message message;
    public CALMEVIO_M_M_B WeaponEffectLimit;
    public virtual void Start() { Anim = this.GetComponent<CALMEVIO_Anim>(); message = this.GetComponent<CALMEVIO_Attack_Message>(); WeaponEffectLimit.min = message.MessageLimit.min; WeaponEffectLimit.max = message.MessageLimit.max; }
    /// <summary>
    /// Start must have run first, since Anim is only assigned there.
    /// </summary>
    public virtual void CALMEVIOWeaponEffect() { WeaponEffectLimit = WeaponEffectLimitSet(WeaponEffectLimit); }
    public virtual CALMEVIO_M_M_B WeaponEffectLimitSet(CALMEVIO_M_M_B limit)
    {
        limit.state = 0;
        if (!(Mathf.Abs(Anim.Anim.norTime) <= limit.min) && !(Mathf.Abs(Anim.Anim.norTime) > limit.max)) limit.state = 1;
        if (!(Mathf.Abs(Anim.Anim.norTime) <= limit.max)) limit.state = 2;
        return limit;
    }
    public virtual void Main() { }
}
