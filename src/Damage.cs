/*
 * Runs a breakable object that swaps an intact model for an animated set of pieces. Editor helpers
 * gather the Animation, the piece renderers and mesh filters, and the collider; Start needs those
 * set, then hides the pieces and prepares either mesh merging or fading. A qualifying trigger
 * contact, or a call to StartDamage, hides the intact renderer, raises the pieces into place and
 * plays the clip once. Once the clip passes its end, Update either merges the pieces into one mesh
 * on Child or fades them over the last second of a five-second timer and deactivates the object.
 */
using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour {
	/// <summary>
	/// Cleared as soon as the break starts, so the break fires only once and pushing stops; it also
	/// picks the gizmo colours.
	/// </summary>
	public bool Enabled = true;
	[Header("是否消失")]
	public bool IfDisappear = false;
	[Header("是否能够被推动")]
	public bool IfMove = false;
	
	public AnimationClip AnimClip;
	/// <summary>
	/// Start, OnTriggerStay, StartDamage and Update all index Anim by AnimClip.name, so both must
	/// be set before play.
	/// </summary>
	public Animation Anim;
	
	public Renderer Render;
	/// <summary>
	/// The object carrying Anim; ObjSet moves it, and Combine puts the merged mesh on it.
	/// </summary>
	public GameObject Child;
	private MeshFilter _MeshFilter;  // 组合之后要放置combine的目标
	private MeshRenderer _Renderer;  // 组合之后要放置combine的目标
	/// <summary>
	/// Set to 5 when the break starts, but only the IfDisappear branch of Update counts it down,
	/// and only after the clip has ended.
	/// </summary>
	float time = 0;
	bool StartPlay = false;
	
	public GameObject GetCombineChildsParent;
	/// <summary>
	/// DamageRenders and DamageMeshFilters are read in pairs by the same index in Combine.
	/// </summary>
	public Renderer[] DamageRenders;
	public MeshFilter[] DamageMeshFilters;
	Vector3 characterPos;
	/// <summary>
	/// Vector3.zero stands for no earlier sample, so the first contact records a position without
	/// measuring any movement.
	/// </summary>
	Vector3 lastCharacterPos;
	float moveSqrDistance;
	float heightChange;
    Vector3 pushDirection;
    
    [HideInInspector]
	public BoxCollider Box;     // Box碰撞器
	[HideInInspector]
	public SphereCollider Sphere;   // 球形碰撞器
	[HideInInspector]
	public  CapsuleCollider Capsule; // 胶囊碰撞器
	
	
	public AudioClip DamageAudioClip;
	float DamageAudioVolume = 1;
	private GameObject AudioSourceObj;
	private AudioSource audioSource;
	
	/// <summary>
	/// GetCombineChilds runs after GetAnimation because it falls back to the object that holds
	/// Anim.
	/// </summary>
	public virtual void Reset(){
		GetAnimation();
		GetCollider();
		GetCombineChilds();
	}
	
	[ContextMenu("GetAnimation")]
	public virtual void GetAnimation () {
		Anim = this.gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
		if (Anim)AnimClip = Anim.clip;
		
		if (Anim) Child = Anim.gameObject;
		Render = GetComponent(typeof(Renderer)) as Renderer;
	}
	
	[ContextMenu("GetCombineChilds")]
	public virtual void GetCombineChilds () {
		
		// With no parent chosen, the pieces are taken from under the animated object.
		if (!GetCombineChildsParent && Anim) GetCombineChildsParent = Anim.gameObject;
		
		if (GetCombineChildsParent) {
			Component[] ComponentRenders = GetCombineChildsParent.GetComponentsInChildren(typeof(Renderer));
			DamageRenders = new Renderer[ComponentRenders.Length];
			for (int i = 0; i < ComponentRenders.Length; i++) DamageRenders[i] = ComponentRenders[i] as Renderer;
			Component[] ComponentMeshFilters = GetCombineChildsParent.GetComponentsInChildren(typeof(MeshFilter));
			DamageMeshFilters = new MeshFilter[ComponentMeshFilters.Length];
			for (int i = 0; i < ComponentMeshFilters.Length; i++) DamageMeshFilters[i] = ComponentMeshFilters[i] as MeshFilter;
		}
	}
	
	public virtual void Start () {
		// ClampForever holds the last frame and lets normalizedTime keep rising past 1, which the
		// end check in Update relies on.
		Anim[AnimClip.name].wrapMode = WrapMode.ClampForever;
		if (!Render) Render = transform.renderer;
		// Start shows the intact model, with the pieces parked 500 units up.
		ObjSet(0);
		if (!IfDisappear) {
			_MeshFilter = Child.AddComponent(typeof(MeshFilter)) as MeshFilter;
 			_Renderer = Child.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
 			_Renderer.material = Render.material;
 			// Rebuilt from DamageRenders so that index i names the same piece in both arrays; a
 			// piece without a MeshFilter leaves a null entry.
 			DamageMeshFilters = new MeshFilter[DamageRenders.Length];
 			for (int i = 0; i < DamageMeshFilters.Length; i++) DamageMeshFilters[i] = DamageRenders[i].gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
		}
		else{
	 		// Opaque start, so the later fade runs from alpha 1 down to 0.
	 		for (int i = 0; i < DamageRenders.Length; i++) {
	 			Color color = DamageRenders[i].material.color;
	 			color.a = 1;
	 			DamageRenders[i].material.color = color;
	 		}
		}
		PlayAudioStart();
	}
	
	
	/**
	* int id = 0: NowState
	* int id = 1: Disappear
	* int id = 2: HideAll
	**/
	public virtual void ObjSet(int id) {
		// State 0 shows the intact model with the pieces 500 up, state 1 hides it and drops the
		// pieces to local y 0, state 2 hides both; any other id changes nothing.
		if(id == 0){
			Render.enabled = true;
			Vector3 pos = Child.transform.localPosition;
			pos.y = 500;
			Child.transform.localPosition = pos;
		}
		if(id == 1){
			Render.enabled = false;
			Vector3 pos = Child.transform.localPosition;
			pos.y = 0;
			Child.transform.localPosition = pos;
		}
		if(id == 2){
			Render.enabled = false;
			Vector3 pos = Child.transform.localPosition;
			pos.y = 500;
			Child.transform.localPosition = pos;
		}
	}
	
	
	public virtual void OnTriggerStay(Collider Hit) {
		if (Enabled && Hit.collider.name == "Character") {
			characterPos = Hit.collider.transform.position;
			// A character standing exactly at the world origin also counts as no earlier sample.
			if (lastCharacterPos != Vector3.zero){
				moveSqrDistance = (characterPos-lastCharacterPos).sqrMagnitude;
				heightChange = Mathf.Abs(characterPos.y - lastCharacterPos.y);
			}
			lastCharacterPos = Hit.collider.transform.position;
			// A squared step above 2.5 means a move of more than about 1.58 units since the last
			// call, for example 1.6 units gives 2.56; a vertical change above 0.1 also breaks it.
			if (moveSqrDistance>2.5 || !(heightChange<=0.1f)){
				time = 5;
				ObjSet(1);
				Anim.Play(AnimClip.name);
				Enabled = false;
				StartPlay = true;
				
				if (audioSource) audioSource.Play();
				// The collider is turned off so no further trigger calls arrive.
				this.collider.enabled = false;
			}
		}
		// Any collider whose name has at most two characters breaks the object right away; because
		// Enabled was just cleared, one call cannot fire the break twice.
		if (Enabled && Hit.collider.name.Length <= 2) {
			time = 5;
			ObjSet(1);
			Anim.Play(AnimClip.name);
			Enabled = false;
			StartPlay = true;
			
			if (audioSource) audioSource.Play();
			this.collider.enabled = false;
		}
		
		
		// A NoWay or Wall contact ends this call before the push step.
		if (Enabled && IfMove) if (Hit.collider.name == "NoWay" || Hit.collider.name == "Wall") return;
		if (Enabled && Hit.collider.name == "Character" && IfMove) {
			// Pushes away from the character on the ground plane; at 60 frames a second, one unit
			// of offset moves the object about 0.083 units per call.
			pushDirection = transform.position - Hit.collider.transform.position;
			pushDirection.y = 0;
			transform.Translate(pushDirection * Time.deltaTime * 5, Space.World);
		} 
	}
    
    
	
	/// <summary>
	/// Unlike the trigger path, this plays no audio and leaves the collider on.
	/// </summary>
	public virtual void StartDamage () {
		ObjSet(1);
		time = 5;
		Anim.Play(AnimClip.name);
		Enabled = false;
		StartPlay = true;
	}
	
	public virtual void Update () {
		// Waits until the clip has passed its end, which ClampForever allows.
		if (StartPlay && !(Anim[AnimClip.name].normalizedTime <= 1)){
			if (!IfDisappear) {
				Anim.Stop();
				// The merge runs once, because StartPlay is cleared right after.
				Combine();
				StartPlay = false;
				this.collider.enabled = false;
			} else if (!(time <= 0)) {
				time -= Time.deltaTime;
				if (time<=1){
					for (int i = 0; i < DamageRenders.Length; i++) {
						Color color = DamageRenders[i].material.color;
						// Lerp returns time itself between 0 and 1, so with 0.4 seconds left the
						// pieces are at alpha 0.4.
						color.a = Mathf.Lerp(0,1,time);
						DamageRenders[i].material.color = color;
					}
				}
			} else {
				// After the countdown ends, everything is hidden and the object is switched off.
				ObjSet(2);
				this.gameObject.SetActive(false);
			}
		}
	}
    
    /// <summary>
    ///  获取并绑定碰撞器collider
    /// </summary>
	[ContextMenu("GetCollider")]
	public virtual void GetCollider() {
		// Only the cast that matches the collider's actual type yields a value; the other two stay
		// null.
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
		// The gizmo matrix is already local, and the inverse-transformed position is the local
		// origin, so the shape sits at the collider's own center.
		if (Box) Gizmos.DrawCube(transform.InverseTransformPoint(transform.position)+Box.center,Box.size);	// 绘制立方体Box碰撞器
		if (Sphere) Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position)+Sphere.center,Sphere.radius);	// 绘制球形碰撞器
		if (Capsule) CapsuleGizmosSet();
		// The matrix is reset so that later gizmo drawing is not shifted.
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
		// Direction 0, 1 and 2 are the X, Y and Z axes; each case draws end spheres at plus and
		// minus (height/2 - radius) along that axis.
		switch(Capsule.direction){
			case 0:
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position+(Capsule.height*0.5f - Capsule.radius)*transform.right)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				Gizmos.DrawSphere(transform.InverseTransformPoint(transform.position-(Capsule.height*0.5f - Capsule.radius)*transform.right)+Capsule.center,Capsule.radius);	// 绘制球形碰撞器
				// A middle box appears only when height is above 4 radii; for height 4 and radius
				// 0.5 the box is 2 long and 0.75 thick.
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
	
	
	/// <summary>
	/// 合并召唤的方法
	/// </summary>
	
	public virtual void Combine(){
		// The child's rotation is saved first so it can be combined back in after the merge.
		Quaternion mRot = Child.transform.rotation;
		Child.transform.position = transform.TransformPoint(Vector3.zero);
		CombineInstance[] mCombineInstance =  new CombineInstance[DamageMeshFilters.Length];
		Vector3[] childPositions = new Vector3[DamageMeshFilters.Length];
		for (int i = 0; i < DamageMeshFilters.Length; i++) {
			mCombineInstance[i].mesh = DamageMeshFilters[i].sharedMesh;
			// With useMatrices set to true below, each piece's world matrix is baked into the
			// merged vertices.
			mCombineInstance[i].transform = DamageMeshFilters[i].transform.localToWorldMatrix;
			childPositions[i] = DamageMeshFilters[i].transform.position;
			// Destroy takes effect at the end of the frame, so the transforms read later in this
			// method are still valid.
			Destroy(DamageMeshFilters[i]);
			Destroy(DamageRenders[i]);
		}
		(Child.transform.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = new Mesh();
		(Child.transform.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.CombineMeshes(mCombineInstance, true,true);
		Child.transform.position =	transform.InverseTransformPoint(Child.transform.position);
		Child.transform.rotation =  mRot * Quaternion.Inverse(Child.transform.rotation);
		for (int i = 0; i < DamageMeshFilters.Length; i++){
			// The saved world positions are put back on each piece transform after the merge.
			DamageMeshFilters[i].transform.position = childPositions[i];
		}
		Debug.Log("合并了Damage");
	}
	
	public virtual void PlayAudioStart() {
		// Without a clip, audioSource stays null and the trigger paths skip playback.
		if (DamageAudioClip){
			AudioSourceObj = new GameObject("AudioSource");
			AudioSourceObj.transform.parent = transform;
			audioSource = AudioSourceObj.AddComponent(typeof(AudioSource)) as AudioSource;
			AudioSourceObj.AddComponent(typeof(AudioSetting));
			audioSource.clip = DamageAudioClip;
			audioSource.volume = DamageAudioVolume;
			// Linear rolloff makes the sound fade to silence 20 units away.
			audioSource.maxDistance = 20;
			audioSource.rolloffMode = AudioRolloffMode.Linear;
		}
	}
}
