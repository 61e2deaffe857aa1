/*
 * Sizes a trigger capsule to a biped skeleton and drives the parent character through its
 * CharacterController. Each Update fits the capsule between the head and the farthest foot,
 * applies a cushioned fall toward GroundHeight, and plays out any timed push or lift. It then
 * polls the gravity components found under the root to decide whether gravity runs on the next
 * frame. Trigger contacts with colliders carrying this object's own name push the characters apart
 * and may reflect the current push and turn the character toward the contact. capsuleCollider must
 * be filled by Reset or the inspector before Start reads its radius.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Raised with the Transform of an entering trigger whose name matches this object's; Serializable
/// so listeners can be assigned in the inspector.
/// </summary>
[Serializable]
public class HitCharacterEvent : UnityEvent<Transform>{}


[AddComponentMenu("UrbanReignSystem/Character/CALMEVIO_CharacterCollider")]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class CALMEVIO_CharacterCollider: MonoBehaviour {//URS脚本

//碰撞判定功能
	public bool UpdateCollisionEnabled = true;
	public bool OnCollisionEnabled = true;
	/// <summary>
	/// GravityLimit overwrites this every Update, so a value set in the inspector does not last.
	/// </summary>
	public bool GravityEnabled = true;
	public bool ForceEnabled = true;
	public bool BounceEnabled = true;

	public Transform self;
	public CapsuleCollider capsuleCollider; //碰撞器友
	public Transform character; //角色
	public CharacterController characterController;
	public HitCharacterEvent HitCharacter;


	private Vector3 Direction;	
	public Transform head;
	public Transform Bip;
	public Transform footL;
	public Transform footR;

	private Vector3 FarFoot;
	private Vector3 newpos;
	private float DisL;
	private float DisR;
	float maxDis;
	Vector3 center;
	Vector3 _center;
	float height;
	private string _Name;
	private float Dis;

	private Vector3 dir;
	float dis;



//碰撞判定功能
	public float GroundHeight; //地面高度
	public float SkyHeight =2.5f; //角色高度，用于召唤技能物体,往天空发射拳头之类的

	public GroundStates GroundState; //状态

	/// <summary>
	/// The fall rate is _DownSpeed times DownSpeed, where _DownSpeed is the previous frame's
	/// DownTime in 0..1, so falling ramps from 0 up to 9.8 units per second.
	/// </summary>
	float DownSpeed = 9.8f; //气垫运算数值
	float _DownSpeed;
	float DownTime;

	/// <summary>
	/// h1 is this frame's height after the fall step and h2 the last frame's; comparing them sets
	/// GroundState.
	/// </summary>
	float h1;
	float h2;

//力量功能
    //力量曲线（本曲线控制速度变化，把直线变成弯曲，让一段时间内的速度不停的变化）
    public AnimationCurve ForceCurve = new AnimationCurve(new Keyframe(0,1),  new Keyframe(1,0));//撞击曲线
	float ForceValue;//力度大小
	Vector3 ForceDirection;//力度方向
	/// <summary>
	/// _ForceTime is the remaining push time in seconds; __ForceTimes is 1/t, the rate that
	/// advances ForceTimes from 0 to 1 across the push for sampling ForceCurve.
	/// </summary>
	public float _ForceTime; //时间
	float __ForceTimes;//全局秒表
	float ForceTimes;//秒表
	/// <summary>
	/// The lift height interpolates from Force_ChaHeight to Force_UpHeight as Force_UpTime counts
	/// down from Force_LimitTime.
	/// </summary>
	float Force_ChaHeight;//角色的上升高度
	float Force_UpHeight;//角色上升时的高度
	float Force_UpTime;//角色上升速度
	float Force_LimitTime;//上升时间限制



//物体碰撞
	/*
     CharacterBounceEnabled ==true 角色被马甲检测到的时候会发生撞击效果
     CharacterBounceEnabled !=true 角色被马甲检测到的时候不会发生撞击效果
    */
    public bool CharacterBounceEnabled = true; //启动物体碰撞

	Vector3 n;
	Vector3 p;
    /// <summary>
    /// The minimum remaining push time for a bounce to reflect ForceDirection; with less time left
    /// only the facing turn happens.
    /// </summary>
    public float decay;//撞击衰减

	public bool FaceForce = true;
	public FaceForceStates FaceForceState = FaceForceStates.V_Auto; //撞击角色的朝向

	/// <summary>
	/// Set by _Bounce and cleared when the push ends; while it is set, Force turns the character
	/// toward p each frame.
	/// </summary>
	private bool _BounceLerp;

    /*
    角色面对黑点的角度控制 FaceForceState枚举
    forward 永远面对向前
    back 永远面对向后

    left 永远面对向左
    right 永远面对向右

    H_Auto 横轴，智能判断左右面对方向（类似投骰子，上下左右随机抛球）不支持上下面对
    V_Auto 竖轴。智能判断上下面对方向（不支持左右判断） 如果触发角色被撞击的不期望的左右侧的时候自动，请使用此功能，让角色转身面对撞击物体
    Auto 智能判断支持所有方向+斜角面对**支持所有方向+斜角面对

    */

    Vector3 _normal; //撞穿传来的normal
    Vector3 _point; //撞穿传来的point

    public CALMEVIO_Gravity[] CALMEVIO_Gravitys; //引力限制槽


	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; it makes the capsule a
	/// kinematic trigger, looks up the bones and finds the parent controller.
	/// </summary>
	public virtual void Reset(){
		UpdateCollisionReset();
		CollisionReset();
	}

	/// <summary>
	/// Bones are found by exact name from the hierarchy root, and if any stays null UpdateCollision
	/// does nothing. Direction 2 lays the capsule along its local Z axis.
	/// </summary>
	public virtual void UpdateCollisionReset(){//把胶囊体设为触发器并获取角色骨骼
		self = transform;
		capsuleCollider = GetComponent<Collider>() as CapsuleCollider;
		capsuleCollider.isTrigger = true;
		capsuleCollider.direction = 2;
		capsuleCollider.radius = 0.4f;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = true;
		head = CALMEVIO_Character.GetBones(transform.root, "Bip001 HeadNub");
		Bip = CALMEVIO_Character.GetBones(transform.root, "Bip001");
		footL = CALMEVIO_Character.GetBones(transform.root, "Bip001 L Foot");
		footR = CALMEVIO_Character.GetBones(transform.root, "Bip001 R Foot");
	}

	public virtual void CollisionReset(){//获取角色和角色的CharacterController组件
		// The character is the direct parent; without a CharacterController the field stays null
		// and Update skips gravity and force.
		character = transform.parent;
		characterController = (CharacterController)character.gameObject.GetComponent(typeof(CharacterController));
	}

    //控制
    public virtual void Start(){
        self = transform;//物体自身的Transform
        _Name = transform.name;
        // Dis is the capsule diameter, the separation OnCollision tries to keep: 0.8 with the
        // default radius of 0.4.
        Dis = capsuleCollider.radius * 2;

        GravityStart(); //重力
    }

    /// <summary>
    /// Order matters: Gravity lowers the character before Force runs, so a lift overwrites the
    /// fallen height, and GravityLimit then sets GravityEnabled for the next frame.
    /// </summary>
    public virtual void Update(){
        if (UpdateCollisionEnabled)UpdateCollision(); //碰撞检测 （为对象间的碰撞检测指定碰撞体的形状）

        if(characterController){ //为下面函数提供角色的CharacterController组件
            Gravity(); //重力触发器
			Force(); //力量触发器
        }
        GravityLimit(CALMEVIO_Gravitys); //引力限制槽
    }

	//触发碰撞处理
	public virtual void OnTriggerEnter(Collider other)  {//角色触发碰撞enter
		// Matching is by name, so only colliders on objects named like this one count as
		// characters.
		if (other.name == transform.name)HitCharacter.Invoke(other.transform);
	}

	public virtual void OnTriggerStay(Collider other)  {//角色触发碰撞stay
		// Runs on every physics step while overlapping: separation first, then bounce.
		OnCollision(other);
		if(CharacterBounceEnabled)CharacterBounce(other); //角色碰撞
	}


    //碰撞检测 （自动测量角色模型的胸部高度，并且改变对应的胶囊震惊的长宽高和位置角度旋转
    public virtual void UpdateCollision() {
		// Snaps this object onto Bip and takes the Bip-to-head direction as the body axis. The
		// foot farther from the head is projected onto that axis; newpos is that projection,
		// center is the midpoint between head and newpos, and their distance is the height. A foot
		// 1.6 straight below the head along the axis gives height 1.6 and a center 0.8 below the
		// head.
		if(self && capsuleCollider && head && Bip && footL && footR){
			self.position = Bip.position; //自身transform的position为Bip骨骼的位置
			self.rotation = Bip.rotation; //transform的Rotation为Bip骨骼的的rotation

			Direction = (head.position - Bip.position).normalized;//方向归一化

			DisL = (head.position - footL.position).magnitude;//返回向量magnitude(长度)
			DisR = (head.position - footR.position).magnitude;
			maxDis = Mathf.Max(DisL, DisR); //获取最大值

			// On a tie the left foot is used.
			FarFoot = maxDis != DisL ? footR.position : footL.position; //左右脚不同的位置 谁的位置离头部的远? footR : footL
			newpos = Vector3.Project(FarFoot - head.position, Direction) + head.position; //脚部位置往头部方向的位置
			center = Vector3.Project(FarFoot - head.position,Direction) * 0.5f +head.position; //获取平均坐标

			// The center is converted into Bip's frame because the collider center is local and
			// this object was just aligned to Bip.
			_center = Bip.InverseTransformPoint (center); //平均坐标的反方向变为新的vector3坐标
			height = Vector3.Distance(newpos,head.position); //传入坐标两点之间的距离 获得高度
			capsuleCollider.center = _center; //gameObject碰撞球路的中心位置为_center
			capsuleCollider.height = height; //gameObject碰撞球路的高度为_center, 以_center为中心生成height的球路
		}
	}

	//自身角色碰撞其他人（利用距离推开其他人）
	public virtual void  OnCollision(Collider _character) {//角色碰撞推开 和 mag传入的角色碰撞物体
		// Pushes the parent away from the other collider in the horizontal plane, faster the
		// deeper the overlap: with Dis 0.8 and a gap of 0.5 the speed is 0.5 * 0.3 * 25 = 3.75
		// units per second along dir. At or beyond Dis, or with a zero gap, nothing moves.
		if (OnCollisionEnabled && characterController && _character.gameObject.name == _Name) {
			dir = character.position - _character.transform.position; //角色主体坐标 - 传入物体的坐标
			dir.y = 0;
			//CharacterController.Move(character.position)这是一种控制角色移动的方法，每帧都告诉它我想完成的运动。
			dis = dir.magnitude;
			if(Dis - dis > 0)characterController.Move(dir * Time.deltaTime * (Dis - dis) * 25);
		}
	}

	public virtual void Gravity() {//控制角色重力

		if(!GravityEnabled)return;
		if(GravityEnabled)FloatGravity(); //始终为浮空状态方便处理
	}

	/// <summary>
	/// Falls only while above GroundHeight, and at or below it snaps to GroundHeight and resets the
	/// fall timer.
	/// </summary>
	public virtual void FloatGravity() { //气垫重力(角色由气垫悬浮，上升下降更顺滑)

		if(character.position.y > GroundHeight){ //如果角色位置大于地面高度
		character.position = new Vector3(character.position.x,character.position.y - Time.deltaTime * _DownSpeed * DownSpeed,character.position.z);
			h1 = character.position.y;
			// DownTime grows by dt*(DownTime+0.1)*5, so it speeds itself up: the first frame at 50
			// fps adds 0.01, and it reaches the clamp of 1 after about half a second.
			DownTime += Time.deltaTime * (DownTime + 0.1f) * 5; //DownTime秒表

			if(h1 < h2)GroundState = GroundStates.down; //状态：角色位置高于地表持续下落
			if(h1 == h2)GroundState = GroundStates.sky; //状态：角色位置高之地表且无位移变化，处于空中待机
			// A rise, for example from a lift in Force, resets DownTime so the fall restarts
			// gently once the lift ends.
			if(h1 > h2){//状态：角色编程高于地表，由气垫重力开始上升，物体由向下位移变为向上位移
				DownTime = 0;
				GroundState = GroundStates.up;
			}
			h2 = character.position.y;
			DownTime = Mathf.Clamp01(DownTime); //把DownTime限制在0 到 1之间
			_DownSpeed = DownTime; //气垫运算数值

			// This only logs; the snap to GroundHeight happens in the next frame's else branch.
			if(character.position.y <= GroundHeight) //撞到地板
			{
				Debug.Log("落地");
			}

		}else{
			character.position = new Vector3(character.position.x,GroundHeight,character.position.z); //把角色的高度锁定在地面高度
			DownTime = 0;//平层时归零
			GroundState = GroundStates.grounded;
		}

	//限制最高高度
		if(character.position.y > 2.5f){
			float maxHeight = 2.5f;
			Vector3 position =	character.position;
			position.y = maxHeight;
			character.position = position;
		}
	}
//控制力量的类

	public virtual void Force() {//物体在撞击发生后真实行为表现

		// While _ForceTime remains, the character moves along ForceDirection at ForceValue times
		// ForceCurve at the normalized elapsed time; with the default 1-to-0 curve, SetForce(dir,
		// 10, 0.5) starts at 10 units per second and is at 5 after 0.25 s.
		if(ForceEnabled){
		//水平方向力量
			if(_ForceTime > 0){
				_ForceTime -= Time.deltaTime;
				ForceTimes += Time.deltaTime * __ForceTimes;

				//角色撞击前进效果
				characterController.Move(ForceDirection * Time.deltaTime * ForceCurve.Evaluate(ForceTimes) * ForceValue);

				if(_BounceLerp)BounceFace(p,character,50); //角色撞击面对效果
			}else{
				_ForceTime = 0;
				ForceTimes = 0;
				_BounceLerp = false;
			}

		//垂直方向力量
			if(Force_UpTime > 0){
				Force_UpTime -= Time.deltaTime; //向上力量秒表
				// Lerp clamps the fraction, so the height ends at Force_UpHeight; setting y
				// directly overrides the fall applied earlier this frame.
				float _upValue = Mathf.Lerp(Force_ChaHeight,Force_UpHeight,(Force_LimitTime - Force_UpTime)/ Force_LimitTime); //向上力量曲线变化
				
				Vector3 w = character.position; //角色的坐标
				w.y = _upValue;
				character.position = w;
			}
		}
	}

	/// <summary>
	/// Replaces any running push. With t of 0, _ForceTime stays 0, so Force never moves the
	/// character.
	/// </summary>
	public virtual void SetForce(Vector3 dir,float f,float t) {//撞击变速函数

		if(ForceEnabled){
			ForceDirection = dir.normalized;//撞击方向的归一化（变为1）
			ForceValue = f;//撞击力度大小
			_ForceTime = t; //撞击时间
			__ForceTimes = 1 / t; //控制运动秒表动画速度阶段
		}
	}

	public virtual void ResetForce() {//撞击重置
		ForceDirection = Vector3.zero;
		ForceValue = 0;
		_ForceTime = 0;
		__ForceTimes = 0;
		ForceTimes = 0;
	}

	/// <summary>
	/// The lift starts 0.2 above _ChaHeight and reaches _UpHeight after _UpTime seconds; DownTime
	/// is reset so the fall afterwards starts from zero speed.
	/// </summary>
	public virtual void AddUpForceWold(float _ChaHeight,float _UpHeight,float _UpTime) {//崩拳（角色弹起）

		Force_ChaHeight = _ChaHeight + 0.2f;
		Force_UpHeight = _UpHeight;
		Force_UpTime = _UpTime;
		Force_LimitTime = _UpTime;
		DownTime = 0;
	}

	/// <summary>
	/// Stops the lift at its current height, after which gravity takes over.
	/// </summary>
	public virtual void ResetUpForceWold() {//崩拳重置
		Force_UpTime = 0;
	}

	public virtual Vector3 Bounce(Vector3 dir, Vector3 normal) {//撞击参数
		return Vector3.Reflect(dir,normal);
	}

	/// <summary>
	/// Reflects the push only while at least decay seconds of it remain, but it always sets
	/// _BounceLerp, so the character turns toward point for the rest of the push.
	/// </summary>
	public virtual void _Bounce(Vector3 point,Vector3 normal) {//撞穿

		if (BounceEnabled) {
			n = normal;
			p = point; //圆心

			if(_ForceTime >= decay)ForceDirection = Bounce(ForceDirection,n).normalized;
			_BounceLerp = true;
		}
	}

	public virtual void CharacterBounce(Collider _character) {//角色撞墙（调用这个函数物体

		// The normal points from the other collider to this character and is flattened after
		// normalizing; the point is the other's position at y 0.
		if(BounceEnabled && characterController && _character.gameObject.name == _Name){
			_normal = (character.position - _character.transform.position).normalized;
			_normal.y = 0;
			_point =  _character.transform.position;
			_point.y = 0;
			_Bounce(_point,_normal);
		}
	}

	/// <summary>
	/// Fixed states always turn the named side toward point. The Auto states first ask Driection
	/// where point lies around Char and turn that side toward it; for example, V_Auto with point
	/// behind turns the back toward it. Only yaw is kept.
	/// </summary>
	public virtual void BounceFace(Vector3 point,Transform Char,float rotSpeed) {

		if(FaceForce){
			switch (FaceForceState){ //对象状态集合
			case FaceForceStates.forward:
					CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Forward,true);
					break;
			case FaceForceStates.back:
					CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Back,true);
					break;
			case FaceForceStates.left:
					CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Left,true);
					break;
			case FaceForceStates.right:
					CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Right,true);
					break;
			case FaceForceStates.H_Auto:
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.LeftAndRight) == "Left")//面向方向堵截值
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Left,true);
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.LeftAndRight) == "Right")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Right,true);
					break;
			case FaceForceStates.V_Auto:
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.ForwardAndBack) == "Forward")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Forward,true);
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.ForwardAndBack) == "Back")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Back,true);
					break;
			case FaceForceStates.Auto:
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.Universal) == "Forward")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Forward,true);
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.Universal) == "Back")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Back,true);
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.Universal) == "Left")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Left,true);
					if(CALMEVIO_Character.Driection(point,Char,CALMEVIO_Character.DriectionStates.Universal) == "Right")
						CALMEVIO_Character.RotateTo(Char,point,rotSpeed,CALMEVIO_Character.CharacterSides.Right,true);
					break;
			} //end select case
		}
	}

    //获取并确认场景引力列表
    public virtual void GravityStart() {
		// Collects every CALMEVIO_Gravity under this object's root once, at Start, so components
		// added later are not seen.
		Component[] _target = this.transform.root.gameObject.GetComponentsInChildren (typeof(CALMEVIO_Gravity));
		CALMEVIO_Gravitys = new CALMEVIO_Gravity[_target.Length];
		for (int i = 0; i < CALMEVIO_Gravitys.Length; i++)CALMEVIO_Gravitys [i] = _target[i] as CALMEVIO_Gravity;
	}

	/// <summary>
	/// Calls CALMEVIOGravity on each entry and turns gravity off if any entry's first
	/// DisenabledGravityLimit has state 1; otherwise gravity is re-enabled every frame.
	/// </summary>
	public virtual void GravityLimit(CALMEVIO_Gravity[] CALMEVIOGravitys) {
		GravityEnabled = true;
		for (int i=0;i<CALMEVIOGravitys.Length;i++) {
			CALMEVIOGravitys[i].CALMEVIOGravity();
			if(CALMEVIOGravitys[i].DisenabledGravityLimit[0].state == 1){
				GravityEnabled = false;
			}
		}
	}


	/// <summary>
	/// Runs UpdateCollision in the editor while selected so the capsule tracks the bones without
	/// playing, then draws the bones, newpos and center; the cyan line runs from the stored bounce
	/// point p to the position n.
	/// </summary>
	public virtual void OnDrawGizmosSelected() {//功能开发
		
		if (UpdateCollisionEnabled) {
            UpdateCollision();

            Gizmos.color = Color.yellow;
			
			if (head && Bip && footL && footR) {
				transform.position = Bip.position;

				//头
				Gizmos.DrawWireSphere(head.position,0.01f);
				//骨盆
				Gizmos.DrawWireSphere(Bip.position,0.01f);
				//左脚
				Gizmos.DrawWireSphere(footL.position,0.01f);
				//右
				Gizmos.DrawWireSphere(footR.position,0.01f);
				//线
				Gizmos.color = Color.red;
				Gizmos.DrawLine(head.position,footL.position);
				Gizmos.DrawLine(head.position,footR.position);
				Gizmos.DrawLine(head.position,Bip.position);
				Gizmos.DrawLine(footL.position,footR.position);

				Gizmos.color = Color.blue;
				Gizmos.DrawWireSphere(newpos,0.01f);
				Gizmos.DrawLine(head.position,newpos);

				Gizmos.color = Color.magenta;
				Gizmos.DrawWireSphere(center,0.01f);
			}
		}

		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(p,n);
	}
}
