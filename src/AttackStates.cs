/*
 * Groups animation entries with an animation list; the constructor sets Anims to an empty array,
 * not null.
 */
using System;

[Serializable]
public class AttackStates { public CALMEVIO_Anim[] Anims; public AnimationList AnimList; public AttackStates() { Anims = new CALMEVIO_Anim[0]; } }
