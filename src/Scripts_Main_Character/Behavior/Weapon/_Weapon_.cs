/*
 * Manages the weapon held in the character's right hand. Start attaches any weapon already
 * assigned to WeaponHand and passes HasWeapon and WeaponType on to _Idle, _Attack and _Interact.
 * WeaponEnter either records a pickup found inside TestingBound among the scene hit points listed
 * by WeaponEasyCollider, or starts a drop. WeaponStay completes the attach or the release when the
 * matching interact animation reaches atPlayOver. WeaponUpdate sets the effect's Open flag from
 * the CALMEVIO_Weapon_Effect children.
 */
using System;
using UnityEngine;

//【添加行为】
//角色武器MonoBehaviour:UrbanReignSystem——>_Weapon|角色武器工具
[Serializable]
public class _Weapon : MonoBehaviour {

	Transform character;
	public Transform WeaponHand;
	public SphereCollider TestingBound;

	WeaponEasyCollider weaponEasyCollider;
	Transform[] weapons;
	CALMEVIO_WeaponCollider[] weaponColliders;
	
	public bool HasWeapon = false;
	public Transform NowWeapon;//bip 武器

	public CALMEVIO_WeaponCollider NowWeaponCollider;//武器碰撞脚本
	
	_Target target;
	_Idle idle;
	_Attack attack;
	_Beaten beaten;
	_Interact interact;
	
	AnimationList WeaponsAnims;//武器交互的动画列表
		
	public WeaponTypes WeaponType;//武器类型
	
	public CALMEVIO_Weapon_Effect[] CALMEVIO_WeaponEffects;

	/// <summary>
	/// Creates WeaponHand under the right hand bone if it is missing, with a fixed offset and a
	/// -110° twist about z, and takes TestingBound from the _Interact collider.
	/// </summary>
	public virtual void Reset()
	{
		name="Weapon";
		Transform rhand=CALMEVIO_Character.GetBones(transform.root,"Bip001 R Hand");
		if(!WeaponHand){GameObject temp=new GameObject("WeaponHand");WeaponHand=temp.transform;}
		WeaponHand.parent=rhand;
		WeaponHand.localPosition=new Vector3(-0.110f,0.035f,0.0f);
		WeaponHand.localRotation=Quaternion.identity;
		WeaponHand.localScale=Vector3.one;
		// The angle is applied after the rotation is reset to identity, so only the z twist
		// remains.
		Vector3 handEuler=WeaponHand.localEulerAngles;
		handEuler.z=-110;
		WeaponHand.localEulerAngles=handEuler;
	    TestingBound=((_Interact)transform.root.gameObject.GetComponentInChildren(typeof(_Interact))).collider as SphereCollider;
	}
	
	public virtual void Start()
	{
		weaponEasyCollider=(WeaponEasyCollider)FindObjectOfType (typeof(WeaponEasyCollider));
  		character=transform.root;
		// weapons and weaponColliders are parallel arrays: index i refers to the same weapon in
		// both.
		weapons=weaponEasyCollider.HitPoints;
		weaponColliders=weaponEasyCollider.HitPointsCollider;
		
		// A weapon already assigned in the inspector is attached the same way GetWeapon does it.
		if (NowWeapon && NowWeaponCollider)
		{
			NowWeaponCollider.Enabled=false; 
       	 	NowWeapon.parent=WeaponHand;
        	NowWeapon.localPosition=Vector3.zero+NowWeaponCollider.HandPos;
        	NowWeapon.localRotation=Quaternion.identity;
        	NowWeapon.localScale=Vector3.one;
			HasWeapon=true;
			WeaponType=NowWeaponCollider.WeaponType;
		}
		
		target=(_Target)character.gameObject.GetComponentInChildren(typeof(_Target));
		idle=(_Idle)character.gameObject.GetComponentInChildren(typeof(_Idle));
		attack=(_Attack)character.gameObject.GetComponentInChildren(typeof(_Attack));
		beaten=(_Beaten)character.gameObject.GetComponentInChildren(typeof(_Beaten));	
		interact=(_Interact)character.gameObject.GetComponentInChildren(typeof(_Interact));	
		WeaponsAnims=interact.WeaponsAnims;
		
		idle.HasWeapon=HasWeapon;
		idle.WeaponType=WeaponType;
		attack.HasWeapon=HasWeapon;
		attack.WeaponType=WeaponType;
		interact.HasWeapon=HasWeapon;
		Component[]effects=transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Weapon_Effect));
		CALMEVIO_WeaponEffects=new CALMEVIO_Weapon_Effect[effects.Length];
		for (int i = 0; i < CALMEVIO_WeaponEffects.Length; i++) CALMEVIO_WeaponEffects[i] =effects[i] as CALMEVIO_Weapon_Effect;
	}
	//=================================武器拾取与投掷========================================
	public virtual void WeaponEnter(bool ifMove,bool withAnim)
	{
		// The first enabled weapon inside the bound ends the search. A JustAttack weapon there, or
		// a refusal from _Interact, stops it without a pickup. A weapon at a height of 1 or more
		// passes 0 to InteractWeaponEnter, and a lower one passes 1. Only the reference is stored
		// here; WeaponStay attaches it later.
		if(!HasWeapon)
		{
        	for (int i=0;i<weapons.Length;i++)
        	{if(TestingBound.bounds.Contains(weapons[i].position) && weaponColliders[i].Enabled)
			{
				if(weaponColliders[i].WeaponType==WeaponTypes.JustAttack)return;
				if(!interact.InteractWeaponEnter(weapons[i].position.y >= 1? 0 : 1))return;
				NowWeapon=weapons[i];
            	NowWeaponCollider=weaponColliders[i];
            	return;
			}
        	}
			return;
		}
		
		// With an animation, _Interact receives 1 when moving and 0 otherwise; without one, the
		// weapon is dropped at once with state 0.
		if(withAnim) interact.InteractWeaponOver(ifMove? 1 : 0);
		else ThrowWeapon(0);
	}
	
	public virtual CALMEVIO_WeaponCollider GetWeapon(Transform weapon,CALMEVIO_WeaponCollider weaponCollider)
	{
		// If either argument is missing it returns null, which clears NowWeaponCollider in
		// WeaponStay.
		if (!weapon || !weaponCollider){return weaponCollider=null;}			
        	weaponCollider.Enabled=false; 
       	 	weapon.parent=WeaponHand;
        	weapon.localPosition=Vector3.zero+weaponCollider.HandPos;
        	weapon.localRotation=Quaternion.identity;
        	weapon.localScale=Vector3.one;
        	HasWeapon=true;
        	WeaponType=weaponCollider.WeaponType;
        	idle.HasWeapon=HasWeapon;
 		    idle.WeaponType=WeaponType;
 		    attack.HasWeapon=HasWeapon;
 		    attack.WeaponType=WeaponType;
        	return weaponCollider;
	}
	
	public virtual void ThrowWeapon(int state)
	{
        // The weapon is moved under the WeaponEasyCollider object, and its x and then z angles are
        // zeroed so that only its yaw stays.
        NowWeapon.parent=weaponEasyCollider.transform;
        Vector3 weaponEuler=NowWeapon.localEulerAngles;
        weaponEuler.x=0;
        NowWeapon.localEulerAngles=weaponEuler;
        weaponEuler=NowWeapon.localEulerAngles;
        weaponEuler.z=0;
        NowWeapon.localEulerAngles=weaponEuler;
        NowWeaponCollider.Enabled=true;
        NowWeaponCollider.ForceDirection =character.forward;
        // Only state 0 applies the throw forces; state 1 releases the weapon without them.
        if(state==0){NowWeaponCollider.SetForce(2,1,false,true);NowWeaponCollider.SetUpForceWold(3,10,0.3f);} 
        NowWeapon=null;
        NowWeaponCollider=null;
        HasWeapon=false;
        idle.HasWeapon=HasWeapon;
        attack.HasWeapon=HasWeapon;
        interact.HasWeapon=false;
	}
	
	public virtual void WeaponStay(bool ifMove)
	{
		// A pickup completes when animation 0 or 1 reaches atPlayOver, and a drop when animation 2
		// or 3 does.
		if(HasWeapon==false)
			if(WeaponsAnims.AllCALMEVIO_Anims[0].Anim.Anim.playState[0].state==AnimationState.State.atPlayOver||
				WeaponsAnims.AllCALMEVIO_Anims[1].Anim.Anim.playState[0].state==AnimationState.State.atPlayOver)
				NowWeaponCollider=GetWeapon(NowWeapon,NowWeaponCollider);
		
		if(HasWeapon==true)
			if(WeaponsAnims.AllCALMEVIO_Anims[2].Anim.Anim.playState[0].state==AnimationState.State.atPlayOver||
				WeaponsAnims.AllCALMEVIO_Anims[3].Anim.Anim.playState[0].state==AnimationState.State.atPlayOver)
				ThrowWeapon(ifMove? 1 : 0);
	}
	
	public virtual void WeaponUpdate()
	{
		if(NowWeaponCollider && NowWeaponCollider.WeaponEffect && CALMEVIO_WeaponEffects.Length>0)
		WeaponEffect(CALMEVIO_WeaponEffects);
	
	}
	public virtual void WeaponEffect(CALMEVIO_Weapon_Effect[] CALMEVIOWeaponEffect)//统一调用所有的mp
	{
		// Open is cleared on every call and set back to true if any effect reports its limit as
		// Playing.
		NowWeaponCollider.WeaponEffect.Open=false;
	
		for (int i = 0; i < CALMEVIOWeaponEffect.Length; i++)
		{
			CALMEVIOWeaponEffect[i].CALMEVIOWeaponEffect();//分发武器效果
			if(CALMEVIOWeaponEffect[i].WeaponEffectLimit.state==AnimationState.State.Playing) NowWeaponCollider.WeaponEffect.Open=true;

		}
	}
	
	
	/// <summary>
	/// Draws WeaponHand's forward direction (0.5 long) and up direction (0.25 long) in blue so the
	/// grip can be checked in the editor.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
	   	if(WeaponHand) 
	   	{
	      	Gizmos.color=Color.blue;
	      	Gizmos.DrawLine(WeaponHand.position,WeaponHand.forward*0.5f+WeaponHand.position);
	      	Gizmos.DrawLine(WeaponHand.position,WeaponHand.up*0.25f+WeaponHand.position);
	      	Gizmos.DrawWireSphere(WeaponHand.position,0.02f);
	   	}
	} 
	
	public virtual void Main(){}
}
