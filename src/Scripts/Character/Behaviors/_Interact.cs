/*
 * Runs a two-character grab ("interact") exchange together with weapon pick-up and throw moves,
 * writing an animation code to PlayID for the animation system to play. A trigger sphere that
 * follows the hip bone decides whether a target is in reach. InteractEnter or QuickInteract pairs
 * this side with another _Interact: the two sides point at each other, one becomes Initiative and
 * the other Passive, and they share one animation index. InteractStay is then polled each frame
 * until an animation list reports it has finished, and InteractOver restores the unpaired state.
 * InteractUpdate must feed the current main and face state, because pairing choices read those
 * values on both sides.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class _Interact : MonoBehaviour
{
    /// <summary>
    /// True while this side can start an interaction; both sides set it to false while paired, and
    /// InteractOver or InteractReset sets it back to true.
    /// </summary>
    public bool Enabled = true;
    /// <summary>
    /// Output code. 5000–5002 are ready poses, 5100 plus _PlayID is Initiative, 5200 plus _PlayID
    /// is Passive, 5300 is break-off, and 5400–5403 are weapon moves.
    /// </summary>
    public int PlayID;
    public CALMEVIO_Animation Anim;
    public Transform Character;
    public CharacterController characterController;
    private CharacterData characterData;
    public GameObject CharacterCollider;
    public CALMEVIO_CharacterCollider characterCollider;
    [HideInInspector]
    public float GroundHeight;
    private string ThisName = string.Empty;
    /// <summary>
    /// Trigger sphere rebuilt in Reset with radius 1.5. A target counts as in reach only when its
    /// bip position is inside its bounds.
    /// </summary>
    public SphereCollider TestingBound;
    public Transform BipBone;
    /// <summary>
    /// One-shot flag set by the weapon enter and over calls, and consumed at the start of the next
    /// InteractStay.
    /// </summary>
    private bool Ready;
    /// <summary>
    /// Latched when ready animation 1 or 2 reaches play state 1. It marks this interaction as
    /// started in the air for the achievement count.
    /// </summary>
    private bool FlyReady;
    public InteractStates InteractState;
    public string InteractsInfo;
    /// <summary>
    /// Partner side. A valid pairing has each side pointing to the other; when the partner no
    /// longer points back, this side treats the exchange as broken.
    /// </summary>
    public _Interact OtherInteract;
    /// <summary>
    /// Index into the Initiative and Passive lists. AnimPlaySet, InteractSwap and QuickInteract
    /// copy it to the partner so both sides play matching clips.
    /// </summary>
    private int _PlayID;
    public AnimationList ReadyAnim;
    public AnimationList InitiativeAnims;
    public AnimationList PassiveAnims;
    public AnimationList BreakOffAnims;
    public bool HasWeapon;
    public InteractWeaponStates InteractWeaponState;
    public AnimationList WeaponsAnims;
    public CALMEVIO_Idle_OverState Idle_OverState;
    private int ReadyLength;
    public CALMEVIO_Lock[] CALMEVIO_Locks;
    public InteractClasses InteractClass;
    private CharacterMainStates CharacterMainState;
    private CharacterFaceStates CharacterFaceState;
    private string DirectionInfo;
    private bool IfRot;
    private float angle;

    /// <summary>
    /// Gives the five assigned lists the exact GameObject names that GetAnimList matches on, so the
    /// two methods round-trip.
    /// </summary>
    [ContextMenu("SetAnimName")]
    public virtual void SetAnimName()
    {
        if (ReadyAnim)
            ReadyAnim.gameObject.name = "Ready";
        if (InitiativeAnims)
            InitiativeAnims.gameObject.name = "Initiative";
        if (PassiveAnims)
            PassiveAnims.gameObject.name = "Passive";
        if (BreakOffAnims)
            BreakOffAnims.gameObject.name = "BreakOff";
        if (WeaponsAnims)
            WeaponsAnims.gameObject.name = "Weapon";
    }

    /// <summary>
    /// Editor wiring. The animation lists are looked up before the collider fields are set. Any
    /// existing SphereCollider is destroyed and replaced, so repeated resets leave exactly one
    /// trigger. The object is placed on layer 10 and moved onto the Bip001 bone.
    /// </summary>
    public virtual void Reset()
    {
        transform.name = "Interact";
        Character = transform.root;
        Anim = (CALMEVIO_Animation)Character.gameObject.GetComponent(typeof(CALMEVIO_Animation));
        CharacterCollider = Character.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider)).gameObject;
        GetAnimList();
        characterCollider = (CALMEVIO_CharacterCollider)transform.root.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider));
        gameObject.layer = 10;
        var component = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
        if (component)
            DestroyImmediate(component);
        TestingBound = (SphereCollider)gameObject.AddComponent(typeof(SphereCollider));
        TestingBound.radius = 1.5f;
        TestingBound.isTrigger = true;
        BipBone = CALMEVIO_Character.GetBones(transform.root, "Bip001");
        transform.position = BipBone.position;
    }

    [ContextMenu("GetAnimList")]
    public virtual void GetAnimList()
    {
        // Matches children by GameObject name only. Lists with other names are ignored, and a
        // later child with the same name overwrites an earlier one.
        foreach (var component in gameObject.GetComponentsInChildren(typeof(AnimationList)))
        {
            var animationList = (AnimationList)component;
            if (animationList.name == "Ready")
                ReadyAnim = animationList;
            if (animationList.name == "Initiative")
                InitiativeAnims = animationList;
            if (animationList.name == "Passive")
                PassiveAnims = animationList;
            if (animationList.name == "BreakOff")
                BreakOffAnims = animationList;
            if (animationList.name == "Weapon")
                WeaponsAnims = animationList;
        }
    }

    public virtual void Start()
    {
        Character = transform.root;
        characterController = (CharacterController)Character.gameObject.GetComponent(typeof(CharacterController));
        characterData = (CharacterData)GetComponentInParent(typeof(CharacterData));
        ThisName = transform.name;
        // Requires ReadyAnim to be assigned, otherwise Start throws here.
        ReadyLength = ReadyAnim.AllCALMEVIO_Anims.Length;
        var components = transform.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Lock));
        CALMEVIO_Locks = new CALMEVIO_Lock[components.Length];
        for (var index = 0; index < CALMEVIO_Locks.Length; ++index)
            CALMEVIO_Locks[index] = components[index] as CALMEVIO_Lock;
        var characterSummary = (CharacterSummary)transform.root.GetComponent(typeof(CharacterSummary));
        // Maps the character's school string to a pairing class. The groups do not overlap, and
        // two of them share classC and two share classD. A school not listed keeps whatever
        // InteractClass already held.
        if (characterSummary.GetSchool() == "散打" || characterSummary.GetSchool() == "散打<自由>" || characterSummary.GetSchool() == "中国功夫")
            InteractClass = InteractClasses.classA;
        if (characterSummary.GetSchool() == "空手道" || characterSummary.GetSchool() == "空手道<自由>")
            InteractClass = InteractClasses.classB;
        if (characterSummary.GetSchool() == "泰拳" || characterSummary.GetSchool() == "泰拳<自由>")
            InteractClass = InteractClasses.classC;
        if (characterSummary.GetSchool() == "跆拳道" || characterSummary.GetSchool() == "跆拳道<自由>")
            InteractClass = InteractClasses.classD;
        if (characterSummary.GetSchool() == "街头格斗" || characterSummary.GetSchool() == "街头格斗<自由>")
            InteractClass = InteractClasses.classC;
        if (characterSummary.GetSchool() == "综合格斗术" || characterSummary.GetSchool() == "综合格斗术<自由>")
            InteractClass = InteractClasses.classD;
        // Cached once. Every later grounded test compares the live height with this value, using
        // exact equality for on the ground and strictly greater for airborne.
        GroundHeight = characterCollider.GroundHeight;
    }

    /// <summary>
    /// Accepted only while in the grounded ready code 5000 with no partner. State 0 means Get and 1
    /// means PickUp. Any other value still returns true but keeps the previous weapon state.
    /// </summary>
    public virtual bool InteractWeaponEnter(int state)
    {
        var entered = false;
        if (PlayID == 5000 && !OtherInteract)
        {
            entered = true;
            HasWeapon = true;
            if (state == 0)
                InteractWeaponState = InteractWeaponStates.Get;
            if (state == 1)
                InteractWeaponState = InteractWeaponStates.PickUp;
            Ready = true;
        }

        return entered;
    }

    /// <summary>
    /// State 0 means Throw and 1 means ThrowToTarget. Ready makes the next InteractStay switch to
    /// the matching weapon code.
    /// </summary>
    public virtual void InteractWeaponOver(int state)
    {
        if (state == 0)
            InteractWeaponState = InteractWeaponStates.Throw;
        if (state == 1)
            InteractWeaponState = InteractWeaponStates.ThrowToTarget;
        Ready = true;
    }

    /// <summary>
    /// A target is taken only if its bip is inside the trigger sphere. Otherwise _Interact stays
    /// null, and InteractStart then falls back to a ready pose. When InteractStart fails on the
    /// ground, the method returns false at once. A height below GroundHeight matches neither branch
    /// and returns false.
    /// </summary>
    public virtual bool InteractEnter(bool InteractButton, TargetDate target)
    {
        var entered = false;
        _Interact _Interact = null;
        if (!IfInteracting() && InteractState == InteractStates.None)
        {
            if (InteractButton && !IfInteracting() && InteractState == InteractStates.None && target.bip && TestingBound.bounds.Contains(target.bip.position))
                _Interact = target.interact;
            if (InteractButton && !IfInteracting() && Character.position.y == GroundHeight && InteractState == InteractStates.None)
            {
                if (InteractStart(_Interact))
                    entered = true;
                else
                    return false;
            }
            // Exclusive with the grounded branch: that branch needs the height to equal
            // GroundHeight, and this one needs it to be strictly above.
            if (InteractButton && !IfInteracting() && !(Character.position.y <= GroundHeight) && InteractState == InteractStates.None)
            {
                if (InteractClass == InteractClasses.classA)
                    PlayID = 5001;
                if (InteractClass == InteractClasses.classB || InteractClass == InteractClasses.classC || InteractClass == InteractClasses.classD)
                    PlayID = 5002;
                InteractState = InteractStates.Ready;
                // Upward force is cleared before the new lift is added, so the airborne ready pose
                // does not stack on earlier forces.
                characterCollider.ResetUpForceWold();
                characterCollider.AddUpForceWold(Character.position.y, 1.5f, 0.1f);
                entered = true;
            }
            return entered;
        }

        return false;
    }

    /// <summary>
    /// True when any clip in the list has a playing value above zero; an empty list gives false.
    /// </summary>
    public virtual bool _Interacting(AnimationList animList)
    {
        var playing = false;
        for (var index = 0; index < animList.AllCALMEVIO_Anims.Length; ++index)
            if (animList.AllCALMEVIO_Anims[index].Anim.Anim.playing > 0)
                playing = true;
        return playing;
    }

    public virtual bool IfInteracting()
    {
        var interacting = false;
        // Checks all five lists, so none of them may be unassigned.
        if (_Interacting(ReadyAnim) || _Interacting(InitiativeAnims) || (_Interacting(PassiveAnims) || _Interacting(BreakOffAnims)) || _Interacting(WeaponsAnims))
            interacting = true;
        return interacting;
    }

    /// <summary>
    /// First block: if a partner is given but its main state differs while this side is airborne,
    /// the pairing is dropped. If the partner is already disabled, this side resets. Otherwise the
    /// two are linked, the clip index is chosen and both lists are stopped so the new clips start
    /// cleanly. Second block: with no partner, this side takes a ready pose. Example: a null
    /// partner at ground height gives PlayID 5000, state Ready and a return value of true.
    /// </summary>
    public virtual bool InteractStart(_Interact otherInteract)
    {
        var started = false;
        if (Enabled && !OtherInteract)
        {
            InteractState = InteractStates.Initiative;
            OtherInteract = otherInteract;
            if (OtherInteract && CharacterMainState != OtherInteract.CharacterMainState && !(Character.position.y <= GroundHeight))
            {
                OtherInteract = null;
                InteractState = InteractStates.None;
                Enabled = true;
                CharacterCollider.layer = 0;
                Idle_OverState = null;
            }

            if (OtherInteract && !OtherInteract.Enabled)
                InteractReset();
            if (OtherInteract)
            {
                OtherInteract.OtherInteract = this;
                OtherInteract.InteractState = InteractStates.Passive;
                Enabled = false;
                OtherInteract.Enabled = false;
                OtherInteract.Ready = false;
                AnimPlaySet(OtherInteract.Character);
                InitiativeAnims.Stop();
                PassiveAnims.Stop();
                // Takes the over-state from the partner's passive clip at the shared index;
                // Interacting later uses it to choose between break-off and a plain finish.
                if (OtherInteract)
                    OtherInteract.Idle_OverState = (CALMEVIO_Idle_OverState)OtherInteract.PassiveAnims.AllCALMEVIO_Anims[_PlayID].Anim.gameObject.GetComponent(typeof(CALMEVIO_Idle_OverState));
                started = true;
            }
        }

        if (Enabled && !OtherInteract)
        {
            if (Character.position.y == GroundHeight)
                PlayID = 5000;
            if (!(Character.position.y <= GroundHeight))
            {
                if (InteractClass == InteractClasses.classA)
                    PlayID = 5001;
                if (InteractClass == InteractClasses.classB || InteractClass == InteractClasses.classC || InteractClass == InteractClasses.classD)
                    PlayID = 5002;
            }
            InteractState = InteractStates.Ready;
            started = true;
        }

        return started;
    }

    /// <summary>
    /// Chooses _PlayID from relative height, the partner's main and face state, the direction and
    /// the class. Example: both sides grounded, partner Normal, direction "Right", classC gives 3,
    /// so this side plays 5103 and the partner plays 5203. If no case matches, the previous _PlayID
    /// is kept.
    /// </summary>
    public virtual void AnimPlaySet(Transform other)
    {
        var driection = CALMEVIO_Character.Driection(Character, other, CALMEVIO_Character.DriectionStates.Universal);
        if (Character.position.y == GroundHeight)
        {
            // The partner counts as airborne only when it is more than 1 unit above its own ground
            // height.
            if (!(OtherInteract.Character.position.y <= OtherInteract.GroundHeight + 1f))
            {
                InteractsInfo = "地对空";
                if (OtherInteract.CharacterFaceState == CharacterFaceStates.Lie)
                    _PlayID = 18;
                else
                    _PlayID = 19;
                Debug.Log(CharacterFaceState);
            }
            else
            {
                if (OtherInteract.CharacterMainState == CharacterMainStates.Normal)
                {
                    if (driection == "Forward")
                    {
                        InteractsInfo = "面对面";
                        if (InteractClass == InteractClasses.classA)
                            _PlayID = 0;
                        if (InteractClass == InteractClasses.classB)
                            _PlayID = 7;
                        if (InteractClass == InteractClasses.classC)
                            _PlayID = 11;
                        if (InteractClass == InteractClasses.classD)
                            _PlayID = 7;
                    }
                    if (driection == "Back")
                    {
                        InteractsInfo = "面对后";
                        if (InteractClass == InteractClasses.classA)
                            _PlayID = 1;
                        if (InteractClass == InteractClasses.classB)
                            _PlayID = 1;
                        if (InteractClass == InteractClasses.classC)
                            _PlayID = 1;
                        if (InteractClass == InteractClasses.classD)
                            _PlayID = 1;
                    }
                    if (driection == "Left")
                    {
                        InteractsInfo = "面对左";
                        if (InteractClass == InteractClasses.classA)
                            _PlayID = 2;
                        if (InteractClass == InteractClasses.classB)
                            _PlayID = 16;
                        if (InteractClass == InteractClasses.classC)
                            _PlayID = 15;
                        if (InteractClass == InteractClasses.classD)
                            _PlayID = 2;
                    }
                    if (driection == "Right")
                    {
                        InteractsInfo = "面对右";
                        if (InteractClass == InteractClasses.classA)
                            _PlayID = 17;
                        if (InteractClass == InteractClasses.classB)
                            _PlayID = 14;
                        if (InteractClass == InteractClasses.classC)
                            _PlayID = 3;
                        if (InteractClass == InteractClasses.classD)
                            _PlayID = 3;
                    }
                }
                if (OtherInteract.CharacterMainState == CharacterMainStates.Abnormal)
                {
                    InteractsInfo = "地对躺";
                    if (OtherInteract.CharacterFaceState == CharacterFaceStates.Lie)
                    {
                        _PlayID = 6;
                        if (driection == "Forward")
                            _PlayID = 5;
                    }
                    if (OtherInteract.CharacterFaceState == CharacterFaceStates.Stomach)
                        _PlayID = 20;
                }
            }
        }
        // Airborne on this side overrides every grounded choice above, using only the class.
        if (!(Character.position.y <= GroundHeight))
        {
            InteractsInfo = "空对地";
            if (InteractClass == InteractClasses.classA)
                _PlayID = 4;
            if (InteractClass == InteractClasses.classB)
                _PlayID = 8;
            if (InteractClass == InteractClasses.classC)
                _PlayID = 9;
            if (InteractClass == InteractClasses.classD)
                _PlayID = 10;
        }
        if (OtherInteract)
            OtherInteract._PlayID = _PlayID;
        // Direction measured from the partner's side; InteractSwap reads it to pick the back
        // variant.
        DirectionInfo = CALMEVIO_Character.Driection(other, Character, CALMEVIO_Character.DriectionStates.Universal);
    }

    /// <summary>
    /// IfRot becomes true if any lock reports 2. Initiative passes it to Anim.Interactive to
    /// control turning toward the partner.
    /// </summary>
    public virtual void RotToOther()
    {
        IfRot = false;
        for (var index = 0; index < CALMEVIO_Locks.Length; ++index)
            if (CALMEVIO_Locks[index].CALMEVIOLock() == 2)
                IfRot = true;
    }

    /// <summary>
    /// Per-frame driver for the normal path. The ready and weapon codes are applied once when Ready
    /// is set. flyReady is copied before any InteractOver call clears FlyReady, so the sky counter
    /// still sees it. The exchange finishes when the ready clip ends while the collider is on layer
    /// 0, when Interacting finishes, or when a weapon clip ends. Either throw state clears
    /// HasWeapon.
    /// </summary>
    public virtual bool InteractStay(_Interact otherInteract, TargetDate target)
    {
        var finished = false;
        if (Ready)
        {
            if (!HasWeapon)
            {
                if (Character.position.y == GroundHeight)
                {
                    PlayID = 5000;
                    Enabled = true;
                }
                if (!(Character.position.y <= GroundHeight))
                {
                    if (InteractClass == InteractClasses.classA)
                        PlayID = 5001;
                    if (InteractClass == InteractClasses.classB || InteractClass == InteractClasses.classC || InteractClass == InteractClasses.classD)
                        PlayID = 5002;
                }
                InteractState = InteractStates.Ready;
            }
            else
            {
                switch (InteractWeaponState)
                {
                    case InteractWeaponStates.Get:
                        PlayID = 5400;
                        break;
                    case InteractWeaponStates.PickUp:
                        PlayID = 5401;
                        break;
                    case InteractWeaponStates.Throw:
                        PlayID = 5402;
                        break;
                    case InteractWeaponStates.ThrowToTarget:
                        PlayID = 5403;
                        break;
                }
            }
            Ready = false;
        }
        // Indexes ready clips 1 and 2, so ReadyAnim needs at least three clips. Once the
        // jump-ready pose starts, the pairing is retried a single time while FlyReady stays
        // latched.
        if ((ReadyAnim.AllCALMEVIO_Anims[1].Anim.Anim.playState[0].state == 1 || ReadyAnim.AllCALMEVIO_Anims[2].Anim.Anim.playState[0].state == 1) && !FlyReady)
        {
            FlyReady = true;
            if (target.bip && TestingBound.bounds.Contains(target.bip.position))
                InteractStart(otherInteract);
        }
        var flyReady = FlyReady;
        if (ReadyAnim.PlayingAnim && CharacterCollider.layer == 0 && ReadyAnim.PlayingAnim.Anim.playing == 2)
        {
            finished = true;
            InteractOver();
        }
        if (Interacting())
        {
            finished = true;
            InteractOver();
        }
        if (WeaponsAnims.PlayingAnim && WeaponsAnims.PlayingAnim.Anim.playing == 2)
        {
            finished = true;
            InteractOver();
            if (InteractWeaponState == InteractWeaponStates.Throw || InteractWeaponState == InteractWeaponStates.ThrowToTarget)
                HasWeapon = false;
        }
        // Counters rise at most once per call, even if InteractOver ran more than once in the same
        // frame.
        if (finished)
        {
            characterData.Achievement.InteractTimes++;
            if (flyReady)
                characterData.Achievement.SkyInteractTimes++;
        }
        return finished;
    }

    /// <summary>
    /// While paired, it sets the role's code, moves the character collider to layer 9 during the
    /// clip, turns toward the partner in play state 1 and ends on playing value 2. If the partner
    /// no longer points back, the link is dropped. In the Over state no role branch runs, so only
    /// the final check can finish.
    /// </summary>
    public virtual bool Interacting()
    {
        var finished = false;
        if (OtherInteract)
        {
            switch (InteractState)
            {
                case InteractStates.Initiative:
                    PlayID = _PlayID + 5100;
                    if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 1)
                        CharacterCollider.layer = 9;
                    if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 2)
                        finished = true;
                    RotToOther();
                    if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playState[0].state == 1)
                        angle = Anim.Interactive(Anim.transform, Anim, true, OtherInteract.Anim, IfRot, angle, 5f, 10f);
                    if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playState[0].state > 1)
                        InteractState = InteractStates.Over;
                    if (OtherInteract.OtherInteract != this && InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playState[0].state == 1)
                    {
                        OtherInteract = null;
                        finished = true;
                        Debug.Log("[Break]" + transform.root.name + "主动模式被打断了");
                    }
                    break;
                case InteractStates.Passive:
                    PlayID = _PlayID + 5200;
                    if (OtherInteract && PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 1)
                        CharacterCollider.layer = 9;
                    if (OtherInteract && PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 2)
                        finished = true;
                    if (PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playState[0].state == 1)
                    {
                        angle = Anim.Interactive(Anim.transform, Anim, true, OtherInteract.Anim, true, angle, 2f, 2f);
                        if (OtherInteract.OtherInteract != this)
                        {
                            OtherInteract = null;
                            // The passive side goes into the break-off animation only when its
                            // over-state's main state compares equal to 0 through Boo's runtime
                            // equality. Otherwise it gets a small lift and finishes.
                            if (Idle_OverState && RuntimeServices.EqualityOperator(Idle_OverState.OverState_CharacterMainState, 0))
                                InteractState = InteractStates.BreakOff;
                            else
                            {
                                characterCollider.AddUpForceWold(Character.position.y, 1f, 0.2f);
                                finished = true;
                            }
                            Debug.Log("[Break]" + transform.root.name + "被动模式被打断了");
                        }
                    }
                    if (PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playState[0].state == 2)
                        InteractState = InteractStates.Over;
                    break;
            }
        }

        // Without a partner, an Initiative or Passive role ends at once, while BreakOff plays 5300
        // and restores collider layer 0 during that clip.
        if (!OtherInteract)
        {
            if (InteractState == InteractStates.Initiative)
            {
                finished = true;
                Debug.Log("主动模式下打断了互动");
            }

            if (InteractState == InteractStates.Passive)
                finished = true;
            if (InteractState == InteractStates.BreakOff)
            {
                PlayID = 5300;
                if (BreakOffAnims.PlayingAnim && BreakOffAnims.PlayingAnim.Anim.playing == 1)
                    CharacterCollider.layer = 0;
                if (BreakOffAnims.PlayingAnim && BreakOffAnims.PlayingAnim.Anim.playing == 2)
                    finished = true;
            }
        }

        if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 2 || PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 2 || BreakOffAnims.PlayingAnim && BreakOffAnims.PlayingAnim.Anim.playing == 2)
            finished = true;
        return finished;
    }

    /// <summary>
    /// Clears this side only; the partner's link is left in place, so it detects the break through
    /// its own back-pointer check. Unlike InteractReset, it sets the main state to Normal and keeps
    /// _PlayID.
    /// </summary>
    public virtual void InteractOver()
    {
        OtherInteract = null;
        InteractState = InteractStates.None;
        Enabled = true;
        CharacterCollider.layer = 0;
        CharacterMainState = CharacterMainStates.Normal;
        IfRot = false;
        FlyReady = false;
        Ready = false;
        Idle_OverState = null;
    }

    /// <summary>
    /// Like InteractOver, but it zeroes the shared clip index and leaves the cached main state
    /// untouched.
    /// </summary>
    public virtual void InteractReset()
    {
        OtherInteract = null;
        InteractState = InteractStates.None;
        Enabled = true;
        _PlayID = 0;
        CharacterCollider.layer = 0;
        IfRot = false;
        Ready = false;
        FlyReady = false;
        Idle_OverState = null;
    }

    /// <summary>
    /// Only a paired Passive side can swap. AnimPlaySet refreshes DirectionInfo, then the index is
    /// forced to 12, or to 13 when the partner sees this side from the back. The partner's
    /// back-pointer already targets this side, so no relinking is needed.
    /// </summary>
    public virtual void InteractSwap()
    {
        if (!OtherInteract || InteractState != InteractStates.Passive)
            return;
        InteractState = InteractStates.Initiative;
        OtherInteract.InteractState = InteractStates.Passive;
        AnimPlaySet(OtherInteract.Character);
        _PlayID = 12;
        OtherInteract._PlayID = 12;
        if (DirectionInfo != "Back")
            return;
        _PlayID = 13;
        OtherInteract._PlayID = 13;
    }

    /// <summary>
    /// Should run every frame: pairing compares these cached states on both sides, and the trigger
    /// must stay on the hip bone for the reach test.
    /// </summary>
    public virtual void InteractUpdate(CharacterMainStates characterMainState, CharacterFaceStates characterFaceState)
    {
        CharacterMainState = characterMainState;
        CharacterFaceState = characterFaceState;
        transform.position = BipBone.position;
    }

    /// <summary>
    /// Pairs with a fixed clip index, skipping the reach, Enabled and direction checks that
    /// InteractStart applies. With no target interact, it returns leaving this side in the
    /// Initiative state without a partner.
    /// </summary>
    public virtual void QuickInteract(TargetDate target, int playID)
    {
        InteractState = InteractStates.Initiative;
        OtherInteract = target.interact;
        if (!OtherInteract)
            return;
        OtherInteract.OtherInteract = this;
        OtherInteract.InteractState = InteractStates.Passive;
        Enabled = false;
        OtherInteract.Enabled = false;
        OtherInteract.Ready = false;
        _PlayID = playID;
        OtherInteract._PlayID = playID;
        InitiativeAnims.Stop();
        PassiveAnims.Stop();
    }

    /// <summary>
    /// Polling counterpart for QuickInteract; InteractOver runs as soon as QuickInteracting reports
    /// completion.
    /// </summary>
    public virtual bool InteractStay()
    {
        var finished = false;
        if (QuickInteracting())
        {
            finished = true;
            InteractOver();
        }
        return finished;
    }

    /// <summary>
    /// Same role handling as Interacting, but with no break detection and no break-off. Initiative
    /// moves to Over only at play state 2, and completion comes from either list reaching playing
    /// value 2.
    /// </summary>
    public virtual bool QuickInteracting()
    {
        var finished = false;
        switch (InteractState)
        {
            case InteractStates.Initiative:
                PlayID = _PlayID + 5100;
                if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 1)
                    CharacterCollider.layer = 9;
                if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 2)
                    finished = true;
                RotToOther();
                if (OtherInteract && InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playState[0].state == 1)
                    angle = Anim.Interactive(Anim.transform, Anim, true, OtherInteract.Anim, IfRot, angle, 5f, 10f);
                if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playState[0].state == 2)
                    InteractState = InteractStates.Over;
                break;
            case InteractStates.Passive:
                PlayID = _PlayID + 5200;
                if (PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 1)
                    CharacterCollider.layer = 9;
                if (PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 2)
                    finished = true;
                if (OtherInteract && PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playState[0].state == 1)
                    angle = Anim.Interactive(Anim.transform, Anim, true, OtherInteract.Anim, true, angle, 2f, 2f);
                if (PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playState[0].state == 2)
                    InteractState = InteractStates.Over;
                break;
        }

        if (InitiativeAnims.PlayingAnim && InitiativeAnims.PlayingAnim.Anim.playing == 2 || PassiveAnims.PlayingAnim && PassiveAnims.PlayingAnim.Anim.playing == 2)
            finished = true;
        return finished;
    }

    public virtual void Main()
    {
    }
}
