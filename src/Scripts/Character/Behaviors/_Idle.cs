/*
 * Picks an idle animation code in PlayID each frame from the character's posture, whether it is
 * rising or falling, a short landing buffer, the weapon it carries and whether it is dead. Start
 * gathers the idle over-state components from the whole character hierarchy. IdleStay runs the
 * per-frame choice. The two IdleUpdate overloads merge the over-states' requests into the main and
 * face state the caller passes in. The face overload only reads values that the main overload has
 * just refreshed, so the main overload should run first.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/Behaviors/_Idle")]
public class _Idle : MonoBehaviour
{
    public int PlayID;
    /// <summary>
    /// Root transform of the character; its height is sampled each frame to tell rising from
    /// falling.
    /// </summary>
    private Transform character;
    /// <summary>
    /// h1 is this frame's height, h2 the previous frame's, and l their difference; positive l means
    /// rising. On the first call h2 is still 0, so l equals the current height.
    /// </summary>
    private float h1;
    private float h2;
    private float l;
    public IdleStates Do;
    public bool HasWeapon;
    public WeaponTypes WeaponType;
    public bool Die;
    /// <summary>
    /// Holds the last rising or falling marker. It is left unchanged when the height does not move,
    /// so airborne codes keep following the last direction.
    /// </summary>
    private string CharacterSpaceMoveState;
    /// <summary>
    /// Landing countdown in seconds. Each sky state sets it to 0.2, and ground states play a
    /// transition code while it is above zero.
    /// </summary>
    public float DownBufferTime;
    public CALMEVIO_Idle_OverState[] CALMEVIO_Idle_OverStates;

    public _Idle()
    {
        Do = IdleStates.GroundStand;
    }

    public virtual void Reset()
    {
        gameObject.name = "Idle";
    }

    public virtual void Start()
    {
        character = transform.root;
        // Searches the whole root hierarchy, not just this object, so over-states on any child of
        // the character are found.
        var overStates = transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Idle_OverState));
        CALMEVIO_Idle_OverStates = new CALMEVIO_Idle_OverState[overStates.Length];
        for (var index = 0; index < CALMEVIO_Idle_OverStates.Length; ++index)
            CALMEVIO_Idle_OverStates[index] = overStates[index] as CALMEVIO_Idle_OverState;
    }

    public virtual void IdleStay()
    {
        IdleControl();
    }

    public virtual void IdleReset()
    {
        DownBufferTime = 0;
    }

    public virtual void IdleControl()
    {
        // Order matters: l must be computed before h2 is overwritten with the current height,
        // otherwise it would always be 0.
        h1 = character.position.y;
        l = h1 - h2;
        h2 = character.position.y;
        if (l > 0)
            CharacterSpaceMoveState = "上升";
        if (l < 0)
            CharacterSpaceMoveState = "下降";
        switch (Do)
        {
            case IdleStates.GroundStand:
                // Once the buffer has run out, grounded standing uses 0, or 12, 13 or 14 with a
                // weapon. A weapon type outside the three cases keeps 0.
                if (DownBufferTime <= 0)
                {
                    PlayID = 0;
                    if (HasWeapon)
                    {
                        switch (WeaponType)
                        {
                            case WeaponTypes.Short:
                                PlayID = 12;
                                break;
                            case WeaponTypes.Middle:
                                PlayID = 13;
                                break;
                            case WeaponTypes.Long:
                                PlayID = 14;
                                break;
                        }
                    }
                }
                else
                {
                    // Example at 60 frames per second: deltaTime is about 0.0167, so a 0.2 buffer
                    // plays code 9 for about 12 frames after landing.
                    DownBufferTime -= Time.deltaTime;
                    PlayID = 9;
                }

                break;
            case IdleStates.GroundLie:
                if (DownBufferTime <= 0)
                {
                    PlayID = 1;
                }
                else
                {
                    DownBufferTime -= Time.deltaTime;
                    PlayID = 10;
                }

                break;
            case IdleStates.GroundStomach:
                if (DownBufferTime <= 0)
                {
                    PlayID = 2;
                }
                else
                {
                    DownBufferTime -= Time.deltaTime;
                    PlayID = 11;
                }

                break;
            case IdleStates.SkyStand:
                // Refreshed on every airborne frame, so the full 0.2 buffer always starts from the
                // moment of touchdown.
                DownBufferTime = 0.2f;
                if (CharacterSpaceMoveState == "上升")
                    PlayID = 3;
                if (CharacterSpaceMoveState == "下降")
                {
                    PlayID = 4;
                    break;
                }

                break;
            case IdleStates.SkyLie:
                DownBufferTime = 0.2f;
                if (CharacterSpaceMoveState == "上升")
                    PlayID = 5;
                if (CharacterSpaceMoveState == "下降")
                {
                    PlayID = 6;
                    break;
                }

                break;
            case IdleStates.SkyStomach:
                DownBufferTime = 0.2f;
                if (CharacterSpaceMoveState == "上升")
                    PlayID = 7;
                if (CharacterSpaceMoveState == "下降")
                {
                    PlayID = 8;
                    break;
                }

                break;
        }

        // Death only overrides the standing postures, turning them into 15; lying and stomach
        // codes are kept.
        if (!Die)
            return;
        if (Do == IdleStates.GroundStand || Do == IdleStates.SkyStand)
            PlayID = 15;
    }

    /// <summary>
    /// Runs each over-state's own update, then adopts the main state of any over-state that reports
    /// state 1. If several report 1, the last one in the array wins. With no over-states, the input
    /// is returned unchanged.
    /// </summary>
    public virtual CharacterMainStates IdleUpdate(CharacterMainStates CharacterMainState)
    {
        if (CALMEVIO_Idle_OverStates.Length <= 0)
            return CharacterMainState;
        for (var index = 0; index < CALMEVIO_Idle_OverStates.Length; ++index)
        {
            CALMEVIO_Idle_OverStates[index].CALMEVIOIdleState();
            if (CALMEVIO_Idle_OverStates[index].OverState_CharacterMainState.state == 1)
                CharacterMainState = CALMEVIO_Idle_OverStates[index].OverState_CharacterMainState.CharacterMainState;
        }

        return CharacterMainState;
    }

    /// <summary>
    /// Does not call CALMEVIOIdleState, so it reads flags refreshed by the main-state overload; the
    /// last over-state with state 1 wins.
    /// </summary>
    public virtual CharacterFaceStates IdleUpdate(CharacterFaceStates CharacterFaceState)
    {
        if (CALMEVIO_Idle_OverStates.Length <= 0)
            return CharacterFaceState;
        for (var index = 0; index < CALMEVIO_Idle_OverStates.Length; ++index)
            if (CALMEVIO_Idle_OverStates[index].OverState_CharacterFaceState.state == 1)
                CharacterFaceState = CALMEVIO_Idle_OverStates[index].OverState_CharacterFaceState.CharacterFaceState;
        return CharacterFaceState;
    }

    public virtual void Main()
    {
    }
}
