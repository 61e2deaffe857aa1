/*
 * Handles a character's recovery moves from the back-lying states and the special moves started
 * from them, choosing an animation ID in PlayID. Awake finds the character collider, the two
 * animation lists by the names SetAnimName gives them, the AttackMode object and CharacterData,
 * and maps the school string from CharacterSummary to the two special kinds. BackNormalEnter and
 * SpecialEnter set PlayID and clear forces; SpecialEnter also renames AttackMode and charges
 * Power. BackNormalStay and SpecialReady read the lists' playing state to release the Ready latch
 * and to block a new special while one runs. The AttackMode names set here match the parent names
 * that _Beaten.Beatened treats as special hits.
 */
using UnityEngine;
using System;
[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/Behaviors/_BackNormal")]
public class _BackNormal : MonoBehaviour
{
    /// <summary>
    /// Animation ID chosen by the last Enter call: 1000 to 1002 for back moves, 1100 to 1109 for
    /// specials.
    /// </summary>
    public int PlayID;
    private AnimationList BackNormalAnimList;
    private AnimationList SpecialAnimList;
    private CALMEVIO_CharacterCollider characterCollider;
    private Transform character;
    /// <summary>
    /// Found in Awake by name; its name is rewritten to tag the current special (Special_Normal,
    /// Special_1 and so on, then SpecialOver).
    /// </summary>
    private GameObject attackMode;
    public CharacterBackNormalStates CharacterBackNormalState;
    /// <summary>
    /// Latch set when BackNormalEnter starts a move and cleared in BackNormalStay once a list
    /// reports a playing value above 1, so a held button does not restart the move on every call.
    /// </summary>
    private bool Ready;
    public BackNormalSpecials BackNormalSpecial;
    public BackNormalSpecialAdds BackNormalSpecialAdd;
    private CharacterData characterData;
    #region Begin
    /// <summary>
    /// Names the lists with the exact strings Awake searches for; a list under any other name is
    /// not found and stays null.
    /// </summary>
    [ContextMenu("SetAnimName")]
    public virtual void SetAnimName()
    {
        if (BackNormalAnimList) BackNormalAnimList.gameObject.name = "BackNormal_List";
        if (SpecialAnimList) SpecialAnimList.gameObject.name = "Special_List";
    }
    /// <summary>
    /// Unity calls this when the component is added or reset in the editor; it renames the host
    /// object.
    /// </summary>
    public virtual void Reset()
    {        
        gameObject.name = "BackNormal";
    }
    public virtual void Awake()
    {
        // Searched from the root, so the collider may sit anywhere in the character's hierarchy;
        // GetComponentInChildren returns the first match.
        characterCollider = (CALMEVIO_CharacterCollider)transform.root.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider));
        // Only lists under this object are scanned; if two share a name, the later one in the
        // returned order wins.
        Component[] components = gameObject.GetComponentsInChildren(typeof(AnimationList));
        for (int t_c = 0, t_cc = components.Length; t_c < t_cc; t_c++)
        {
            if (components[t_c].name == "BackNormal_List") BackNormalAnimList = (AnimationList)components[t_c];
            if (components[t_c].name == "Special_List") SpecialAnimList = (AnimationList)components[t_c];
        }

        // GetComponentsInChildren includes the parent itself, so the parent or any Transform below
        // it named AttackMode is taken; if there are several, the last one found wins.
        Component[] children = transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        Transform[] childTransforms = new Transform[children.Length];
        for (int t_c = 0; t_c < children.Length; t_c++)
        {
            childTransforms[t_c] = children[t_c] as Transform;
            if (childTransforms[t_c].name == "AttackMode") attackMode = childTransforms[t_c].gameObject;
        }

        // Each school string is compared in turn, so at most one block matches; a school with no
        // match keeps both fields' inspector values. Only the school mapped to StreetFright gets
        // the Fat special; the one mapped to StreetFright2 and all other schools get Normal.
        CharacterSummary characterSummary = (CharacterSummary)transform.root.GetComponent(typeof(CharacterSummary));
        if (characterSummary.GetSchool() == "散打")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.FreeCombat;
        }
        if (characterSummary.GetSchool() == "散打<自由>")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.FreeCombat2;
        }
        if (characterSummary.GetSchool() == "中国功夫")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.KungFu;
        }
        if (characterSummary.GetSchool() == "空手道")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.Karate;
        }
        if (characterSummary.GetSchool() == "空手道<自由>")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.Karate2;
        }
        if (characterSummary.GetSchool() == "泰拳")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.MuayTai;
        }
        if (characterSummary.GetSchool() == "泰拳<自由>")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.MuayTai2;
        }
        if (characterSummary.GetSchool() == "跆拳道")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.Taekwondo;
        }
        if (characterSummary.GetSchool() == "跆拳道<自由>")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.Taekwondo2;
        }
        if (characterSummary.GetSchool() == "街头格斗")
        {
            BackNormalSpecial = BackNormalSpecials.Fat;
            BackNormalSpecialAdd = BackNormalSpecialAdds.StreetFright;
        }
        if (characterSummary.GetSchool() == "街头格斗<自由>")
        {
            BackNormalSpecial = BackNormalSpecials.Normal;
            BackNormalSpecialAdd = BackNormalSpecialAdds.StreetFright2;
        }
        // SpecialEnter uses characterData to charge Power and count specials.
        characterData = (CharacterData)transform.root.GetComponent(typeof(CharacterData));
        character = transform.root;
    }
    #endregion
    #region Main
    /// <summary>
    /// Returns true only on the call that starts a move; while Ready is set it returns false even
    /// with the button held.
    /// </summary>
    public virtual bool BackNormalEnter(bool button)
    {
        bool playing = false;

        if (button && !Ready)
        {
            // Forces are cleared even when no move starts, e.g. Sky_Any above 1.5 or a state with
            // no case.
            characterCollider.ResetForce();
            characterCollider.ResetUpForceWold();

            switch (CharacterBackNormalState)
            {
                case CharacterBackNormalStates.Sky_Any:
                    // In the air the move starts only at a root height of 1.5 or below; higher up
                    // nothing is set and Ready stays false, so the next call tries again.
                    if (character.position.y <= 1.5f)
                    {
                        PlayID = 1002;
                        characterCollider.AddUpForceWold(transform.position.y, 1.8f, 0.5f);
                        playing = true;
                        Ready = true;
                    }
                    break;
                case CharacterBackNormalStates.Ground_Lie:
                    PlayID = 1000;
                    playing = true;
                    Ready = true;
                    break;
                case CharacterBackNormalStates.Ground_Stomach:
                    PlayID = 1001;
                    playing = true;
                    Ready = true;
                    break;
            }
        }
        return playing;
    }
    /// <summary>
    /// Returns true while either list's current animation reports playing above 1; that same
    /// condition clears Ready, so the latch lasts only until the started animation reaches that
    /// state.
    /// </summary>
    public virtual bool BackNormalStay()
    {
        bool playing = false;

        if (BackNormalAnimList.PlayingAnim)
        {
            if (BackNormalAnimList.PlayingAnim.Anim.playing > 1)
            {
                playing = true;
                Ready = false;
            }
        }
        if (SpecialAnimList.PlayingAnim)
        {
            if (SpecialAnimList.PlayingAnim.Anim.playing > 1)
            {
                playing = true;
                // Marks the special as finished on AttackMode; this name is not one that _Beaten
                // treats as a special hit.
                attackMode.name = "SpecialOver";
                Ready = false;
            }
        }
        return playing;
    }
    /// <summary>
    /// True while any special animation has playing equal to 1 or any back-move animation has
    /// playing above 0; SpecialEnter does not start anything while it is true.
    /// </summary>
    public virtual bool SpecialReady()
    {
        bool playing = false;

        for (int i = 0; i < SpecialAnimList.AllCALMEVIO_Anims.Length; i++) if (SpecialAnimList.AllCALMEVIO_Anims[i].Anim.Anim.playing == 1) playing = true;
        for (int i = 0; i < BackNormalAnimList.AllCALMEVIO_Anims.Length; i++) if (BackNormalAnimList.AllCALMEVIO_Anims[i].Anim.Anim.playing > 0) playing = true;
        return playing;
    }
    /// <summary>
    /// Both buttons are checked in one call. If both are true and SpecialReady is still false at
    /// the second check, the add block runs after the normal one: its PlayID and AttackMode name
    /// win, Power falls by 150 in total and both counters rise.
    /// </summary>
    public virtual bool SpecialEnter(bool button, bool addButton)
    {
        bool playing = false;

        if (button && !SpecialReady())
        {
            characterCollider.ResetForce();
            characterCollider.ResetUpForceWold();

            // A BackNormalSpecial value with no case leaves PlayID and the AttackMode name
            // unchanged, yet Power is still charged and true is returned.
            switch (BackNormalSpecial)
            {
                case BackNormalSpecials.Fat:
                    PlayID = 1100;
                    attackMode.name = "Special_Normal";
                    break;
                case BackNormalSpecials.Normal:
                    PlayID = 1101;
                    attackMode.name = "Special_Normal";
                    break;
            }
            characterData.Power -= 50;
            characterData.Achievement.SpecialTimes++;
            playing = true;
            // Stops the special list only when its current animation reports playing above 1; a
            // list with no current animation is left alone.
            if (SpecialAnimList.PlayingAnim) if (SpecialAnimList.PlayingAnim.Anim.playing > 1) SpecialAnimList.Stop();

        }
        if (addButton && !SpecialReady())
        {
            characterCollider.ResetForce();
            characterCollider.ResetUpForceWold();

            // Several schools share an ID and name: Karate and Karate2 both give 1104 with
            // Special_3, Taekwondo gives 1106 with Special_3, and Taekwondo2 gives 1107 with
            // Special_5.
            switch (BackNormalSpecialAdd)
            {
                case BackNormalSpecialAdds.FreeCombat:
                    PlayID = 1102;
                    attackMode.name = "Special_10";
                    break;
                case BackNormalSpecialAdds.FreeCombat2:
                    PlayID = 1102;
                    attackMode.name = "Special_10";
                    break;
                case BackNormalSpecialAdds.KungFu:
                    PlayID = 1103;
                    attackMode.name = "Special_1";
                    break;
                case BackNormalSpecialAdds.Karate:
                    PlayID = 1104;
                    attackMode.name = "Special_3";
                    break;
                case BackNormalSpecialAdds.Karate2:
                    PlayID = 1104;
                    attackMode.name = "Special_3";
                    break;
                case BackNormalSpecialAdds.MuayTai:
                    PlayID = 1105;
                    attackMode.name = "Special_4";
                    break;
                case BackNormalSpecialAdds.MuayTai2:
                    PlayID = 1105;
                    attackMode.name = "Special_4";
                    break;
                case BackNormalSpecialAdds.Taekwondo:
                    PlayID = 1106;
                    attackMode.name = "Special_3";
                    break;
                case BackNormalSpecialAdds.Taekwondo2:
                    PlayID = 1107;
                    attackMode.name = "Special_5";
                    break;
                case BackNormalSpecialAdds.StreetFright:
                    PlayID = 1108;
                    attackMode.name = "Special_1";
                    break;
                case BackNormalSpecialAdds.StreetFright2:
                    PlayID = 1109;
                    attackMode.name = "Special_10";
                    break;
            }
            // The add special costs 100 Power against 50 for the normal one and is counted
            // separately in Achievement.
            characterData.Power -= 100;
            characterData.Achievement.SpecialAddTimes++;
            playing = true;
            if (SpecialAnimList.PlayingAnim) if (SpecialAnimList.PlayingAnim.Anim.playing > 1) SpecialAnimList.Stop();
        }
        return playing;
    }
    #endregion
}
