/*
 * Drives a character's melee attack combos and places the hit probe for them. The Enter methods
 * turn requested attacks into button flags and, only when no chain is playing, set the requested
 * mode (AttackMode) and the playing mode (StateMode) together. AttackStay(bool) then picks an
 * unarmed or weapon chain from WeaponType, steps through its animations via AttackAnimPlay, clears
 * the flags and calls AttackMenssageSet. That method moves the MessageSend trigger sphere to the
 * hit point from any active CALMEVIO_Attack_Message and reads the sphere's name to raise the
 * success or miss events. Reset and the context-menu methods wire up bones, the sphere and the
 * animation lists; Start fills each chain's Anims.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
[Serializable]
public class _Attack:MonoBehaviour
{
	#region Private和Public变量
	/// <summary>
	/// Gates all three Enter methods and both AttackStay overloads; when false they change no state
	/// and report no attack.
	/// </summary>
	public bool Enabled=true;
	/// <summary>
	/// Set by AttackAnimPlay to the chain's base ID plus the current step, e.g. 3000 + 2 = 3002 for
	/// the third unarmed normal attack; it is not read in this class.
	/// </summary>
	public int PlayID;
	/// <summary>
	/// When true, pressing the continue button during the up-wall chain can trigger a relaunch on a
	/// hit in AttackMenssageSet.
	/// </summary>
	public bool UpWallAttackContinue=true;
	public Transform Character;
	CALMEVIO_CharacterCollider characterCollider;
	CharacterData characterData;
	/// <summary>
	/// Snapshot of the collider's ground height taken once in Start. Inputs are buffered only at
	/// exactly this height, and hits landed above it count as sky attacks.
	/// </summary>
	float GroundHeight;
	/// <summary>
	/// Trigger sphere parked at world y = 500 when idle. Its name carries hit results ("Beatened",
	/// "Miss") and is reset to "MessageSend" or to a BeatenMode hash string.
	/// </summary>
	public Transform MessageSend;
	public Vector3 AttackPos;
	/// <summary>
	/// The child named "AttackMode", found in Start. Its name is used as a label (NoWeapon,
	/// LongWeapon and so on), and a Special_* name is left untouched by AttackMenssageSet.
	/// </summary>
	GameObject attackMode;
	public BoneTransforms BoneTransform=new BoneTransforms();
	public CALMEVIO_Attack_Message[] CALMEVIO_Attack_Messages;
	public CALMEVIO_QuickInteract[] CALMEVIO_QuickInteracts;
	public CALMEVIO_Anim[] AllAttackAnims;
	/// <summary>
	/// Mode requested by the latest button flags. When it differs from StateMode, the running chain
	/// hands over to the new one at its next changeover point.
	/// </summary>
	public AttackModes AttackMode;
	/// <summary>
	/// Mode of the chain actually being played; AttackStay(bool) switches on this, not on
	/// AttackMode.
	/// </summary>
	AttackModes StateMode;
	public AttackStates NormalAttack=new AttackStates();
	public AttackStates AddNormalAttack=new AttackStates();
	public AttackStates AddUpAttack=new AttackStates();
	public AttackStates AddDownAttack=new AttackStates();
	public AttackStates SprintAttack=new AttackStates();
	public AttackStates UpWallAttack=new AttackStates();
	/// <summary>
	/// Base play IDs and chains chosen afresh in every AttackStay(bool) call, so a WeaponType
	/// change takes effect on the next call.
	/// </summary>
	int NormalAttackPlayID;
	int AddNormalAttackPlayID;
	AttackStates _NormalAttack=new AttackStates();
	AttackStates _AddNormalAttack=new AttackStates();
	public bool HasWeapon;
	public WeaponTypes WeaponType;
	public GameObject Weapon;
	public AttackStates Weapon_Long_NormalAttack=new AttackStates();
	public AttackStates Weapon_Middle_NormalAttack=new AttackStates();
	public AttackStates Weapon_Short_NormalAttack=new AttackStates();
	public AttackStates Weapon_Long_AddAttack=new AttackStates();
	public AttackStates Weapon_Middle_AddAttack=new AttackStates();
	public AttackStates Weapon_Short_AddAttack=new AttackStates();
	/// <summary>
	/// Set at the end of one AttackAnimPlay call and read by the Change branch of the next, so a
	/// mode switch takes effect one call later.
	/// </summary>
	bool ChangeMode;
	/// <summary>
	/// None, Ing or Change: the per-chain phase that AttackAnimPlay advances.
	/// </summary>
	public AttackingStates AttackingState;
	/// <summary>
	/// Index into the current chain's Anims; returns to 0 when a chain ends, on a mode switch and
	/// in AttackReset.
	/// </summary>
	int attackStatePlayID;
	public bool AttackChange;
	/// <summary>
	/// Flags that live for one AttackStay(bool) call. They are set by the Enter and AttackStay(4
	/// bools) methods and cleared after the chain has been stepped.
	/// </summary>
	public bool Normal_Attack_Button;
	public bool Add_Attack_Button;
	public bool Up_Attack_Button;
	public bool Down_Attack_Button;
	public bool Sprint_Attack_Button;
	public bool UpWall_Attack_Button;
	Vector3 MessagePos;
	/// <summary>
	/// Armed during the up-wall attack by the continue button and consumed by AttackMenssageSet on
	/// a hit.
	/// </summary>
	bool ContinueAttack;
	/// <summary>
	/// Weapon tip point; it keeps its previous value when WeaponType matches none of the three
	/// cases.
	/// </summary>
	Vector3 WeaponPos;
	public UnityEvent AttackEnterEvent;
	public UnityEvent AttackSuccessEvent;
	public UnityEvent AttackMissEvent;
	public UnityEvent AttackExitEvent;
	#endregion
	#region MonoBehaviour
	#region 方法
	#region SetAnimName
	/// <summary>
	/// Editor helper that gives each assigned list object the exact name that GetAnimList and
	/// GetWeaponAnimList search for, so reassignment finds them again.
	/// </summary>
	[ContextMenu("SetAnimName")]
	public virtual void SetAnimName()
	{
		if(NormalAttack.AnimList)
			NormalAttack.AnimList.gameObject.name = "Normal_Attack_List";
		if(AddNormalAttack.AnimList)
			AddNormalAttack.AnimList.gameObject.name = "Add_Attack_List";
		if(AddUpAttack.AnimList)
			AddUpAttack.AnimList.gameObject.name = "Up_Attack_List";
		if(AddDownAttack.AnimList)
			AddDownAttack.AnimList.gameObject.name = "Down_Attack_List";
		if(SprintAttack.AnimList)
			SprintAttack.AnimList.gameObject.name = "Sprint_Attack_List";
		if(UpWallAttack.AnimList)
			UpWallAttack.AnimList.gameObject.name = "UpWall_Attack_List";

		if(Weapon_Long_NormalAttack.AnimList)
			Weapon_Long_NormalAttack.AnimList.gameObject.name = "Weapon_Long_NormalAttack";
		if(Weapon_Middle_NormalAttack.AnimList)
			Weapon_Middle_NormalAttack.AnimList.gameObject.name = "Weapon_Middle_NormalAttack";
		if(Weapon_Short_NormalAttack.AnimList)
			Weapon_Short_NormalAttack.AnimList.gameObject.name = "Weapon_Short_NormalAttack";

		if(Weapon_Long_AddAttack.AnimList)
			Weapon_Long_AddAttack.AnimList.gameObject.name = "Weapon_Long_AddAttack";
		if(Weapon_Middle_AddAttack.AnimList)
			Weapon_Middle_AddAttack.AnimList.gameObject.name = "Weapon_Middle_AddAttack";
		if(Weapon_Short_AddAttack.AnimList)
			Weapon_Short_AddAttack.AnimList.gameObject.name = "Weapon_Short_AddAttack";
  }
  #endregion

  #region Reset
  /// <summary>
  /// Unity calls Reset when the component is added or reset in the editor. It renames this object,
  /// takes the hierarchy root as Character, then runs the setup steps. GetWeaponAnimList expects a
  /// _Weapon component somewhere under the root.
  /// </summary>
  public virtual void Reset()
  {
   BoneTransform=new BoneTransforms();
   this.gameObject.name="Attack";
   Character=this.transform.root;
   GetBones();
   SetMessageSend();
   GetAnimList();
   GetWeaponAnimList();
  }
  #endregion

  #region GetBones
  [ContextMenu("GetBones")]
  public virtual void GetBones()
  {
   // Only head, hands, feet and the weapon hand are looked up by name. The other limb bones are
   // taken as parents up the hierarchy (hand → forearm → upper arm, foot → calf → thigh), so the
   // hand and foot bones must be found.
   BoneTransform.HeadT=CALMEVIO_Character.GetBones(this.transform.root,"Bip001 Head");
   BoneTransform.Hand_LT=CALMEVIO_Character.GetBones(this.transform.root,"Bip001 L Hand");
   BoneTransform.Hand_RT=CALMEVIO_Character.GetBones(this.transform.root,"Bip001 R Hand");
   BoneTransform.Foot_LT=CALMEVIO_Character.GetBones(this.transform.root,"Bip001 L Foot");
   BoneTransform.Foot_RT=CALMEVIO_Character.GetBones(this.transform.root,"Bip001 R Foot");
   BoneTransform.Fore_LT=BoneTransform.Hand_LT.parent;
   BoneTransform.Fore_RT=BoneTransform.Hand_RT.parent;
   BoneTransform.Calf_LT=BoneTransform.Foot_LT.parent;
   BoneTransform.Calf_RT=BoneTransform.Foot_RT.parent;
   BoneTransform.Upper_LT=BoneTransform.Fore_LT.parent;
   BoneTransform.Upper_RT=BoneTransform.Fore_RT.parent;
   BoneTransform.Thigh_LT=BoneTransform.Calf_LT.parent;
   BoneTransform.Thigh_RT=BoneTransform.Calf_RT.parent;
   BoneTransform.WeaponT=CALMEVIO_Character.GetBones(this.transform.root,"WeaponHand");
   Debug.Log("获取骨骼完毕");
  }
  #endregion

  #region SetMessageSend
  [ContextMenu("SetMessageSend")]
  public virtual void SetMessageSend()
  {
   // Builds the probe only when none is assigned: an "AttackMode" child with a "MessageSend"
   // grandchild at its origin. The grandchild is then lifted to world y = 500 and given a
   // 0.2-radius trigger sphere.
   if(!MessageSend)
   {
    GameObject AttackMode=new GameObject("AttackMode");
    AttackMode.transform.parent=this.transform;
    AttackMode.transform.localPosition=Vector3.zero;
    AttackMode.transform.localRotation=Quaternion.identity;
    GameObject MessageSendObject=new GameObject("MessageSend");
    MessageSend=MessageSendObject.transform;
    MessageSend.parent=AttackMode.transform;
    MessageSend.localPosition=Vector3.zero;
    MessageSend.localRotation=Quaternion.identity;
    Vector3 MessageSendPos=MessageSend.position;
    MessageSendPos.y=500;
    MessageSend.position=MessageSendPos;
    SphereCollider sphereCollider=(SphereCollider)MessageSend.gameObject.AddComponent(typeof(SphereCollider));
    sphereCollider.radius=0.2f;
    sphereCollider.isTrigger=true;
   }
  }
  #endregion

  #region GetAnimList
  [ContextMenu("GetAnimList")]
  public virtual void GetAnimList()
  {
   // Matches AnimationList objects under this object by exact name. A later match with the same
   // name overwrites an earlier one, and unmatched chains keep their current list.
   Component[] AnimLists=this.gameObject.GetComponentsInChildren(typeof(AnimationList));
   for(int i=0,AnimListsLength=AnimLists.Length;i<AnimListsLength;i++)
   {
    if(AnimLists[i].name=="Normal_Attack_List")
     NormalAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Add_Attack_List")
     AddNormalAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Up_Attack_List")
     AddUpAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Down_Attack_List")
     AddDownAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Sprint_Attack_List")
     SprintAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="UpWall_Attack_List")
     UpWallAttack.AnimList=(AnimationList)AnimLists[i];
   }
   Debug.Log("获取动画列表完毕");
  }
  #endregion

  #region GetWeaponAnimList
  [ContextMenu("GetWeaponAnimList")]
  public virtual void GetWeaponAnimList()
  {
   // Weapon lists come from the first _Weapon found under the root, not from this object's
   // children.
   Weapon=((_Weapon)this.transform.root.GetComponentInChildren(typeof(_Weapon))).gameObject;
   Component[] AnimLists=Weapon.GetComponentsInChildren(typeof(AnimationList));
   for(int i=0,AnimListsLength=AnimLists.Length;i<AnimListsLength;i++)
   {
    if(AnimLists[i].name=="Weapon_Long_NormalAttack")
     Weapon_Long_NormalAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Weapon_Middle_NormalAttack")
     Weapon_Middle_NormalAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Weapon_Short_NormalAttack")
     Weapon_Short_NormalAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Weapon_Long_AddAttack")
     Weapon_Long_AddAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Weapon_Middle_AddAttack")
     Weapon_Middle_AddAttack.AnimList=(AnimationList)AnimLists[i];
    if(AnimLists[i].name=="Weapon_Short_AddAttack")
     Weapon_Short_AddAttack.AnimList=(AnimationList)AnimLists[i];
   }
   Debug.Log("获取武器动画列表完毕");
  }
  #endregion

  #region Start
  public virtual void Start()
  {
   // Collider and CharacterData are cached here; the up-wall force calls and sky-attack counting
   // depend on them.
   characterCollider=(CALMEVIO_CharacterCollider)this.transform.root.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider));
   characterData=(CharacterData)GetComponentInParent(typeof(CharacterData));

   // Each chain's Anims array must be filled before AttackAnimPlay or Attacking index into it.
   AttackAnimStart(NormalAttack);
   AttackAnimStart(AddNormalAttack);
   AttackAnimStart(AddUpAttack);
   AttackAnimStart(AddDownAttack);
   AttackAnimStart(SprintAttack);
   AttackAnimStart(UpWallAttack);
   AttackAnimStart(Weapon_Long_NormalAttack);
   AttackAnimStart(Weapon_Middle_NormalAttack);
   AttackAnimStart(Weapon_Short_NormalAttack);
   AttackAnimStart(Weapon_Long_AddAttack);
   AttackAnimStart(Weapon_Middle_AddAttack);
   AttackAnimStart(Weapon_Short_AddAttack);

   // Parks the probe away from play so it cannot touch anything until an attack message places it.
   if(MessageSend)
    MessageSend.position=Vector3.up*500;

   // Finds the "AttackMode" child by name; if several exist, the last one in traversal order wins.
   Component[] Transforms=this.gameObject.GetComponentsInChildren(typeof(Transform));
   Transform[] childTransforms=new Transform[Transforms.Length];
   for(int i=0;i<Transforms.Length;i++)
   {
    childTransforms[i]=Transforms[i] as Transform;
    if(childTransforms[i].name=="AttackMode")
     attackMode=childTransforms[i].gameObject;
   }

   // Every attack message under the root is polled by AttackMenssageSet on each call.
   Component[] CALMEVIO_Attack_MessagesA=this.transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Attack_Message));
   CALMEVIO_Attack_Messages=new CALMEVIO_Attack_Message[CALMEVIO_Attack_MessagesA.Length];
   for(int i=0;i<CALMEVIO_Attack_MessagesA.Length;i++)
    CALMEVIO_Attack_Messages[i]=CALMEVIO_Attack_MessagesA[i] as CALMEVIO_Attack_Message;

   // Quick interactions whose TriggerState is Attack are subscribed to AttackSuccessEvent. Start
   // runs once, so each is added once here.
   Component[] CALMEVIO_QuickInteractsA=this.transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_QuickInteract));
   CALMEVIO_QuickInteracts=new CALMEVIO_QuickInteract[CALMEVIO_QuickInteractsA.Length];
   for(int i=0;i<CALMEVIO_QuickInteractsA.Length;i++)
   {
    CALMEVIO_QuickInteracts[i]=CALMEVIO_QuickInteractsA[i] as CALMEVIO_QuickInteract;
    if(CALMEVIO_QuickInteracts[i].TriggerState==CharacterStates.Attack)
     AttackSuccessEvent.AddListener(CALMEVIO_QuickInteracts[i].QuickInteractYield);
   }

   // Concatenates this object's animations with the weapon's, e.g. 5 and 3 give 8 entries with the
   // weapon ones at 5–7.
   Component[] AttackAnimsA=this.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Anim));
   Component[] AttackAnimsB=Weapon.GetComponentsInChildren(typeof(CALMEVIO_Anim));
   AllAttackAnims=new CALMEVIO_Anim[AttackAnimsA.Length+AttackAnimsB.Length];
   for(int i=0;i<AttackAnimsA.Length;i++)
    AllAttackAnims[i]=AttackAnimsA[i] as CALMEVIO_Anim;
   for(int i=0;i<AttackAnimsB.Length;i++)
    AllAttackAnims[i+AttackAnimsA.Length]=AttackAnimsB[i] as CALMEVIO_Anim;
   GroundHeight=characterCollider.GroundHeight;
  }
  #endregion

  #region AttackAnimStart
  /// <summary>
  /// Copies the Anim of each entry in the list into Anims; without an AnimList the array is left as
  /// it was.
  /// </summary>
  public virtual void AttackAnimStart(AttackStates attackState)
  {
   if(attackState.AnimList)
   {
    attackState.Anims=new CALMEVIO_Anim[attackState.AnimList.AllCALMEVIO_Anims.Length];
    for(int i=0;i<attackState.Anims.Length;i++)
     attackState.Anims[i]=attackState.AnimList.AllCALMEVIO_Anims[i].Anim; 
   }
  }
  #endregion
 
  #region AttackAnimPlay
  //拳脚动画控制
  public virtual bool AttackAnimPlay(bool buttonDown,AttackStates attackState,int _PlayID,bool CanContinue)
  {
   // Returns false only in the call where the current step's playing value reaches 2, which ends
   // the chain.
   bool attacking=true;
   PlayID=attackStatePlayID+_PlayID;
   // For chains that cannot be continued, a playing step cancels any armed continue.
   if(!CanContinue && attackState.Anims[attackStatePlayID].Anim.playing>0)
    ContinueAttack=false;

   //攻击过渡状态打开
   if(AttackingState==AttackingStates.Change)
   {
    //如果不是攻击方式没有发生变化
    if(!ChangeMode)
    {
     // Same mode: once the current step's playState[0].state is 1, advance one step and fire the
     // enter event. On the last step, fall back to Ing. Example: a 3-step chain at step 2 stays at
     // step 2.
     if(attackStatePlayID<attackState.Anims.Length-1)
     {
      if(attackState.Anims[attackStatePlayID].Anim.playState[0].state==1)
      {
       attackStatePlayID++;
       AttackingState=AttackingStates.None;
       AttackEnterEvent.Invoke();
      }
     }
     else
      AttackingState=AttackingStates.Ing;
    }
    else
    {
     // Mode switch: at the same changeover point, adopt the requested mode and restart its chain
     // at step 0.
     if(attackState.Anims[attackStatePlayID].Anim.playState[0].state==1)
     {
      StateMode=AttackMode;
      attackStatePlayID=0;
      AttackingState=AttackingStates.None;
     }
    }
   }
   else
   {
    // Outside Change, the playing value mirrors into the phase: 1 gives Ing, 2 gives None.
    if(attackState.Anims[attackStatePlayID].Anim.playing==1)
     AttackingState=AttackingStates.Ing;
    if(attackState.Anims[attackStatePlayID].Anim.playing==2)
     AttackingState=AttackingStates.None;
   }

   // Recomputed after the Change branch has used the previous value.
   ChangeMode=false;

   //判断攻击方式是否发生变化
   if(AttackMode!=StateMode)
    ChangeMode=true;

   //只有当播放结束才开始下一个动画
   if(AttackingState==AttackingStates.Ing && attackState.Anims[attackStatePlayID].Anim.playState[0].state==0)
    if(buttonDown || ChangeMode)
     AttackingState=AttackingStates.Change;
   // Pressing again after the first step has finished at index 0 stops the list so it can restart.
   if(buttonDown && attackState.Anims[0].Anim.playing==2 && attackStatePlayID==0)
    attackState.AnimList.Stop();

   if(attackState.Anims[attackStatePlayID].Anim.playState[0].state>0)
    AttackChange=true;

   // Chain finished: rewind to step 0 and report the end to AttackStay.
   if(attackState.Anims[attackStatePlayID].Anim.playing==2)
   {
    attackStatePlayID=0;
    attacking=false;
    AttackChange=false;
   }
  return attacking;  
  }
  #endregion

  #region Attacking
  //检测是否攻击
  public virtual bool Attacking(AttackStates attackState)
  {
   // True if any step of the chain has a playing value of 1; reads Anims as filled in Start.
   bool attacking=false;
   for(int i=0;i<attackState.Anims.Length;i++)
    if(attackState.Anims[i].Anim.playing==1)
     attacking=true;
   return attacking;
  }
  #endregion

  #region AttackReady
  //检查动作
  public virtual bool AttackReady()
  {
   // Returns true while any of the twelve chains is playing, so the Enter methods proceed only
   // when it is false.
   bool attack=true;
   if(!Attacking(NormalAttack)&&!Attacking(AddNormalAttack)&&!Attacking(AddUpAttack)&&!Attacking(AddDownAttack)&&!Attacking(SprintAttack)&&!Attacking(UpWallAttack)&&!Attacking(Weapon_Long_NormalAttack)&&!Attacking(Weapon_Middle_NormalAttack)&&!Attacking(Weapon_Short_NormalAttack)&&!Attacking(Weapon_Long_AddAttack)&&!Attacking(Weapon_Middle_AddAttack)&&!Attacking(Weapon_Short_AddAttack))
    attack=false;
   return attack;
  }
  #endregion

  #region AttackStateSet
  /// <summary>
  /// Later checks override earlier ones, so with several flags set the priority is UpWall, Sprint,
  /// Down, Up, Add, Normal. With no flag set, AttackMode is unchanged.
  /// </summary>
  public virtual void AttackStateSet()
  {
   if(Normal_Attack_Button)
    AttackMode=AttackModes.Normal_Attack;
   if(Add_Attack_Button)
    AttackMode=AttackModes.Add_Normal_Attack;
   if(Up_Attack_Button)
    AttackMode=AttackModes.Add_Up_Attack;
   if(Down_Attack_Button)
    AttackMode=AttackModes.Add_Down_Attack;
   if(Sprint_Attack_Button)
    AttackMode=AttackModes.Sprint_Attack;
   if(UpWall_Attack_Button)
    AttackMode=AttackModes.UpWall_Attack;
  }
  #endregion

  #region AttackStateIng
  /// <summary>
  /// Same priority as AttackStateSet but writes StateMode. Calling both on entry keeps the modes
  /// equal, so no switch is detected at the start.
  /// </summary>
  public virtual void AttackStateIng()
  {
   if(Normal_Attack_Button)
    StateMode=AttackModes.Normal_Attack;
   if(Add_Attack_Button)
    StateMode=AttackModes.Add_Normal_Attack;
   if(Up_Attack_Button)
    StateMode=AttackModes.Add_Up_Attack;
   if(Down_Attack_Button)
    StateMode=AttackModes.Add_Down_Attack;
   if(Sprint_Attack_Button)
    StateMode=AttackModes.Sprint_Attack;
   if(UpWall_Attack_Button)
    StateMode=AttackModes.UpWall_Attack;
  }
  #endregion

  #region AttackEnter
  /// <summary>
  /// Returns true only if nothing is playing and at least one request is set. ContinueAttack is
  /// cleared even when the attack is refused.
  /// </summary>
  public virtual bool AttackEnter(bool normal,bool addNormal,bool addUp,bool addDown)
  {
   bool attack=false;
   ContinueAttack=false;
   if(Enabled && !AttackReady())
   {
    if(normal)
    {
     Normal_Attack_Button=true;
     attack=true;
    }
    if(addNormal)
    {
     Add_Attack_Button=true;
     attack=true;
    }
    if(addUp)
    {
     Up_Attack_Button=true;
     attack=true;
    }
    if(addDown)
    {
     Down_Attack_Button=true;
     attack=true;
    }
    if(normal || addNormal || addUp || addDown)
     AttackEnterEvent.Invoke();
    AttackStateSet();
    AttackStateIng();
   }
   return attack;
  }
  #endregion

  #region AttackSprintEnter
  /// <summary>
  /// Unlike AttackEnter, this does not fire AttackEnterEvent.
  /// </summary>
  public virtual bool AttackSprintEnter(bool sprintNormal)
  {
   bool attack=false;
   if(Enabled && !AttackReady())
   {
    if(sprintNormal)
    {
     Sprint_Attack_Button=true;
     attack=true;
    } 
    AttackStateSet();
    AttackStateIng();
   }
   return attack;
  }
  #endregion

  #region AttackUpWallEnter
  /// <summary>
  /// Starting the up-wall attack also applies an upward force from the current height.
  /// </summary>
  public virtual bool AttackUpWallEnter(bool upWall)
  {
   bool attack=false;
   if(Enabled &&!AttackReady())
   {
    if(upWall)
    {
     UpWall_Attack_Button=true;
     attack=true;
     characterCollider.AddUpForceWold(Character.position.y,2.2f,0.25f);
    }
    AttackStateSet();
    AttackStateIng();
   }
  return attack;
  }
  #endregion

  #region AttackStay
  /// <summary>
  /// Buffers follow-up presses only when the character's height equals GroundHeight exactly. The
  /// flags are consumed by the next AttackStay(bool) call.
  /// </summary>
  public virtual void AttackStay(bool normal,bool addNormal,bool addUp,bool addDown)
  {
   if(Enabled)
    if(Character.position.y==GroundHeight)
    {
     if(normal)
      Normal_Attack_Button=true;
     if(addNormal)
      Add_Attack_Button=true;
     if(addUp)
      Up_Attack_Button=true;
     if(addDown)
      Down_Attack_Button=true;
    } 
  }
  #endregion

  #region AttackStay
  /// <summary>
  /// Each call picks the chain set: unarmed uses IDs 3000/3100, and weapons use 7000–7200 for
  /// normal and 7300–7500 for add attacks. It steps the current chain, clears the flags, updates
  /// the probe, and returns false when the chain ends.
  /// </summary>
  public virtual bool AttackStay(bool ContinueButton)
  {
   bool _attack=true;
   NormalAttackPlayID=3000;
   AddNormalAttackPlayID=3100;
   _NormalAttack=NormalAttack;
   _AddNormalAttack=AddNormalAttack;
   // Overwrites any previous label, including a Special_* one, before the probe update relabels
   // it.
   attackMode.name="NoWeapon";
   if(HasWeapon)
   {
    switch(WeaponType)
    {
     case WeaponTypes.Long:
      NormalAttackPlayID=7000;
      AddNormalAttackPlayID=7300;
      _NormalAttack=Weapon_Long_NormalAttack;
      _AddNormalAttack=Weapon_Long_AddAttack;
     break;
     case WeaponTypes.Middle:
      NormalAttackPlayID=7100;
      AddNormalAttackPlayID=7400;
      _NormalAttack=Weapon_Middle_NormalAttack;
      _AddNormalAttack=Weapon_Middle_AddAttack;
     break;
     case WeaponTypes.Short:
      NormalAttackPlayID=7200;
      AddNormalAttackPlayID=7500;
      _NormalAttack=Weapon_Short_NormalAttack;
      _AddNormalAttack=Weapon_Short_AddAttack;
     break;
     default:
     break;
    }
   }
   if(Enabled)
   {
    AttackChange=false;
    // During the up-wall chain, the continue button arms a relaunch only when the playing
    // animation's playState[1].state is 1.
    if(UpWallAttackContinue)
     if(UpWallAttack.AnimList && UpWallAttack.AnimList.PlayingAnim)
      if(UpWallAttack.AnimList.PlayingAnim.Anim.playState[1].state==1)
      {
       if(ContinueButton)
        ContinueAttack=true;
      }
    switch(StateMode)
    {
     case AttackModes.Normal_Attack:
      if(!AttackAnimPlay(Normal_Attack_Button,_NormalAttack,NormalAttackPlayID,false))
       _attack=false;
     break;
     case AttackModes.Add_Normal_Attack:
      if(!AttackAnimPlay(Add_Attack_Button,_AddNormalAttack,AddNormalAttackPlayID,false))
       _attack=false;
     break;
     case AttackModes.Add_Up_Attack:
      if(!AttackAnimPlay(Up_Attack_Button,AddUpAttack,3200,false))
       _attack=false;
     break;
     case AttackModes.Add_Down_Attack:
      if(!AttackAnimPlay(Down_Attack_Button,AddDownAttack,3300,false))
       _attack=false;
     break;
     case AttackModes.Sprint_Attack:
      if(!AttackAnimPlay(Sprint_Attack_Button,SprintAttack,3400,false))
       _attack=false;
     break;
     case AttackModes.UpWall_Attack:
      if(!AttackAnimPlay(UpWall_Attack_Button,UpWallAttack,3500,true))
       _attack=false;
     break;
     default:
     break;
    }
    // While a step is playing, a new button press sets AttackMode, so the next AttackAnimPlay sees
    // a mode switch.
    if(AttackingState==AttackingStates.Ing)
     AttackStateSet();
    // Presses are not kept between calls; the caller must supply them again each time.
    Normal_Attack_Button=false;
    Add_Attack_Button=false;
    Up_Attack_Button=false;
    Down_Attack_Button=false;
    Sprint_Attack_Button=false;
    UpWall_Attack_Button=false;
    MessageSendControl();
    if(!_attack)
     AttackExitEvent.Invoke();
   }
   return _attack;
  }
  #endregion

  #region AttackUpdate
  /// <summary>
  /// Updates only the probe, without stepping any chain.
  /// </summary>
  public virtual void AttackUpdate()
  {
   MessageSendControl();
  }
  #endregion

  #region MessageSendControl
  public virtual void MessageSendControl()
  {
   if(MessageSend)
    AttackMenssageSet();
  }
  #endregion

  #region AttackReset
  /// <summary>
  /// Returns to idle but leaves AttackMode, StateMode and the animations themselves untouched.
  /// </summary>
  public virtual void AttackReset()
  {
   AttackingState=AttackingStates.None;
   Normal_Attack_Button=false;
   Add_Attack_Button=false;
   Up_Attack_Button=false;
   Down_Attack_Button=false;
   Sprint_Attack_Button=false;
   UpWall_Attack_Button=false;
   attackStatePlayID=0;
   ContinueAttack=false;
   AttackChange=false;
  }
  #endregion

  #region AttackMenssageSet
  /// <summary>
  /// Parks the probe and AttackPos at y = 500 first, so they stay there unless an active message
  /// moves them.
  /// </summary>
  public virtual void AttackMenssageSet()
  {
   MessageSend.position=Vector3.up*500;
   AttackPos=Vector3.up*500;
   switch (WeaponType)
   {
    case WeaponTypes.Long:
     // The weapon tip is pushed along the weapon bone's forward axis by 0.5, 0.4 or 0.1 for Long,
     // Middle or Short.
     WeaponPos=BoneTransform.WeaponT.position+BoneTransform.WeaponT.forward*0.5f;
    break;
    case WeaponTypes.Middle:
     WeaponPos=BoneTransform.WeaponT.position+BoneTransform.WeaponT.forward*0.4f;
    break;
    case WeaponTypes.Short:
     WeaponPos=BoneTransform.WeaponT.position+BoneTransform.WeaponT.forward*0.1f;
    break;
    default:
    break;
   }

   // Every message refreshes its limit; each active one moves the probe, so the last active
   // message wins.
   for(int i=0;i<CALMEVIO_Attack_Messages.Length;i++)
   {
    CALMEVIO_Attack_Messages[i].MessageLimitSet();
    if(CALMEVIO_Attack_Messages[i].MessageLimit.state==1)
    {
     MessageSend.position=CALMEVIO_Attack_Messages[i].CALMEVIOAttackMessage(
      Character,
      BoneTransform.HeadT,
      BoneTransform.Hand_LT,BoneTransform.Fore_LT,BoneTransform.Upper_LT,
      BoneTransform.Hand_RT,BoneTransform.Fore_RT,BoneTransform.Upper_RT,
      BoneTransform.Foot_LT,BoneTransform.Calf_LT,BoneTransform.Thigh_LT,
      BoneTransform.Foot_RT,BoneTransform.Calf_RT,BoneTransform.Thigh_RT,
      WeaponPos);
     AttackPos=MessageSend.position;
     if(attackMode.name!="Special_Normal"&&
     attackMode.name!="Special_1"&&
     attackMode.name!="Special_3"&&
     attackMode.name!="Special_4"&&
     attackMode.name!="Special_5"&&
     attackMode.name!="Special_10")
     {
      attackMode.name="NoWeapon";
      if(CALMEVIO_Attack_Messages[i].Bone==Bones.Weapon)
       switch (WeaponType)
       {
        case WeaponTypes.Long:
         attackMode.name="LongWeapon";
        break;
        case WeaponTypes.Middle:
         attackMode.name="MiddleWeapon";
        break;
        case WeaponTypes.Short:
         attackMode.name="ShortWeapon";
        break;
        default:
        break;
       }
     }
    }
   }

   // On a hit with a relaunch armed, the up force is reset and reapplied and the up-wall list is
   // stopped. The armed relaunch is dropped once the animation is no longer playing.
   if(UpWallAttack.AnimList && UpWallAttack.AnimList.PlayingAnim)
   {
    if(MessageSend.name=="Beatened")
     if(ContinueAttack)
     {
      characterCollider.ResetUpForceWold();
      characterCollider.AddUpForceWold(Character.position.y,2.2f,0.2f);
     ContinueAttack=false;
     UpWallAttack.AnimList.Stop();
     }
    if(UpWallAttack.AnimList.PlayingAnim.Anim.playing!=1)
     ContinueAttack=false;
   }
   
   // A hit raises AttackSuccessEvent, which includes the subscribed quick interactions, and counts
   // a sky attack when above GroundHeight.
   if(MessageSend.name=="Beatened")
   {
    AttackSuccessEvent.Invoke();
    if(Character.position.y>GroundHeight)
     characterData.Achievement.SkyAttackTimes++;
   }
   // Under a Special_* label the "Beatened" name is not reset here.
   if(attackMode.name!="Special_Normal"&&
attackMode.name!="Special_1"&&
attackMode.name!="Special_3"&&
attackMode.name!="Special_4"&&
attackMode.name!="Special_5"&&
attackMode.name!="Special_10")
    if(MessageSend.name=="Beatened")
     MessageSend.name="MessageSend";
   
   if(MessageSend.name=="Miss")
   {
    MessageSend.name="MessageSend";
    AttackMissEvent.Invoke();
   }

   // Runs last, so while a message is active the probe is named after its BeatenMode hash text
   // rather than "MessageSend".
   for(int i=0;i<CALMEVIO_Attack_Messages.Length;i++)
    if(CALMEVIO_Attack_Messages[i].MessageLimit.state==1)
     MessageSend.name=CALMEVIO_Attack_Messages[i].BeatenMode.GetHashCode().ToString();
  }
  #endregion

  #region OnDrawGizmosSelected
  /// <summary>
  /// Editor-only skeleton preview: 0.02 spheres at assigned bones, limb lines, and head lines to
  /// the forearms and calves, skipping missing bones.
  /// </summary>
  public virtual void OnDrawGizmosSelected()
  {
   Gizmos.color=Color.gray;
   if(BoneTransform.HeadT)
   {
    Gizmos.DrawWireSphere(BoneTransform.HeadT.position,0.02f);
    if(BoneTransform.Fore_LT)
     Gizmos.DrawLine(BoneTransform.Fore_LT.position,BoneTransform.HeadT.position);
    if(BoneTransform.Fore_RT)
     Gizmos.DrawLine(BoneTransform.Fore_RT.position,BoneTransform.HeadT.position);
    if(BoneTransform.Calf_LT)
     Gizmos.DrawLine(BoneTransform.Calf_LT.position,BoneTransform.HeadT.position);
    if(BoneTransform.Calf_RT)
     Gizmos.DrawLine(BoneTransform.Calf_RT.position,BoneTransform.HeadT.position);
   }
   if(BoneTransform.Hand_LT)
   {
    Gizmos.DrawWireSphere(BoneTransform.Hand_LT.position,0.02f);
    if(BoneTransform.Fore_LT)
     Gizmos.DrawLine(BoneTransform.Fore_LT.position,BoneTransform.Hand_LT.position);
   }
   if(BoneTransform.Fore_LT)
    Gizmos.DrawWireSphere(BoneTransform.Fore_LT.position,0.02f);
   if(BoneTransform.Hand_RT)
   {
    Gizmos.DrawWireSphere(BoneTransform.Hand_RT.position,0.02f);
    if(BoneTransform.Fore_RT)
     Gizmos.DrawLine(BoneTransform.Fore_RT.position,BoneTransform.Hand_RT.position);
   }
   if(BoneTransform.Fore_RT)
    Gizmos.DrawWireSphere(BoneTransform.Fore_RT.position,0.02f);
   if(BoneTransform.Foot_LT)
   {
    Gizmos.DrawWireSphere(BoneTransform.Foot_LT.position,0.02f);
    if(BoneTransform.Calf_LT)
     Gizmos.DrawLine(BoneTransform.Calf_LT.position,BoneTransform.Foot_LT.position);
   }
   if(BoneTransform.Calf_LT)
    Gizmos.DrawWireSphere(BoneTransform.Calf_LT.position,0.02f);
   if(BoneTransform.Foot_RT)
   {
    Gizmos.DrawWireSphere(BoneTransform.Foot_RT.position,0.02f);
    if(BoneTransform.Calf_RT)
     Gizmos.DrawLine(BoneTransform.Calf_RT.position,BoneTransform.Foot_RT.position);
   }
   if(BoneTransform.Calf_RT)
    Gizmos.DrawWireSphere(BoneTransform.Calf_RT.position,0.02f);
  }
  #endregion
 
 #endregion
#endregion
}
