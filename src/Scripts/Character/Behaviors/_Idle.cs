using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/Behaviors/_Idle")]
public class _Idle : MonoBehaviour
{
    public int PlayID;
    private Transform character;
    private float h1;
    private float h2;
    private float l;
    public IdleStates Do;
    public bool HasWeapon;
    public WeaponTypes WeaponType;
    public bool Die;
    private string CharacterSpaceMoveState;
    public float DownBufferTime;
    public CALMEVIO_Idle_OverState[] CALMEVIO_Idle_OverStates;

    public _Idle()
    {
        this.Do = IdleStates.GroundStand;
    }

    public virtual void Reset()
    {
        gameObject.name = "Idle";
    }

    public virtual void Start()
    {
        character = transform.root;
        var components1 = transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Idle_OverState));
        CALMEVIO_Idle_OverStates = new CALMEVIO_Idle_OverState[components1.Length];
        for (var index = 0; index < CALMEVIO_Idle_OverStates.Length; ++index)
            CALMEVIO_Idle_OverStates[index] = components1[index] as CALMEVIO_Idle_OverState;
    }

    public virtual void IdleStay()
    {
        IdleControl();
    }

    public virtual void IdleReset()
    {
        this.DownBufferTime = 0.0f;
    }

    public virtual void IdleControl()
    {
        h1 = this.character.position.y;
        l = h1 - h2;
        h2 = this.character.position.y;
        if ((double)l > 0.0)
            this.CharacterSpaceMoveState = "上升";
        if ((double)l < 0.0)
            this.CharacterSpaceMoveState = "下降";
        switch (Do)
        {
            case IdleStates.GroundStand:
                if ((double)this.DownBufferTime <= 0.0)
                {
                    this.PlayID = 0;
                    if (this.HasWeapon)
                    {
                        switch (WeaponType)
                        {
                            case WeaponTypes.Short:
                                this.PlayID = 12;
                                break;
                            case WeaponTypes.Middle:
                                this.PlayID = 13;
                                break;
                            case WeaponTypes.Long:
                                this.PlayID = 14;
                                break;
                        }
                    }
                }
                else
                {
                    this.DownBufferTime -= Time.deltaTime;
                    this.PlayID = 9;
                }

                break;
            case IdleStates.GroundLie:
                if ((double)this.DownBufferTime <= 0.0)
                {
                    this.PlayID = 1;
                }
                else
                {
                    this.DownBufferTime -= Time.deltaTime;
                    this.PlayID = 10;
                }

                break;
            case IdleStates.GroundStomach:
                if ((double)this.DownBufferTime <= 0.0)
                {
                    this.PlayID = 2;
                }
                else
                {
                    this.DownBufferTime -= Time.deltaTime;
                    this.PlayID = 11;
                }

                break;
            case IdleStates.SkyStand:
                this.DownBufferTime = 0.2f;
                if (this.CharacterSpaceMoveState == "上升")
                    this.PlayID = 3;
                if (this.CharacterSpaceMoveState == "下降")
                {
                    this.PlayID = 4;
                    break;
                }

                break;
            case IdleStates.SkyLie:
                this.DownBufferTime = 0.2f;
                if (this.CharacterSpaceMoveState == "上升")
                    this.PlayID = 5;
                if (this.CharacterSpaceMoveState == "下降")
                {
                    this.PlayID = 6;
                    break;
                }

                break;
            case IdleStates.SkyStomach:
                this.DownBufferTime = 0.2f;
                if (this.CharacterSpaceMoveState == "上升")
                    this.PlayID = 7;
                if (this.CharacterSpaceMoveState == "下降")
                {
                    this.PlayID = 8;
                    break;
                }

                break;
        }

        if (!this.Die)
            return;
        if (this.Do == IdleStates.GroundStand || this.Do == IdleStates.SkyStand)
            this.PlayID = 15;
    }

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
