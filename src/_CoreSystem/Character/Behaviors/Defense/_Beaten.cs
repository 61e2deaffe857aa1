/*
 * Receives hits on a character and turns them into knock-back forces, a reaction animation ID and
 * a damage value. A trigger contact whose collider carries the OtherSideTag tag and a numeric name
 * calls Beatened. Beatened records the hit, picks BeatenMode by that number, sets the attacker as
 * target and classifies the hit from the hitbox parent's name; the hitbox is then renamed so it is
 * not counted twice. BeatenStay takes the character's current state; on the first call after a hit
 * it applies lift and push, chooses PlayID, runs BeatenValue once and stops both animation lists.
 * BeatenReset and BeatenReset2 clear the hit state.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
[Serializable]
public class _Beaten : MonoBehaviour
{
    public bool Enabled = true;
    public int PlayID;
    public Transform Character;
    public Transform Target;
    public string OtherSideTag = "Player";
    public BeatenModes BeatenMode;
    public AnimationList AnimList;
    public AnimationList AnimList_Sky;
    public bool Beatening;
    public Vector3 BeatenedPos;
    /// <summary>
    /// Hit kind: NormalHit, a weapon kind taken from the hitbox parent, SpecialHit, or AttackOver
    /// once a reaction plays or a reset runs.
    /// </summary>
    public string BeatenedState;
    /// <summary>
    /// Set from outside this class; while it is true a hit renames the hitbox Miss and fires
    /// BeatenMissEvent instead of BeatenEvent. BeatenStay clears it when Enabled.
    /// </summary>
    public bool IfDefense; 	  
    /// <summary>
    /// Raw hit number from the hitbox name; used as the BeatenModes index and, on the ground, to
    /// derive PlayID.
    /// </summary>
    public int _PlayID; 		  
    Vector3 FlyDirection;
    int BeatenLength;         
    CALMEVIO_CharacterCollider characterCollider;
    CharacterData characterData;
    _Target _target;
    /// <summary>
    /// Damage of the last hit: the sum of the mode, weapon and special additions computed in
    /// BeatenValue.
    /// </summary>
    public float _BeatenValue;        
    float _BeatenAdd;         
    float _BeatenWeaponAdd;    
    float _BeatenSpecialAdd;  
    string _BeatenSpecialInfo; 
    public UnityEvent BeatenEvent;
    public UnityEvent BeatenMissEvent;
	#region Begin
	[ContextMenu("SetAnimName")]
	public virtual void SetAnimName() 
	{
		if (AnimList) AnimList.gameObject.name = "Beaten_Ground_List";
		if (AnimList_Sky) AnimList_Sky.gameObject.name = "Beaten_Sky_List";
	}
	/// <summary>
	/// On an editor reset, AnimList takes the first AnimationList below this object, which may be
	/// the sky list; the sky list is then looked up by the name SetAnimName gives it.
	/// </summary>
	public virtual void Reset()
	{
		Character = transform.root;
		if (!AnimList) AnimList = (AnimationList)gameObject.GetComponentInChildren(typeof(AnimationList));
		Component[] components = gameObject.GetComponentsInChildren(typeof(AnimationList));
		for (int t_c = 0, t_cc = components.Length; t_c < t_cc; t_c++)
		{
			if (!AnimList_Sky) if (components[t_c].name == "Beaten_Sky_List") AnimList_Sky = (AnimationList)components[t_c];
		}
	}
    public virtual void Start()
    {
        // Number of ground reactions; it bounds the hit numbers that map directly to a
        // Ground_Stand PlayID.
        BeatenLength = AnimList.AllCALMEVIO_Anims.Length;
        // Looked up on this object, not the root, so the collider must share this GameObject.
        characterCollider = (CALMEVIO_CharacterCollider)gameObject.GetComponent(typeof(CALMEVIO_CharacterCollider));
        _target = (_Target)transform.root.gameObject.GetComponentInChildren(typeof(_Target));
        characterData = (CharacterData)GetComponentInParent(typeof(CharacterData));
    }
	#endregion
    #region Main
    public virtual void OnTriggerEnter(Collider other)
    {
        // Hitboxes named Beatened, Miss, MessageSend or Weapon are skipped; the first two are
        // names this component gives to hitboxes it has already used, so one swing registers only
        // once per target.
        if (Enabled && other.tag == OtherSideTag && other.name != "Beatened" && other.name != "MessageSend" && other.name != "Weapon" && other.name != "Miss")
        {
            // The collider's name must parse as an int, or int.Parse throws and nothing is
            // recorded; its parent's name selects the hit kind.
            Beatened(int.Parse(other.gameObject.name), other.transform.position, other.transform.root, other.transform.parent.name);
            // Renaming happens after Beatened, so that call still sees IfDefense as it stood at
            // the moment of contact.
            if (!IfDefense) other.name = "Beatened";
            
            if (IfDefense)
            {
                other.name = "Miss";
                BeatenMissEvent.Invoke();
            }
        }
    }
    /// <summary>
    /// Passes a fixed hit number 9 with the given transform as attacker, then zeroes every damage
    /// addition and _BeatenValue, so the contact carries no damage until BeatenValue runs again.
    /// </summary>
    public virtual void OnUpBody(Transform other)
    { 
        Beatened(9, other.position, other, "UpBody");
        _BeatenAdd = 0;
        _BeatenWeaponAdd = 0;
        _BeatenSpecialAdd = 0;
        _BeatenValue = 0;
    }
    public virtual void Beatened(int id, Vector3 hitPos, Transform root, string parentName)
    {
        Beatening = true;
        BeatenedPos = hitPos;
        BeatenedState = "NormalHit";
        _PlayID = id;
        // The id indexes the array of BeatenModes values by position, not by numeric value; an id
        // outside that array throws IndexOutOfRangeException.
        BeatenMode = (BeatenModes)System.Enum.GetValues(typeof(BeatenModes)).GetValue(_PlayID);
        
        characterCollider.ResetForce();
        characterCollider.ResetUpForceWold();
        Target = root;
        // The push direction points from the attacker to this object, flattened to the horizontal
        // plane; e.g. an attacker at (0,0,0) and this object at (1,2,3) give (1,0,3).
        FlyDirection = transform.position - Target.position;
        FlyDirection.y = 0;

        _target.SetTargetToTargets(Target);

        if (parentName == "WeaponsSystem") BeatenedState = "FlyWeaponHit";
        if (parentName == "ShortWeapon") BeatenedState = "ShortWeaponHit";
        if (parentName == "MiddleWeapon") BeatenedState = "MiddleWeaponHit";
        if (parentName == "LongWeapon") BeatenedState = "LongWeaponHit";

        _BeatenSpecialInfo = string.Empty;
        // Special names are checked after weapon names and override them; they match the
        // AttackMode names _BackNormal.SpecialEnter sets, and the name is kept for BeatenValue.
        if (parentName == "Special_Normal"
            || parentName == "Special_1"
            || parentName == "Special_3"
            || parentName == "Special_4"
            || parentName == "Special_5"
            || parentName == "Special_10")
        {
            BeatenedState = "SpecialHit";
            _BeatenSpecialInfo = parentName;
        }
        // Immediate push on contact; BeatenValue repeats the same forces for these modes when
        // BeatenStay runs. Heavy_Head, Heavy_Leg, Fly_Pelvis and Fly_Leg apply no push.
        switch (BeatenMode)
        {
            case BeatenModes.Gently_Head:
                characterCollider.SetForce(FlyDirection, 1, 0.5f);
                break;
            case BeatenModes.Gently_Pelvis:
                characterCollider.SetForce(FlyDirection, 0.5f, 0.5f);
                break;
            case BeatenModes.Heavy_Head:
                break;
            case BeatenModes.Heavy_Pelvis:
                characterCollider.SetForce(FlyDirection, 2, 0.5f);
                break;
            case BeatenModes.Heavy_Leg:
                break;
            case BeatenModes.Fly_Head:
                characterCollider.SetForce(FlyDirection, 6, 1);
                break;
            case BeatenModes.Fly_Pelvis:
                break;
            case BeatenModes.Fly_Leg:
                break;
        }
        if (!IfDefense) BeatenEvent.Invoke();
    }
    /// <summary>
    /// True while either list's current animation has playing equal to 2, or while the sky
    /// animation has playing equal to 1 and the collider reports grounded.
    /// </summary>
    public virtual bool _Beatening() 
    {
        bool beatening = false;
        if (AnimList.PlayingAnim) if (AnimList.PlayingAnim.Anim.playing == 2) beatening = true;
        if (AnimList_Sky.PlayingAnim) if (AnimList_Sky.PlayingAnim.Anim.playing == 2) beatening = true;
        if (AnimList_Sky.PlayingAnim) if (AnimList_Sky.PlayingAnim.Anim.playing == 1 && characterCollider.GroundState == GroundStates.grounded) beatening = true;
        return beatening;
    }
    /// <summary>
    /// Called with the character's state; the force and BeatenValue work happens only on the first
    /// call after a hit, because Beatening is cleared at the end.
    /// </summary>
    public virtual bool BeatenStay(CharacterBeatenStates CharacterBeatenState, CharacterFaceStates CharacterFaceState) 
    {
        bool playing = false;
        if (Enabled)
        {
            // IfDefense lasts only until the next call with Enabled set, so it has to be set again
            // for each hit it should block.
            IfDefense = false;
            if (Beatening)
            {
                characterCollider.ResetForce();
                characterCollider.ResetUpForceWold();
            }
            // Hit numbers 6 and 7 choose the fixed PlayIDs 4005 and 4006 with their own lift,
            // whatever the beaten state.
            if (_PlayID == 6)
            {
                if (Beatening) characterCollider.AddUpForceWold(Character.position.y, 2, 0.15f);
                PlayID = 4005;
            }
            if (_PlayID == 7)
            {
                if (Beatening) characterCollider.AddUpForceWold(Character.position.y, 2.3f, 0.2f);
                PlayID = 4006;
            }
            if (_PlayID != 6 && _PlayID != 7)
            {
                switch (CharacterBeatenState)
                {
                    case CharacterBeatenStates.Sky_Any:
                        if (Beatening)
                        {
                            if (_PlayID == 1) characterCollider.AddUpForceWold(Character.position.y, 1.5f, 0.15f);
                            if (_PlayID == 2) characterCollider.AddUpForceWold(Character.position.y, 1.4f, 0.15f);
                            if (_PlayID == 3) characterCollider.AddUpForceWold(Character.position.y, 1.9f, 0.2f);
                            if (_PlayID == 4) characterCollider.AddUpForceWold(Character.position.y, 1.8f, 0.2f);
                            if (_PlayID == 5) characterCollider.AddUpForceWold(Character.position.y, 1.9f, 0.2f);
                            if (_PlayID == 8) characterCollider.AddUpForceWold(Character.position.y, 1.6f, 0.15f);
                            characterCollider.SetForce(FlyDirection, 1, 0.5f);
                        }
                        if (CharacterFaceState == CharacterFaceStates.Lie) PlayID = 4100;
                        if (CharacterFaceState == CharacterFaceStates.Stomach) PlayID = 4101;
                        break;
                    case CharacterBeatenStates.Ground_Stand:
                        // Standing hits map straight onto the ground list: e.g. _PlayID 3 gives
                        // 4002; a number of 0 or above the list length leaves PlayID unchanged.
                        if (_PlayID > 0 && _PlayID <= BeatenLength) PlayID = _PlayID - 1 + 4000;
                        break;
                    case CharacterBeatenStates.Ground_FallDown:
                        if (Beatening)
                        {
                            characterCollider.AddUpForceWold(Character.position.y, 1.5f, 0.15f);
                            characterCollider.SetForce(FlyDirection, 1, 0.5f);
                        }
                        if (CharacterFaceState == CharacterFaceStates.Lie) PlayID = 4100;
                        if (CharacterFaceState == CharacterFaceStates.Stomach) PlayID = 4101;
                        break;
                }
            }
        }
        // Runs even when Enabled is false; BeatenValue uses the state recorded by Beatened, and
        // then both lists are stopped.
        if (Beatening)
        {
            BeatenValue();
            AnimList.Stop();
            AnimList_Sky.Stop();
            Beatening = false;
        }
        if (_Beatening())
        {
            playing = true;
            BeatenedState = "AttackOver";
        }
        return playing;
    }
    public virtual void BeatenReset()
    { 
		Beatening = false;
		BeatenedState = "AttackOver";
		_BeatenSpecialInfo = string.Empty;
		IfDefense = false;
    }
    /// <summary>
    /// Same as BeatenReset, but it also clears the collider's forces.
    /// </summary>
    public virtual void BeatenReset2()
    {
        Beatening = false;
        BeatenedState = "AttackOver";
        _BeatenSpecialInfo = string.Empty;
        IfDefense = false;
        characterCollider.ResetForce();
        characterCollider.ResetUpForceWold();
    }
    /// <summary>
    /// Special additions are set whatever IfDefense is. The weapon and mode additions, the new
    /// _BeatenValue and the BeatenTimes count happen only when IfDefense is false; otherwise
    /// _BeatenValue keeps its old value.
    /// </summary>
    public virtual void BeatenValue()
    {
        _BeatenWeaponAdd = 0;
        _BeatenSpecialAdd = 0;

        if (_BeatenSpecialInfo == "Special_Normal") _BeatenSpecialAdd = 5;        
        if (_BeatenSpecialInfo == "Special_1") _BeatenSpecialAdd = 10;     
        if (_BeatenSpecialInfo == "Special_3") _BeatenSpecialAdd = 3.3f;  
        if (_BeatenSpecialInfo == "Special_4") _BeatenSpecialAdd = 10 / 4f;  
        if (_BeatenSpecialInfo == "Special_5") _BeatenSpecialAdd = 10 / 5f;        
        if (_BeatenSpecialInfo == "Special_10") _BeatenSpecialAdd = 10 / 10f;

        if (!IfDefense)
        {
            if (BeatenedState == "FlyWeaponHit") _BeatenWeaponAdd = 1.5f;
            if (BeatenedState == "ShortWeaponHit") _BeatenWeaponAdd = 1;
            if (BeatenedState == "MiddleWeaponHit") _BeatenWeaponAdd = 1.5f;
            if (BeatenedState == "LongWeaponHit") _BeatenWeaponAdd = 2; 

            // _BeatenAdd is not cleared before this switch, so a mode with no case keeps the
            // previous hit's addition.
            switch (BeatenMode)
            {
                case BeatenModes.Gently_Head:
                    characterCollider.ResetForce();
                    characterCollider.SetForce(FlyDirection, 1, 0.5f);
                    _BeatenAdd = 1;
                    break;
                case BeatenModes.Gently_Pelvis:
                    characterCollider.ResetForce();
                    characterCollider.SetForce(FlyDirection, 0.5f, 0.5f);
                    _BeatenAdd = 1;
                    break;
                case BeatenModes.Heavy_Head:
                    _BeatenAdd = 1.5f;
                    break;
                case BeatenModes.Heavy_Pelvis:
                    characterCollider.ResetForce();
                    characterCollider.SetForce(FlyDirection, 2, 0.5f);
                    _BeatenAdd = 1.5f;
                    break;
                case BeatenModes.Heavy_Leg:
                    _BeatenAdd = 2;
                    break;
                case BeatenModes.Fly_Head:
                    characterCollider.ResetForce();
                    characterCollider.SetForce(FlyDirection, 6, 1);
                    _BeatenAdd = 2;
                    break;
                case BeatenModes.Fly_Pelvis:
                    _BeatenAdd = 2;
                    break;
                case BeatenModes.Fly_Leg:
                    _BeatenAdd = 1.5f;
                    break;
            }

            // E.g. Heavy_Pelvis from a LongWeapon parent gives 1.5 + 2 + 0 = 3.5; Fly_Head from
            // Special_1 gives 2 + 0 + 10 = 12, because SpecialHit replaces the weapon kind.
            _BeatenValue = _BeatenAdd + _BeatenWeaponAdd + _BeatenSpecialAdd;
            if (_BeatenValue > 0) characterData.Achievement.BeatenTimes++;
        }
    }
    #endregion
}
