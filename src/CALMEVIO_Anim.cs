/*
 * Wraps one legacy Animation clip with its settings and a per-frame status model.
 * CALMEVIOAnimStart registers the clip on a shared Animation and returns a child clone. After
 * that, CALMEVIOAnimPlay starts the clip, and CALMEVIOAnimBool must run each frame to refresh
 * norTime, playing, the playState windows, animState and any CALMEVIO_AnimEvents. CALMEVIOAnimBack
 * jumps to a chosen normalized time, and the static helpers apply these steps to one clip or to an
 * array.
 */
using UnityEngine;

public static class CALMEVIOAnimClass
{
	
	/// <summary>
	/// Returns the clone made by CALMEVIOAnimStart, so callers must store the result in place of
	/// the original.
	/// </summary>
	static public  CALMEVIO_Anim AnimAwake( Animation Anim ,  CALMEVIO_Anim CALMEVIO_Anims , Transform behavior)
	{
		CALMEVIO_Anims = CALMEVIO_Anims.CALMEVIOAnimStart(Anim , CALMEVIO_Anims.gameObject , behavior);
		return CALMEVIO_Anims;
	}
	
	/// <summary>
	/// Overwrites each array slot with its clone and returns the same array.
	/// </summary>
	static public CALMEVIO_Anim[] AnimsAwake( Animation Anim , CALMEVIO_Anim[] CALMEVIO_Anims , Transform behavior ){
		for (var   i = 0; i < CALMEVIO_Anims.Length; i++) {
			CALMEVIO_Anims[i] = CALMEVIO_Anims[i].CALMEVIOAnimStart(Anim , CALMEVIO_Anims[i].gameObject , behavior);
		}
		return CALMEVIO_Anims;
	}
	
	static public void AnimsBool( Animation Anim , CALMEVIO_Anim[] anim ){
		for (var   i = 0; i < anim.Length; i++) {
			anim[i].CALMEVIOAnimBool(Anim);
		}
	}
	
}




[System.Serializable]
public class CALMEVIOAnim
{ 
	public string name;              // 动画名称
	public AnimationClip clip;       // 动画文件
	public float speed = 1;          // 动画播放速度
	public WrapMode wrapMode = WrapMode.ClampForever ;    // 动画播放模式
	public float blend = 0.1f;                       // 动画过渡时间
	public float norTime;            // 动画正常化时间
	public float time;               // 动画时间
	public float _time;              // 动画时间(占位符)
	public bool reset;               // 动画正常化重置
	public int playing;              // 动画播放状态
	/// <summary>
	/// These are optional windows on normalized time, and CALMEVIOAnimBool recomputes each window's
	/// state from min and max every frame.
	/// </summary>
	public CALMEVIO_M_M_B[] playState = new CALMEVIO_M_M_B[0];    // 动画状态列表
	public AnimState animState = new AnimState();       // 动画状态
	
	public Transform MainBip;                        // 主骨骼
	/// <summary>
	/// When any of these four flags is set, a clip configured as Loop is registered as
	/// ClampForever.
	/// </summary>
	public bool X_POS = true;                        // 动画横竖移锁定
	public bool Y_POS;                               // 动画跳跃移动锁定
	public bool Z_POS = true;                        // 动画前后移锁定
	public bool R_Rot;                               // 动画角度锁定
	public float LockY = -1;                         // 角度补正
	public Vector3 FacePos = Vector3.forward;        // 角度补正方向
	
	public CALMEVIO_AnimCurveDate AnimCurveDate = new CALMEVIO_AnimCurveDate();    // 动画曲线
	
	

}

[System.Serializable]
public class CALMEVIO_M_M_B
{
	public string tag="备注";    // 备注
	public float min=0.1f;       // 动画状态最小时间
	public float max=0.2f;       // 动画状态最大时间
	public int state;            // 动画状态
}

// 动画状态值(CALMEVIO_M_M_B.state, CALMEVIOAnim.playing)：0=>未播放 1=>等待中/播放中 2=>播放完成
public static class AnimationState
{
	public static class State
	{
		public const int Playing = 1;
		public const int atPlayOver = 2;
	}
}

public static class Anims
{
	public const int Ready = 1;
}

[System.Serializable]
public class CALMEVIO_AnimCurveDate
{
	public AnimationCurve PosX;    // 动画曲线数据
	public AnimationCurve PosY;    // 动画曲线数据
	public AnimationCurve PosZ;    // 动画曲线数据
	public AnimationCurve RotX;    // 动画曲线数据
	public AnimationCurve RotY;    // 动画曲线数据
	public AnimationCurve RotZ;    // 动画曲线数据
	public AnimationCurve RotW;    // 动画曲线数据
	
	public float XAxle_Temp;
	public float YAxle_Temp;
	public float ZAxle_Temp;
	public float Dot_Y;
	
	public Vector3 newPos_S;
	public Vector3 newPos_E;
	public Vector3 newPos;
	public Vector3 _newPos;
	
	
	public  Quaternion q1,q1_Temp;
	public Vector3 e1;
	public Quaternion q2,q2_Temp;
	public Vector3 e2;
	public Quaternion dir;
	public Vector3 Temp_Dir;
	public Vector3 Origin_Dir;
	public Vector3 BipNormal,_BipNormal;
	public Vector3 Blend_Root;
	public  Quaternion Blend_Bip,_Blend_Bip;
	public Vector3 ShowPos;
	
	
}


[System.Serializable]
public class AnimState
{
	public int num=2;              // 动画状态数量
	public int _num;               // 动画状态数量(占位符)
	public float[] animTimes;      // 每个状态的播放时间
	public int state;              // 动画状态
	
	public AnimState ()
	{
		// The array length follows num's value at construction, which defaults to 2.
		animTimes = new float[num];
	}
	
	public virtual void AnimStateSet ( float norTime  ){
		for (var   i = 0; i < num; i++) {
			// Each pass raises state by at most one. With animTimes {0.3, 0.7}, a norTime of 0.5
			// gives state 1 and 0.8 gives state 2. Callers reset state to 0 first.
			if(Mathf.Abs(norTime) > animTimes[state])
				state++;
		}
	}
}

[System.Serializable]
[AddComponentMenu("UrbanReignSystem/Character/Animations/CALMEVIO_Anim")]
public class CALMEVIO_Anim : MonoBehaviour{
	
	public CALMEVIOAnim Anim = new CALMEVIOAnim();
	
	private CALMEVIO_AnimEvents AnimEvent;
	
	
	public virtual CALMEVIO_Anim CALMEVIOAnimStart(Animation anim , GameObject TempObj,Transform Self){
		
		// 给动画添加属性
		anim.AddClip(Anim.clip, Anim.name);
		// 给动画设置速度
		anim[Anim.name].speed = Anim.speed;
		// 给动画设置播放方式
		anim[Anim.name].wrapMode = Anim.wrapMode;
		//如果需要位移的话设置播放方式
		if ((Anim.X_POS) || (Anim.Y_POS) || (Anim.Z_POS) || (Anim.R_Rot)) {
			// Only the AnimationState's wrap mode changes here. The Anim.wrapMode field keeps
			// Loop, and CALMEVIOAnimBool still tests that field.
			if (Anim.wrapMode == WrapMode.Loop) {
				anim[Anim.name].wrapMode = WrapMode.ClampForever;
			}
		}
		
		// The clone is created at this component's position, then zeroed in local space under
		// Self, so its world placement follows Self.
		GameObject go = (GameObject)Instantiate(TempObj,transform.position,Quaternion.identity);
		go.transform.parent = Self;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<CALMEVIO_Anim>();
		
	}
	
	
	public virtual void CALMEVIOAnimBool(Animation anim)
	{		
		//每一帧正常化时间清零
		Anim.playing = 0;
		Anim.norTime = 0;
		Anim.time = 0;
		for (var   i = 0; i < Anim.playState.Length; i++) {
			// Everything is cleared first, so a clip that is not playing reads as playing 0 with
			// zero time.
			Anim.playState[i].state = 0;
		}
		
		//检测动画播放
		if ( anim.IsPlaying(Anim.name) ) {
			
			//检测动画播放方式
			WrapMode wrapMode = Anim.wrapMode;
			if (wrapMode == WrapMode.Loop) {
				if (anim[Anim.name].normalizedTime > 1) {
					// Loop clips wrap back to 0 here. norTime is then read as 0, so such clips
					// never reach playing 2 on this path.
					anim[Anim.name].normalizedTime = 0;
				}
			}
			//动画播放：正常化时间+1
			Anim.norTime = anim[Anim.name].normalizedTime;
			Anim.time = anim[Anim.name].time;
			Anim.playing = 1;
			//动画停止：正常化时间大于1
			if (Mathf.Abs(anim[Anim.name].normalizedTime) > 1 )
			{
				Anim.playing = 2;
			}
			//动画状态播放：正常化大于下限同时小于上限两个之间正常化时间+1
			if(Anim.playState.Length>0){
				for (var   i = 0; i < Anim.playState.Length; i++) {
					// A window gets state 1 when min < |norTime| <= max and state 2 once norTime
					// passes max. With min 0.1 and max 0.2, a norTime of 0.15 gives 1, 0.25 gives
					// 2 and 0.05 stays 0.
					if (!(Mathf.Abs(Anim.norTime) <= Anim.playState[i].min) && !(Mathf.Abs(Anim.norTime) > Anim.playState[i].max)) {
						Anim.playState[i].state = 1;
					}
					if (!(Mathf.Abs(Anim.norTime) <= Anim.playState[i].max)) {
						Anim.playState[i].state = 2;
					}
				}
			}
			
		}
		
		//动画阶段状态
		Anim.animState.state = 0;
		Anim.animState.AnimStateSet(Anim.norTime);
		
		//动画事件
		
		if(AnimEvent)
		{
			// Events run after norTime is updated, so they see this frame's value.
			AnimEvent.AnimEventsSet();
		}
		
	}
	
	public virtual bool CALMEVIOAnimPlay(Animation anim , float speed)
	{
		Anim._time = 0;
		
		// The new speed stays on the AnimationState and replaces the Anim.speed set at
		// registration.
		anim[Anim.name].speed = speed;
		
		if (Anim.blend > 0) {
			// StopAll fades out or stops the other clips on the same Animation.
			anim.CrossFade(Anim.name,Anim.blend,PlayMode.StopAll);
		}else{
			anim.Play(Anim.name,PlayMode.StopAll);
		}
		
		return anim.IsPlaying(Anim.name);
	}
	
	public virtual bool CALMEVIOAnimPlay(Animation anim)
	{
		
		Anim._time = 0;
		
		if (Anim.blend > 0) {
			anim.CrossFade(Anim.name,Anim.blend,PlayMode.StopAll);
		}else{
			anim.Play(Anim.name,PlayMode.StopAll);
		}
		
		return anim.IsPlaying(Anim.name);
	}
	
	public virtual void CALMEVIOAnimBack(Animation anim , float norTime)
	{
		//正常化动画时间
		anim[Anim.name].normalizedTime = norTime;
		Anim.norTime = norTime;
		Anim.reset = true;		
		Anim.playing = 0;
		//动画播放
		if (norTime > 0) {
			Anim.playing = 1;
		}
		//动画停止
		if (norTime > 1) {
			// Maps the target time to a status: 0 gives 0, 0.5 or exactly 1 gives 1, and 1.5 gives
			// 2.
			Anim.playing = 2;
		}
	}
	
	
	public virtual void CALMEVIOAnimReset()
	{
		// 动画正常化时间归零
		Anim.playing = 0;
		Anim.norTime = 0;
		Anim.time = 0;
		for (var   i = 0; i < Anim.playState.Length; i++) {
			Anim.playState[i].state = 0;
		}
	}
	
	public virtual void Start (){
		// The events component is optional. When it is absent, CALMEVIOAnimBool skips event
		// dispatch.
		AnimEvent = GetComponent<CALMEVIO_AnimEvents>();
	}
}
