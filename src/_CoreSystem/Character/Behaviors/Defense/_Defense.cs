/*
 * Runs a character's defense as a small state machine held in DefenseState and DefenseMode.
 * DefenseEnter starts a guard and marks the _Beaten component as defending. While guarding,
 * DefenseStay turns each hit reported by _Beaten into a block direction and a PlayID, and counts
 * blocks. At five blocks it triggers a counter interaction with a short slow-motion effect.
 * DefenseToInteract, DefenseExit and DefenseReset return the state to None, and every path keeps
 * Beaten.IfDefense equal to Defenseing.
 */
using UnityEngine;
using System.Collections;
using System;
 
[Serializable]
public class _Defense : MonoBehaviour
{
    public bool Enabled = true;
    CALMEVIO_Animation calmevio_Animation;
    CharacterLogic characterLogic;
    CharacterData characterData;
    public int PlayID;
    public AnimationList DefenseAnimList;
    public DefenseStates DefenseState;
    public DefenseModes DefenseMode;
    _Target _target;
    public _Beaten Beaten;
    public _Interact Interact;
    public bool Defenseing;
    /// <summary>
    /// Rotation counter for Random blocks, kept in the range 1 to 3.
    /// </summary>
    private int _PlayID = 1;
    /// <summary>
    /// Blocks counted during the current guard; cleared at five, when the defense clip passes a
    /// playing value of 1, and in DefenseReset.
    /// </summary>
    public int DefenseTimes;
    #region Begin
    [ContextMenu("SetAnimName")]
    public virtual void SetAnimName()
    {
        if (DefenseAnimList) DefenseAnimList.gameObject.name = "Defense_List";
    }
    /// <summary>
    /// Unity calls Reset in the editor. The animation list is searched under this object, while
    /// Beaten and Interact are searched anywhere under the character's root.
    /// </summary>
    public virtual void Reset()
    {
        gameObject.name = "Defense";
        DefenseAnimList = (AnimationList)GetComponentInChildren(typeof(AnimationList));
        Beaten = (_Beaten)transform.root.gameObject.GetComponentInChildren(typeof(_Beaten));
        Interact = (_Interact)transform.root.gameObject.GetComponentInChildren(typeof(_Interact));
    }
    public virtual void Start()
    {
        calmevio_Animation = (CALMEVIO_Animation)transform.root.GetComponent(typeof(CALMEVIO_Animation));
        characterLogic = (CharacterLogic)transform.root.GetComponent(typeof(CharacterLogic));
        // CharacterData is searched upward through the parents, unlike the other components, which
        // come from the root.
        characterData = (CharacterData)GetComponentInParent(typeof(CharacterData));
        _target = (_Target)transform.root.gameObject.GetComponentInChildren(typeof(_Target));
    }
    #endregion
    #region Main
    /// <summary>
    /// Acts only from None, with the button held and no defense clip playing. Returns true only on
    /// the call that starts the guard.
    /// </summary>
    public virtual bool DefenseEnter(bool button)
    {
        bool playing = false;

        if (DefenseState == DefenseStates.None)
        {
            if (button && !DefenseReady())
            {
                DefenseState = DefenseStates.Ready;
                PlayID = 6000;
                playing = true;
                Defenseing = true;
                Beaten.IfDefense = Defenseing;
                DefenseMode = DefenseModes.Ready;
            }
        }
        return playing;
    }
   public virtual bool DefenseReady()
    { 
        bool playing = false;

        // Counts the list as busy only when a clip is assigned and its playing value is above 0.
        if (DefenseAnimList.PlayingAnim)
        {
            if (DefenseAnimList.PlayingAnim.Anim.playing > 0)
            {
                playing = true;
            }
        }
        return playing;
    }
    public virtual bool DefenseStay()
    {
        bool playing = false;

        // Re-synced on every call so _Beaten sees the current guard flag before it reports a hit.
        Beaten.IfDefense = Defenseing;
        if (Defenseing) if (Beaten.Beatening)
                {
                    // Head and pelvis hits, except Fly_Head, block Random; leg hits block Down;
                    // Fly_Head blocks Up. Any other mode leaves DefenseState as it was, and if
                    // that is None, PlayID is not changed.
                    switch (Beaten.BeatenMode)
                    {
                        case BeatenModes.Gently_Head:
                            DefenseState = DefenseStates.Random;
                            DefenseMode = DefenseModes.Attack; 
                            break;
                        case BeatenModes.Gently_Pelvis:
                            DefenseState = DefenseStates.Random;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Heavy_Head:
                            DefenseState = DefenseStates.Random;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Heavy_Pelvis:
                            DefenseState = DefenseStates.Random;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Heavy_Leg:
                            DefenseState = DefenseStates.Down;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Fly_Head:
                            DefenseState = DefenseStates.Up;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Fly_Pelvis:
                            DefenseState = DefenseStates.Random;
                            DefenseMode = DefenseModes.Attack;
                            break;
                        case BeatenModes.Fly_Leg:
                            DefenseState = DefenseStates.Down;
                            DefenseMode = DefenseModes.Attack;
                            break;
                    }


                    switch (DefenseState)
                    {
                        case DefenseStates.Forward:
                            PlayID = 6001;
                            break;
                        case DefenseStates.Left:
                            PlayID = 6002;
                            break;
                        case DefenseStates.Right:
                            PlayID = 6003;
                            break;
                        case DefenseStates.Up:
                            PlayID = 6004;
                            break;
                        case DefenseStates.Down:
                            PlayID = 6005;
                            break;

                        // Random has no random draw. It cycles through the Left, Right and Forward
                        // IDs. With _PlayID at 1, successive hits give 6002, 6003 and then 6001
                        // after wrapping.
                        case DefenseStates.Random:
                            if (_PlayID < 3) _PlayID++;
                            else _PlayID = 1;
                            PlayID = _PlayID + 6000;
                            break;
                    }
                    Beaten.BeatenReset2();
                    DefenseTimes++;
                    // The fifth block in one guard fires the counter. Time.timeScale is slowed
                    // here and restored by TimeEffect.
                    if (DefenseTimes >= 5)
                    {
                        characterLogic.QuickInteract(12, _target.Target);
                        characterData.Achievement.DefenseAttack++;
                        DefenseTimes = 0;
                        Time.timeScale = 0.1f;
                        StartCoroutine(TimeEffect());
                    }
                    characterData.Achievement.DefenseTimes++;
                }
        // A playing value above 1 marks the defense clip as finished. This ends the block state,
        // returns true and clears the count.
        if (DefenseAnimList.PlayingAnim)
        {
            if (DefenseAnimList.PlayingAnim.Anim.playing > 1)
            {
                playing = true;
                DefenseState = DefenseStates.None;
                DefenseTimes = 0;
            }
        }
        return playing;
    }
    public virtual void DefenseToInteract()
    { 
        // Works only while guarding and before any hit has switched the mode to Attack. It swaps
        // to an interaction and credits the same achievement counter as the five-block counter.
        if (Defenseing)
            if (DefenseMode != DefenseModes.Attack)
            {
                Interact.InteractSwap();
                DefenseState = DefenseStates.None;
                DefenseMode = DefenseModes.Interact;
                characterData.Achievement.DefenseAttack++;
            }
    }
    public virtual void DefenseExit()
    {
        DefenseState = DefenseStates.None;
        DefenseMode = DefenseModes.Ready;
        Defenseing = false;
        Beaten.IfDefense = Defenseing;
    }
    /// <summary>
    /// Differs from DefenseExit by also re-enabling the component and clearing the block count.
    /// </summary>
    public virtual void DefenseReset()
    {
        Enabled = true;
        DefenseState = DefenseStates.None;
        DefenseMode = DefenseModes.Ready;
        Defenseing = false;
        Beaten.IfDefense = Defenseing;
        DefenseTimes = 0;
    }
    #endregion
    /// <summary>
    /// WaitForSeconds runs on scaled time, so at a timeScale of 0.1 this 0.1 second wait lasts
    /// about one real second.
    /// </summary>
    public virtual IEnumerator TimeEffect()
    {
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 1;
    }
}
