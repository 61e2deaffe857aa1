/*
 * Plays a full-screen frame animation built from textures loaded from Resources and drawn in
 * OnGUI. Start loads the frames and decides whether playback begins at once. During repaints,
 * OnGUI asks Animation2D for the frame matching the elapsed time, and it applies the wrap mode
 * once the last frame is reached. For non-looping modes it also fires Animation2DOver. Play
 * restarts playback from the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class LogoAnimationOnGUI:MonoBehaviour {

	public bool PlayAutomatically;
	public bool play=false;
	private Texture2D tex;
	public float PlaySpeed=0.05f;
	public WrapMode wrapMode;
	private Texture2D[] texs;
	public int timeID;
	private float t;
	private int L;
	public NewEvent Animation2DOver;
	public string FileName;
	
	public	virtual new void Reset (){
		gameObject.name="Logo";
		//清空素有参数
		transform.position=Vector3.zero;
		transform.rotation=Quaternion.identity;
	}
	
	//初始化
	public virtual void Start(){
		
		//加载所有Logo图片
		//所有序列放到[Resources]文件夹中
		//加载数据
		object[] Loaded=Resources.LoadAll(FileName,typeof(Texture2D));
		L=Loaded.Length;
		texs=new Texture2D[L];
		for(int i=0;i<L;i++)
			texs[i]=Loaded[i] as Texture2D;
		// timeID must index a loaded frame here, so at least one texture must exist under
		// FileName.
		tex=texs[timeID];
		
		//通过开始属性获得设定
		play=PlayAutomatically;
		if(PlayAutomatically&&GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}
	
	//GUI
	public virtual void OnGUI(){
		
		// Advancing only on Repaint moves time once per drawn frame, not once per input or layout
		// event.
		if(play&&Event.current.type==EventType.Repaint){
			
			//动态切换图片
			timeID= Animation2D(timeID,PlaySpeed,L);
			tex=texs[timeID];
		GUI.DrawTexture (new Rect (0, 0, Screen.width,Screen.height), tex, ScaleMode.StretchToFill,true);
		//访问器
		if(timeID>=L-1&&wrapMode!=WrapMode.PingPong&&wrapMode!=WrapMode.Loop)
			Animation2DOver.Invoke();
		}
		
		if(timeID>=L-1&&wrapMode==WrapMode.Default){
			play=false;
			timeID=0;
		}
		if(timeID>=L-1)if(wrapMode==WrapMode.Once||wrapMode==WrapMode.Once){
			play=false;
			timeID=L-1;
		}
		// Because timeID stays at L-1, every later OnGUI call redraws the last frame even after
		// play is false.
		if(timeID>=L-1&&wrapMode==WrapMode.ClampForever){
			play=false;
			timeID=L-1;
			tex=texs[timeID];
			GUI.DrawTexture (new Rect (0, 0, Screen.width,Screen.height), tex, ScaleMode.StretchToFill,true);
		}
	}
	
	//将时间转换为序列帧数
	
	public virtual int Animation2D(int i,float time,int Length){
		
		t+=Time.deltaTime;
		
		// The frame comes from accumulated time, not from the passed index; with time 0.05 and t
		// 0.12, i becomes 2, and with Length 10 and t 0.52 it wraps to 0.
		i=(int )(t/time);
		
		i%=Length;
		
		return i;
		
	}

	[ContextMenu("Play")]
	public virtual void Play(){
		timeID=0;
		play=true;
		// t must be reset because Animation2D derives the frame from t alone.
		t=0;
		if(GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}

	public virtual void Main(){}
	
}
