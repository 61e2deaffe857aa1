/*
 * Bands the animation's normalized time against each entry of two limit arrays; CALMEVIOGravity
 * runs GravityLimitSet on both, which writes state 0, 1 or 2 into every entry and returns the same
 * array.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_Gravity")]
public class CALMEVIO_Gravity : MonoBehaviour
{
    public CALMEVIO_Anim Anim;
    public CALMEVIO_M_M_B[] EnabledGravityLimit;
    public CALMEVIO_M_M_B[] DisenabledGravityLimit;
    public CALMEVIO_Gravity() { EnabledGravityLimit = new CALMEVIO_M_M_B[0]; DisenabledGravityLimit = new CALMEVIO_M_M_B[0]; }
    public virtual void Reset() { Anim = this.GetComponent<CALMEVIO_Anim>(); }
    public virtual void CALMEVIOGravity()
    {
        if (EnabledGravityLimit.Length > 0) EnabledGravityLimit = GravityLimitSet(EnabledGravityLimit);
        if (DisenabledGravityLimit.Length > 0) DisenabledGravityLimit = GravityLimitSet(DisenabledGravityLimit);
    }
    public virtual CALMEVIO_M_M_B[] GravityLimitSet(CALMEVIO_M_M_B[] limit)
    {
        for (int i = 0; i < limit.Length; i++)
        {
            limit[i].state = 0;
            // With min 0.2 and max 0.8, absolute time 0.5 gives 1, 0.9 is then overridden to 2,
            // and 0.2 stays 0.
            if (!(Mathf.Abs(Anim.Anim.norTime) <= limit[i].min) && !(Mathf.Abs(Anim.Anim.norTime) > limit[i].max)) limit[i].state = 1;
            if (!(Mathf.Abs(Anim.Anim.norTime) <= limit[i].max)) limit[i].state = 2;
        }
        return limit;
    }
    public virtual void Main() { }
}
