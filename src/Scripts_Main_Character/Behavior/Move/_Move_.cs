/*
 * Moves the character each frame through its CharacterController and picks animation ids for that
 * movement. MoveEnter and the first MoveStay choose a MainMoveStates value in Do from the stick,
 * the sprint button and wall contact. SprintStay, the second MoveStay and UpWallStay then turn the
 * root transform toward a camera-relative facing point, move it, and write PlayID and PlaySpeed.
 * The run and sprint stay methods return false on the call where their input is released. Start
 * must run first, since it fills CALMEVIO_Moves and characterCollider and sets Enabled_UpWall from
 * the character's weight.
 */
using System;
using UnityEngine;

//【添加行为】
//角色移动MonoBehaviour:UrbanReignSystem——>_Move|角色移动组件
//获取移动动画的AnimationList组件,CALMEVIO_Move脚本 -> CALMEVIO_CharacterCollider脚本



[Serializable]
[AddComponentMenu("UrbanReignSystem/Character/Behaviors/_Move")]
public class _Move : MonoBehaviour
{
	/// <summary>
	/// Animation id written by the stay methods: 2000 for a stick value above 0 and below 0.5, 2001
	/// at 0.5 or more, 2002 while sprint is held, 2003 for the wall climb, and 2004 or 2005 for the
	/// locked strafe axes.
	/// </summary>
	public int PlayID;
	/// <summary>
	/// Only LockedMove writes this, as +1 or -1, to give the direction along the axis chosen by
	/// PlayID 2004 or 2005.
	/// </summary>
	public float PlaySpeed;
	/// <summary>
	/// Start overwrites this for the two weight strings it checks; UpWallStay does nothing while it
	/// is false.
	/// </summary>
	public bool Enabled_UpWall=true;
	
	public	Transform character;
	public	CharacterController characterController;
	public MoveStates MoveState;
	public MainMoveStates Do;
	public Transform FollowCamera;
	public float MoveSpeed = 5;
	public float SprintSpeed=8;
	public float LockMoveSpeed=4.5f;
	public float RotSpeed=10;
	
	
	private Vector3 CamF,CamR,FacePoint;
	private Vector3 PosTemp;
	private Quaternion RotTemp;
	/// <summary>
	/// MoveDirection is a local-space direction; _MoveDirection is the world-space vector passed to
	/// characterController.Move.
	/// </summary>
	private Vector3 MoveDirection = Vector3.zero,_MoveDirection = Vector3.zero;
	/// <summary>
	/// Largest absolute stick axis, not the vector length, so a diagonal of (0.7, 0.7) gives 0.7.
	/// </summary>
	private float KeySpeed;
	
	public AnimationList AnimList;		//动画列表
	private int MoveLength;

	private float dot;
	private Vector3 TargetPos;
	private Vector3 LockLookAt;
	private Vector3 _TargetPos;
	private Quaternion Rotations;
	
	//【upWall】
	private CALMEVIO_CharacterCollider characterCollider;
	/// <summary>
	/// The Ready flags latch a button press during the waiting phase of the climb animation;
	/// UpWallStay turns each latch into its Can flag for one call in the next phase.
	/// </summary>
	public bool ReadyAttack = false;
	public bool CanAttack = false;
	public bool ReadyInteract = false;
	public bool CanInteract = false;

	//Move_MPs
	public CALMEVIO_Move[]CALMEVIO_Moves;

	[ContextMenu("SetAnimName")]
	public virtual void SetAnimName(){
		if (AnimList){
			AnimList.gameObject.name="Move_List";
        }	
	}
	/// <summary>
	/// MonoBehaviour.Reset runs when the component is added or reset in the editor; it expects the
	/// CharacterController on the root and searches the root's children for the collider.
	/// </summary>
	public virtual void Reset(){
		GetChildAnimList();
		character = transform.root;
		characterController = (CharacterController)character.gameObject.GetComponent(typeof(CharacterController));
		characterCollider=(CALMEVIO_CharacterCollider)character.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider));		
	}
			
    [ContextMenu("GetChildAnimList")]
	public virtual void GetChildAnimList()=>
			AnimList=(AnimationList)gameObject.GetComponentInChildren(typeof(AnimationList));

	public virtual void Start()
	{		
		// Gathers every CALMEVIO_Move under the root so that MoveLateUpdate can poll them each
		// frame.
		Component[]CALMEVIO_move=transform.root.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Move));
		CALMEVIO_Moves=new CALMEVIO_Move[CALMEVIO_move.Length];
		for (int i = 0; i < CALMEVIO_Moves.Length; i++) CALMEVIO_Moves[i] =CALMEVIO_move[i] as CALMEVIO_Move;
		MoveLength=AnimList.AllCALMEVIO_Anims.Length;
		characterCollider=(CALMEVIO_CharacterCollider)transform.root.gameObject.GetComponentInChildren(typeof(CALMEVIO_CharacterCollider));
		
		CharacterSummary characterSummary=(CharacterSummary)transform.root.GetComponent(typeof(CharacterSummary));
		// The first weight string enables wall climbing and the second disables it; any other
		// value keeps the inspector setting.
		if(characterSummary.GetWeight()=="标准") Enabled_UpWall=true;
		if(characterSummary.GetWeight()=="强壮") Enabled_UpWall=false;
	}
	/// <summary>
	/// Sprint takes priority over the stick; when neither is active it returns false and leaves Do
	/// unchanged.
	/// </summary>
	public virtual bool MoveEnter(Vector2 MoveKey,bool SprintButton)
	{
		bool thisEnter=false;
		if(SprintButton)
		{
			thisEnter=true;
			Do=MainMoveStates.Sprint;
			return thisEnter;
		}
		if(MoveKey!=Vector2.zero)
		{
			thisEnter=true;
			Do=MainMoveStates.Run;
		}
		return thisEnter;
	}
	
	/// <summary>
	/// While sprint is held, wall contact picks UpWall and otherwise Sprint. Without sprint, Run is
	/// picked only off the wall with the stick moved; in every other case Do is left as it was.
	/// </summary>
	public virtual void MoveStay(Vector2 MoveKey, bool SprintButton,bool HitWall)
	{
		if(SprintButton)
		{
			if(HitWall) Do=MainMoveStates.UpWall;
			else Do=MainMoveStates.Sprint;
			return;
		}

		if(!HitWall && MoveKey!=Vector2.zero) Do=MainMoveStates.Run;
	}
	
	
	public virtual bool MoveStay(Vector2 MoveKey, bool CanMove, bool CanRot, bool Locked, Vector3 Target)
	{
		bool thisStay=true;
		MoveDirection = Vector3.zero;_MoveDirection = Vector3.zero;
		KeySpeed=Mathf.Max (Mathf.Abs(MoveKey.x),Mathf.Abs(MoveKey.y));
		
		if(MoveState==MoveStates.none && KeySpeed>0) MoveState=MoveStates.ready;
		if(KeySpeed>0) MoveState=MoveStates.moving;
		
		// Only the call where the stick goes from moving to idle returns false. The next line then
		// sets MoveState to none, so after any idle call it ends as none.
		if(MoveState==MoveStates.moving && KeySpeed==0) 
		{	
			MoveState=MoveStates.stop;
			thisStay=false;	
		}
		
		if(KeySpeed==0) MoveState=MoveStates.none;
		
		if (CanRot&&KeySpeed>0)
		{
			if(FollowCamera){
				// Camera axes are flattened onto the ground plane so camera pitch does not tilt
				// the facing point. The key's x scales camera forward and y scales camera right;
				// for example, MoveKey (1,0) puts FacePoint one unit ahead of the character along
				// the camera's view.
				CamF=new Vector3(FollowCamera.forward.x,0,FollowCamera.forward.z).normalized;
				CamR=new Vector3(FollowCamera.right.x,0,FollowCamera.right.z).normalized;
				FacePoint=character.position+CamF*MoveKey.x+CamR*MoveKey.y;}
			else FacePoint=new  Vector3(MoveKey.x,0,MoveKey.y)+character.position;
			
			if(Locked)
			{
				LockedMove(Target,MoveKey,FacePoint);
				// The locked direction points at the input and has length 0.1*LockMoveSpeed, so
				// 4.5 gives 0.45, and the Move call below turns that into 0.45*5 = 2.25 units per
				// second, with the stick magnitude ignored while locked.
				_MoveDirection=(FacePoint-character.position).normalized*0.1f*LockMoveSpeed;
			}
			else
			{
				PosTemp=FacePoint-character.position;
				// LookRotation is skipped for a zero vector, so RotTemp keeps the previous facing.
				if(PosTemp!=Vector3.zero)RotTemp=Quaternion.LookRotation(PosTemp);
				
				// The turn rate scales with stick strength: for RotSpeed 10, a frame of 0.016 s
				// and a stick value of 0.5, the slerp factor is 0.08.
				character.rotation=Quaternion.Slerp(character.rotation,RotTemp,RotSpeed*Time.deltaTime*KeySpeed);
				// Movement follows the character's own forward rather than the input, so the path
				// curves while the slerp is still turning.
				MoveDirection=Vector3.forward;
				_MoveDirection=character.TransformDirection(MoveDirection);
			}
		}
		
		if (CanMove&&characterController!=null&&KeySpeed>0)
			characterController.Move(_MoveDirection*MoveSpeed*Time.deltaTime*(Locked?1:KeySpeed));
			
		// While locked, LockedMove sets PlayID instead.
		if (!Locked)
		{
			if(KeySpeed > 0 && KeySpeed < 0.5f) PlayID=2000;
			if (KeySpeed >= 0.5f) PlayID=2001;
		}
		return thisStay;
	}
	
	public virtual void MoveExit()
	{
		CanAttack=false;
		CanInteract=false;
	}
	public virtual void MoveReset()
	{
		CanAttack=false;
		CanInteract=false;
	}
	
	/// <summary>
	/// Sprint state follows whether animation 2 is playing. The call where sprint is released after
	/// moving returns false.
	/// </summary>
	public virtual bool SprintStay(Vector2 MoveKey, bool Sprint_Button, bool CanMove, bool CanRot, bool Locked, Vector3 Target)
	{
		bool thisStay=true;
		
		MoveDirection = Vector3.forward;
		_MoveDirection = Vector3.zero;
		
		if(AnimList.AllCALMEVIO_Anims[2].Anim.Anim.playing==0 && Sprint_Button)
			MoveState=MoveStates.ready; 
		if(AnimList.AllCALMEVIO_Anims[2].Anim.Anim.playing>0 && Sprint_Button)
			MoveState=MoveStates.moving;
		
		if(MoveState==MoveStates.moving && !Sprint_Button) {MoveState=MoveStates.stop;thisStay=false;}
		
		if(!Sprint_Button) MoveState=MoveStates.none;
		
		if(CanRot&&MoveKey!=Vector2.zero)
		{
			if(FollowCamera){
				CamF=new Vector3(FollowCamera.forward.x,0,FollowCamera.forward.z).normalized;
				CamR=new Vector3(FollowCamera.right.x,0,FollowCamera.right.z).normalized;
				FacePoint=character.position+CamF*MoveKey.x+CamR*MoveKey.y;}
			else FacePoint=new  Vector3(MoveKey.x,0,MoveKey.y)+character.position;
		
			PosTemp=FacePoint-character.position;
			if(PosTemp!=Vector3.zero)RotTemp=Quaternion.LookRotation(PosTemp);

			// Sprint turning runs at half of RotSpeed and ignores how far the stick is pushed.
			character.rotation=Quaternion.Slerp(character.rotation,RotTemp,RotSpeed*Time.deltaTime*0.5f);
		}
		if(CanMove&&characterController!=null)
		{
			if(Sprint_Button)
			{
				_MoveDirection=character.TransformDirection (MoveDirection);				
				characterController.Move(_MoveDirection*SprintSpeed*Time.deltaTime);
				// While locked with the stick idle, the character is turned toward Target with a
				// smoothing of 10 during the first phase of animation 2.
				if(Locked && MoveKey==Vector2.zero && AnimList.AllCALMEVIO_Anims[2].Anim.Anim.playState[0].state==AnimationState.State.Playing)
					CALMEVIO_Character.RotateTo(character,Target,10,CALMEVIO_Character.CharacterSides.Forward,true);
				
			}
		}
		if(Sprint_Button) PlayID=2002;
		return thisStay;
	}
	

	
	/// <summary>
	/// Turns the character to face the input point, the point mirrored behind it, or the target,
	/// and picks a strafe animation from where the input lies relative to the character.
	/// </summary>
	public virtual void LockedMove(Vector3 Target,Vector2 MoveKey,Vector3 Dir)
	{
		if(MoveKey!=Vector2.zero)
		{
			dot=Vector3.Dot((Dir-character.position).normalized,(Target-character.position).normalized);

		// A dot above 0.5 means the input lies within 60° of the target direction, so the
		// character faces the input. Below -0.5 (beyond 120°) it faces the point mirrored through
		// itself. Otherwise it keeps facing the target, so input at a right angle to the target
		// gives a sideways strafe.
		if(dot>0.5)TargetPos=Dir;			//0°偏差角度
		else if(dot<-0.5)TargetPos=character.position*2-Dir;	//180°偏差角度
		else TargetPos=Target;
		
		_TargetPos=TargetPos-character.position;
		Rotations=Quaternion.LookRotation (_TargetPos);
		character.rotation=Quaternion.Slerp(character.rotation,Rotations,Time.deltaTime*5);
		
		// The local rotation quaternion's z and then x components are zeroed, each written back
		// before the next read, to keep only the yaw.
		Quaternion localRot=character.localRotation;
		localRot.z=0;
		character.localRotation=localRot;
		localRot=character.localRotation;
		localRot.x=0;
		character.localRotation=localRot;

		// The input in the character's local frame has x as sideways and z as forward. With |z| ≤
		// 0.5 the sideways id 2005 is used with the sign of x; otherwise 2004 is used with the
		// sign of z. A local input of (1, 0, 0) gives 2005 at speed 1.
		LockLookAt=character.InverseTransformDirection (Dir.x-character.position.x,0,Dir.z-character.position.z);
		if(LockLookAt.x>0 && LockLookAt.z<=0.5 && LockLookAt.z>=-0.5)
			{PlayID=2005;PlaySpeed=1;}
		if(LockLookAt.x<0 && LockLookAt.z<=0.5 && LockLookAt.z>=-0.5)
			{PlayID=2005;PlaySpeed=-1;}
		if(LockLookAt.z>0.5)
			{PlayID=2004;PlaySpeed=1;}
		if(LockLookAt.z<-0.5)
			{PlayID=2004;PlaySpeed=-1;}
		}
		
	}

	/// <summary>
	/// Returns false when the current animation's playing value is 2, or when animation 3 has
	/// started and the collider reports grounded.
	/// </summary>
	public virtual bool UpWallStay(bool act,bool interact)
	{
		bool thisStay=true;
		if(Enabled_UpWall)
		{
			// 2003 is requested only while neither animation 3 nor 4 is playing, so the climb does
			// not restart in the middle.
			if(AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playing==0 && AnimList.AllCALMEVIO_Anims[4].Anim.Anim.playing==0)
			PlayID=2003;
		
			if (AnimList.PlayingAnim){
				if(AnimList.PlayingAnim.Anim.playing==2)thisStay=false;}
		

			if (AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playState[0].state >0 && characterCollider.GroundState==GroundStates.grounded)thisStay=false;
		
			// Clearing CanAttack on every call means it is true only on the call where phase 2
			// finds the ready latch set, because that same step clears the latch.
			CanAttack=false;
			if(AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playState[1].state==AnimationState.State.Playing)// state:0=>未播放 1=>等待中 2=>播放完成
			{if(act && !ReadyAttack) ReadyAttack=true;}
			if(AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playState[2].state==AnimationState.State.Playing && ReadyAttack)
			{ReadyAttack=false;CanAttack=true;}
			
			CanInteract=false;
			if(AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playState[1].state==AnimationState.State.Playing)// state:0=>未播放 1=>等待中 2=>播放完成
			{if(interact && !ReadyInteract) ReadyInteract=true;}
			if(AnimList.AllCALMEVIO_Anims[3].Anim.Anim.playState[2].state==AnimationState.State.Playing && ReadyInteract)
			{ReadyInteract=false;CanInteract=true;}
		}
		return thisStay;
		
	}
	
	public virtual void Ready()  => Debug.Log("Move_Ready");
	public virtual void Moving() => Debug.Log("Move_Moving");
	public virtual void Stop()   => Debug.Log("Move_Stop");

	/// <summary>
	/// Each CALMEVIO_Move that returns 1 adds its own pull, toward TargetSort when its Sort flag is
	/// set and toward Target otherwise.
	/// </summary>
	public virtual void MoveLateUpdate(Vector3 Target,Vector3 TargetSort)
	{
		if(CALMEVIO_Moves.Length>0)
			for (int i = 0; i < CALMEVIO_Moves.Length; i++) if(CALMEVIO_Moves[i].CALMEVIOMove()==1)
			if(CALMEVIO_Moves[i].Sort) SampleMove(TargetSort,CALMEVIO_Moves[i].Speed);
			else SampleMove(Target,CALMEVIO_Moves[i].Speed);
	}
	Vector3 TempDir;
	float l;
	/// <summary>
	/// Beyond 2 units the step uses a unit direction. Within 2 units it uses the raw offset: at 3
	/// units the step is Speed*dt, but at 1.5 units it is 1.5*Speed*dt.
	/// </summary>
	public virtual void SampleMove(Vector3 Target,float Speed)
	{
		TempDir=Target-character.position;
		l=TempDir.magnitude;
		if(l>2)TempDir=TempDir.normalized;
		characterController.Move(TempDir*Time.deltaTime*Speed);
	}
	
	public virtual void Main(){}
}
