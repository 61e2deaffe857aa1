/*
 * Moves a dropped weapon by hand every frame instead of with physics. While Enabled it applies a
 * timed push along ForceDirection, a temporary lift toward a height, a curve-scaled fall down to
 * GroundHeight, and a spin of its child model while airborne. While disabled, its collider is off
 * and its motion state is cleared. When a Player- or Enemy-tagged object touches it, the weapon is
 * launched toward that character through SetForce and SetUpForceWold. The GameObject's name is
 * also read as state: while it is "Beatened", the next push step bounces the weapon through
 * TurnOver.
 */
using UnityEngine;
[System.Serializable]

public class CALMEVIO_WeaponCollider : MonoBehaviour
{

	/// <summary>
	/// When false, Update turns the collider off and calls WeaponReset every frame.
	/// </summary>
	public  bool Enabled =true ;

   private    Transform WeaponBillboard;
   
  private Transform Weapon;
    

	public  float WeaponLength = 0.5f;

	public  float ForceSpeed = 15;
	/// <summary>
	/// Sampled with ForceTimes, which runs from 0 to 1 over a push, so the default curve fades the
	/// push from full strength to none.
	/// </summary>
	public  AnimationCurve ForceCurve= new AnimationCurve(new Keyframe[2]{	new Keyframe(0, 1),new Keyframe(1, 0)});
	private float ForceValue;

	[HideInInspector]
	public 	Vector3 ForceDirection;
	[HideInInspector]
	public 	float _ForceTime;
	/// <summary>
	/// Holds 1/t so that ForceTimes reaches 1 when a push of t seconds ends: with t of 1.5 it grows
	/// by about 0.667 per second.
	/// </summary>
	private float __ForceTimes;
	private float ForceTimes;
	private Vector3 Dir_Old;
	private Vector3 Dir_New;

	public moveDir MoveDir;
	
	private float UpHeight;
	private float UpSpeed;
	private	float UpTime;

	private	bool CanTurnOver;

	public float GroundHeight;
	public float SkyHeight= 3;
	public GroundStates GroundState;
	/// <summary>
	/// Maps fall time in seconds to a fall-speed multiplier. The default rises from 0 to 1 over the
	/// first second, so each fall starts slowly.
	/// </summary>
	public AnimationCurve DownCurve = new AnimationCurve(new Keyframe[2]{	new Keyframe(0, 0),new Keyframe(1, 1)});
	public float DownSpeed= 6;
	float _DownSpeed;
	/// <summary>
	/// h1 and h2 hold this frame's and the previous frame's height, and comparing them classifies
	/// the motion as down, sky or up.
	/// </summary>
	float h1;
	float h2;
	float DownTime;
	private bool IfRotation;

	public  Transform WeaponChild;
    public CALMEVIO_WeaponTrail WeaponEffect;
	private Quaternion childRot;
	public weaponRotDirections WeaponRotDirection 
	;
	public float RotSpeed = 20;

	private Transform Attacker;
	private Transform Beatener;
	public Vector3 HandPos = new Vector3(0,0,0.3f); 

	public WeaponTypes WeaponType;
	public virtual void  Reset (){
			// Puts the weapon on layer 12 and finds its trail when the component is added or reset
			// in the editor.
			gameObject.layer =12;
            WeaponEffect = GetComponentInChildren(typeof(CALMEVIO_WeaponTrail)) as CALMEVIO_WeaponTrail;
	}

	public virtual void Start (){
		Weapon = transform;
		// The spin model's starting rotation is captured once here and restored whenever the
		// weapon is not spinning or is reset.
		childRot =  WeaponChild.localRotation;
        if (!WeaponEffect) WeaponEffect = GetComponentInChildren(typeof(CALMEVIO_WeaponTrail)) as CALMEVIO_WeaponTrail;
        #region  克隆武器图标
        Object[] finds = Resources.LoadAll("Game_UI", typeof(Transform));
        // Each weapon gets its own clone of the first Transform found under Resources "Game_UI" as
        // its floating icon.
        WeaponBillboard = finds[0] as Transform;
        WeaponBillboard = (Instantiate(WeaponBillboard.gameObject) as GameObject).transform;
        #endregion
    }
    public virtual void Update (){
        //在天上时
        Vector3 W_pos = WeaponBillboard.position;
        // The icon is parked at height 500 first each frame. Only the grounded branch below brings
        // it back, so it shows only while the weapon is enabled and lying on the ground.
        W_pos.y = 500;
        WeaponBillboard.position = W_pos;

        //武器外观开关
		if(Enabled)
        {
			if(!collider.enabled)collider.enabled = true;
			WeaponForce();
			WeaponGravity();
			WeaponRotation();
            //显示图标
            if(GroundState == GroundStates.grounded) 
			WeaponBillboard.position = Weapon.position + Vector3.up * (Mathf.PingPong(Time.time, .3f) + .5f);
        }
        else
        {
			if(collider.enabled)collider.enabled = false;
			WeaponReset();
		}  
	}

	public virtual void WeaponForce (){
	
		if(_ForceTime>0)
		{
			
			_ForceTime -= Time.deltaTime ;
			ForceTimes += Time.deltaTime * __ForceTimes;

			switch(MoveDir)
			{
				
				case  moveDir.Forward :
					// Forward follows the full ForceDirection, including its vertical part. Free
					// drops the y part and turns the spin on.
					transform.Translate(ForceDirection*Time.deltaTime*ForceCurve.Evaluate(ForceTimes)*ForceValue,Space.World);

					break;
				
				case  moveDir.Free :
					transform.position = transform.position + new Vector3(ForceDirection.x,0,ForceDirection.z)*Time.deltaTime*ForceCurve.Evaluate(ForceTimes)*ForceValue;
					IfRotation =true;
					break;
			}
			
			if(Weapon.name =="Beatened")
			{
				// TurnOver uses the weapon position minus this point as the normal, which works
				// out to the flat direction from the struck character back toward the attacker.
				TurnOver(new Vector3(Beatener.position.x,0,Beatener.position.z)-new Vector3(Attacker.position.x,0,Attacker.position.z)+new Vector3(Weapon.position.x,0,Weapon.position.z));
				Weapon.name ="Weapon";
			}
		}
		else
		{
			
			_ForceTime = 0;
			ForceTimes = 0;
			Weapon.name ="Weapon";
		}
		
		if(UpTime>0)
		{
			UpTime -= Time.deltaTime;
		
	    // Each frame moves a fraction of deltaTime times UpSpeed toward UpHeight, about 1/6 of the
	    // gap at speed 10 and 60 fps. WeaponGravity still pulls it down afterward in the same
	    // frame.
	    float h = Mathf.Lerp(Weapon.position.y,UpHeight,Time.deltaTime*UpSpeed);
		Weapon.position = new Vector3(Weapon.position.x,h,Weapon.position.z);
		}
	}

	public virtual void SetForce(float f,float t,bool useDir,bool ifFree){
		
		ForceValue = f;
		_ForceTime = t;
		__ForceTimes = 1/t;

		// Pitch and roll are cleared so that forward is horizontal before Dir_Old is captured from
		// it.
		Weapon.eulerAngles = new Vector3 (0,Weapon.eulerAngles.y,0); 
		
		CanTurnOver = false;
		// Only pushes with useDir record Dir_Old and allow a later bounce in TurnOver.
		if(useDir){
			
			Dir_Old = Weapon.forward;
			CanTurnOver = true;
		}

		MoveDir = moveDir.Forward;
		if(ifFree)MoveDir = moveDir.Free;
	}
	
	/// <summary>
	/// The default push uses ForceSpeed for one second in Forward mode, can be bounced, and does
	/// not spin.
	/// </summary>
	public virtual void SetForce(){
		
			_ForceTime = 0;
			ForceTimes = 0;
			SetForce(ForceSpeed,1,true,false);
			
			IfRotation = false;
		}
	public virtual void SetUpForceWold (float Newh,float s,float t){
		UpHeight = Newh;
		UpSpeed = s;
		UpTime  = t;
		IfRotation = true;
	}
	public virtual void  TurnOver (Vector3 pointNormal){
		
		if(CanTurnOver)
		{
			_ForceTime = 0;
			ForceTimes = 0;
			
			// The bounce reflects the stored push direction about the horizontal normal. The new
			// push passes useDir false, which clears CanTurnOver, so one push bounces at most
			// once.
			Dir_New = Vector3.Reflect(Dir_Old,(new Vector3(Weapon.position.x,0,Weapon.position.z)- pointNormal).normalized);

			if(Dir_New!=Vector3.zero)
			{
				
				ForceDirection =  new Vector3(Dir_New.x,0,Dir_New.z);
				
				Weapon.rotation = Quaternion.LookRotation(ForceDirection);
			
				SetForce(3,1.5f,false,true);
				SetUpForceWold(2.5f,10,.3f);
				
		
			}
		}
	}
	public virtual void WeaponGravity (){
        if (WeaponEffect) WeaponEffect.Open = false;
		// The fall step uses _DownSpeed sampled from DownCurve on the previous frame, times
		// DownSpeed.
		if(Weapon.position.y>GroundHeight){
			
			float h = Weapon.position.y  - Time.deltaTime*_DownSpeed*DownSpeed;
			Weapon.position = new Vector3(Weapon.position.x,h,Weapon.position.z);
			
			h1 = Weapon.position.y;
			
			// DownTime grows by two frame times while the height falls or holds. It resets to 0
			// while the weapon rises, so the fall ramps up again after every lift.
			DownTime += Time.deltaTime;
			if(h1 < h2){
				DownTime += Time.deltaTime;
				GroundState =GroundStates.down;
			}
			if(h1 == h2){
				
				DownTime +=Time.deltaTime;
				GroundState = GroundStates.sky;
			}
			if(h1 > h2){
				DownTime = 0;
				GroundState = GroundStates.up;
			}
			h2 = Weapon.position.y ;
			_DownSpeed  = DownCurve.Evaluate(DownTime);
		    if(WeaponEffect) WeaponEffect.Open = true;
        }
		else
		{
			
			// At or below GroundHeight the weapon is snapped to it, marked grounded, and its spin
			// stops.
			Weapon.position = new Vector3(Weapon.position.x,GroundHeight,Weapon.position.z);
			DownTime =0;
			GroundState =GroundStates.grounded;
			IfRotation =false;
		}
		
		if(Weapon.position.y >SkyHeight){
			Weapon.position = new Vector3(Weapon.position.x,SkyHeight,Weapon.position.z);

		}
	}

	public virtual void WeaponRotation (){
		
		if(IfRotation)
        {
			switch(WeaponRotDirection)
			{
				
				case weaponRotDirections.up :

					// Rotate is not scaled by deltaTime, so the spin is RotSpeed degrees per frame
					// about the child's local axis.
					WeaponChild.Rotate(Vector3.up*RotSpeed);
					break;
					
				case weaponRotDirections.forward :

					WeaponChild.Rotate(Vector3.forward*RotSpeed);
					break;
					
				case weaponRotDirections.right :
					
					WeaponChild.Rotate(Vector3.right*RotSpeed);
					break;
					
					
			}

			
		}else{
			
			WeaponChild.localRotation = childRot;
		}
	}

    public virtual void OnTriggerEnter (Collider other){
		//如果被武器击中
			if(other.tag =="Player"||other.tag =="Enemy")
			{
				Attacker = other.transform.root;
				Weapon.tag =  other.tag;
				Weapon.name = "3";
				
				_Target Target =  Attacker.gameObject.GetComponentInChildren(typeof(_Target)) as _Target;
				
				// ForceDirection aims at the character's bip point, and it is kept horizontal when
				// the character's head is at or above the weapon.
				Vector3 kill_point = Target.Target.bip.position - Weapon.position;
				ForceDirection = kill_point;
				if(Target.Target.head.position.y >=Weapon.position.y)ForceDirection.y = 0;
				ForceDirection = ForceDirection.normalized;
				kill_point.y = 0;
				if(kill_point!=Vector3.zero)
				Weapon.rotation =  Quaternion.LookRotation(kill_point);
				
				// A grounded weapon hops: a free push of 3 for one second plus a lift to 3. An
				// airborne one is lifted to 1.6, or jumped to 1.4 times the other object's height,
				// and then given the default push.
				if(GroundState == GroundStates.grounded){

					SetForce(3,1,false,true);
					SetUpForceWold(3,10,.3f);
				}else{

					
					if(Target.Target.head.position.y >=Weapon.position.y)
						SetUpForceWold(1.6f,15,.3f);
					else
						Weapon.position = new Vector3(Weapon.position.x,other.transform.position.y*1.4f,Weapon.position.z);
					
					SetForce();
				}

				// The weapon is then moved onto the attacker's x and z, keeping its height.
				Weapon.position = new Vector3(Attacker.position.x,Weapon.position.y,Weapon.position.z);
				Weapon.position = new Vector3(Weapon.position.x,Weapon.position.y,Attacker.position.z);
		}

			
			//被卡在武器冲刺时 检测到敌人，反弹敌人
			if(_ForceTime>0 && other.name =="Character")Beatener = other.transform.root;
	}
	public virtual void WeaponReset ()
    {
		// Clears push, lift, fall timer and spin, but leaves the position and GroundState as they
		// are.
		Weapon.name = "Weapon";
		ForceValue = 0;
		ForceTimes = 0;
		_ForceTime = 0;
		__ForceTimes = 0;
		UpHeight = 0;
		UpSpeed = 0;
		UpTime  = 0;
		IfRotation = false;
		DownTime = 0;

		WeaponChild.localRotation = childRot;
	}

    public virtual void OnDrawGizmosSelected()
    {
		Gizmos.color = Color.yellow; 
		Gizmos.DrawLine(transform.position,transform.forward*WeaponLength+transform.position);
		Gizmos.DrawLine(transform.position,-transform.up*GroundHeight+transform.position);
		Gizmos.DrawWireSphere(transform.position, 0.02f);
		// Marks the grip point by stepping back from the weapon along its local axes by HandPos.
		Gizmos.DrawWireSphere(transform.position-transform.forward*HandPos.z-transform.up*HandPos.y-transform.right*HandPos.x, 0.02f);
    }
}
