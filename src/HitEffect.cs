/*
 * Gives a short hit reaction when a collider named Character, or one whose name has at most two
 * characters, enters the trigger. OnTriggerEnter sets a countdown of _Time seconds; Update either
 * replays the clip each frame while it runs, or, with no Animation, wobbles child on the chosen
 * axes and then restores the rotation saved in Start. The collider fields are filled by
 * GetCollider and used only to draw gizmos.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("UrbanReignSystem/Physic/HitEffect")]
[RequireComponent(typeof(Rigidbody))]

public class HitEffect : MonoBehaviour {
	
	/// <summary>
	/// Blocks both the trigger and the Update reaction, and it also sets the gizmo colours.
	/// </summary>
	public bool Enabled = true;
	public AnimationClip AnimClip;
	public Animation Anim;
	public Transform child;
	/// <summary>
	/// Pick which local axes child wobbles on; only Y is on by default.
	/// </summary>
	public bool X;
	public bool Y = true;
	public bool Z;
	public float PingpongSpeed = 20;
	public float Angle = 3;
	/// <summary>
	/// The world rotation of child saved in Start and restored when the wobble ends.
	/// </summary>
	Quaternion rot;
	float time = 0;
	/// <summary>
	/// Length in seconds of each reaction; a new hit resets the timer and does not extend it.
	/// </summary>
	public float _Time = 0.4f;
	
	[HideInInspector]
	public BoxCollider Box;     // Box碰撞器
	[HideInInspector]
	public SphereCollider Sphere;   // 球形碰撞器
	[HideInInspector]
	public  CapsuleCollider Capsule; // 胶囊碰撞器
	
	public virtual void Reset(){
		GetAnimation();
		GetCollider();
	}
	
	[ContextMenu("GetAnimation")]
	public virtual void GetAnimation () {
		Anim = this.gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
	}

	public virtual void OnTriggerEnter ( Collider Hit ){
		if (Enabled && (Hit.collider.name == "Character" || Hit.collider.name.Length <= 2 )){
			time = _Time;
			// Stopping also rewinds, so the Play calls in Update start the clip over.
			if (Anim) Anim.Stop();
		}
	}
	
	public virtual void Start(){
		if (child) rot = child.rotation;
	}
	
	public virtual void Update (){
		if (Enabled && Anim && AnimClip) {
			if (!(time <= 0)) {
				time -= Time.deltaTime;
				// Play is called every frame while time remains, so the clip keeps going until the
				// timer runs out.
				Anim.Play(AnimClip.name);
			
			} else {
				time = 0;
				// When time runs out, a clip that is still playing is cut off.
				if (Anim.isPlaying)Anim.Stop();
			}
			
		} else if (Enabled && !Anim && child) {
			if (!(time <= 0)) {
				time -= Time.deltaTime;
				if (X) {
					Vector3 angles = child.localEulerAngles;
					// PingPong with length 2, minus 1, swings between -1 and 1, scaled by Angle+2,
					// which gives ±5 degrees by default; at time 0.4 and speed 20 the value is
					// PingPong(8, 2) = 0, so the angle is -5.
					angles.x = ( Mathf.PingPong ( time*PingpongSpeed, 2 )-1) * (Angle+2);
					child.localEulerAngles = angles;
				}
				if (Y) {
					Vector3 angles = child.localEulerAngles;
					// Swings between -1.5 and 1.5 times Angle+1, which gives ±6 degrees by
					// default.
					angles.y = ( Mathf.PingPong ( time*PingpongSpeed, 3 )-1.5f) * (Angle+1);
					child.localEulerAngles = angles;
				}
				if (Z) {
					Vector3 angles = child.localEulerAngles;
					// Swings between -2 and 2 times Angle, which gives ±6 degrees by default.
					angles.z = ( Mathf.PingPong ( time*PingpongSpeed, 4 )-2) * Angle;
					child.localEulerAngles = angles;
				}
			}
			else {
				time = 0;
				// Sets the world rotation back to the one saved in Start, which undoes the wobble
				// on every axis.
				child.rotation = rot;
			}
		}
	}
	
	
	
    /// <summary>
    ///  获取并绑定碰撞器collider
    /// </summary>
	[ContextMenu("GetCollider")]
	public virtual void GetCollider() {
		// Only the cast that matches the attached collider's type gives a value.
		Box = this.collider as BoxCollider;
		Sphere = this.collider as SphereCollider;
		Capsule = this.collider as CapsuleCollider;
	}
	
	/// <summary>
	/// 在选中这个物体的时候才会出现的颜色
	/// </summary>
	public virtual void OnDrawGizmosSelected() {
    	Gizmos.color = Enabled ? Color.blue : Color.gray;
		Color color = Gizmos.color;
		color.a = 0.2f;
		Gizmos.color = color;
		Gizmos.matrix = transform.localToWorldMatrix;		// 将坐标转换为局部坐标，以便与轴向和中心对齐。
		if (Box) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Box.center,Box.size);	// 绘制立方体Box碰撞器
		if (Sphere) Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position)+Sphere.center,Sphere.radius);	// 绘制球形碰撞器
		if (Capsule) CapsuleGizmosSet();
		// The matrix is reset so that later gizmos are drawn in world space.
		Gizmos.matrix = Matrix4x4.identity;
	}
    /// <summary>
    /// 默认的颜色什么的
    /// </summary>
	public virtual void OnDrawGizmos() {
		//根据状态更换渲染颜色
		Gizmos.color = Color.white;
		Color color = Gizmos.color;
		color.a = (!Enabled) ? 0.05f : 0.2f;
		Gizmos.color = color;
		Gizmos.matrix = transform.localToWorldMatrix;		// 将坐标转换为局部坐标，以便与轴向和中心对齐。
		if (Box) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Box.center,Box.size);	// 绘制立方体Box碰撞器
		if (Sphere) Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position)+Sphere.center,Sphere.radius);	// 绘制球形碰撞器
		if (Capsule) CapsuleGizmosSet();
		Gizmos.matrix = Matrix4x4.identity;
	}
    /// <summary>
	/// 胶囊的碰撞设定
	/// </summary>
	
	public virtual void CapsuleGizmosSet(){
		// Draws the capsule the same way Damage does, as end spheres with a thin box between them
		// when height is above 4 radii.
		switch(Capsule.direction){
			case 0:
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position+(Capsule.height*0.5f - Capsule.radius)*transform.right)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position-(Capsule.height*0.5f - Capsule.radius)*transform.right)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				if(Capsule.height > Capsule.radius*4) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Capsule.center,new Vector3(Capsule.height-Capsule.radius*4,Capsule.radius*1.5f,Capsule.radius*1.5f));  // 绘制立方体Box碰撞器
				break;
			case 1:
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position+(Capsule.height*0.5f - Capsule.radius)*transform.up)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position-(Capsule.height*0.5f - Capsule.radius)*transform.up)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				if(Capsule.height > Capsule.radius*4) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Capsule.center,new Vector3(Capsule.radius*1.5f,Capsule.height-Capsule.radius*4,Capsule.radius*1.5f));  // 绘制立方体Box碰撞器
				break;
			case 2:
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position+(Capsule.height*0.5f - Capsule.radius)*transform.forward)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position-(Capsule.height*0.5f - Capsule.radius)*transform.forward)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				if(Capsule.height > Capsule.radius*4) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Capsule.center,new Vector3(Capsule.radius*1.5f,Capsule.radius*1.5f,Capsule.height-Capsule.radius*4));  // 绘制立方体Box碰撞器
				break;
		}
	}
}
