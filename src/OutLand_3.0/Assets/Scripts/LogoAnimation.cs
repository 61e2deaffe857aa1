/*
 * Plays the sprites under Resources path FileName as a frame animation on tex. The frame is chosen
 * as elapsed time divided by PlaySpeed, taken modulo the frame count; for example, 0.27 / 0.05
 * gives frame 5. A timeID of -1 means stopped, and Play restarts from frame 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
[System.Serializable]
public class LogoAnimation:MonoBehaviour{

	public Image tex;
	public float PlaySpeed=0.05f;
	public WrapMode wrapMode;
	private Sprite[] texs;
	private int timeID;
	private float time;
	private int L;
	public bool AutoPlay=true;
	public UnityEvent Animation2DOver;
	public string FileName;

	public virtual void  Start (){

		object[] Loaded=Resources.LoadAll(FileName,typeof(Sprite));
		L=Loaded.Length;
		texs=new Sprite[L];
		for(int i=0;i<L;i++)
			texs[i]=Loaded[i] as Sprite;
		// Without AutoPlay the first frame is shown but timeID becomes -1, so nothing advances
		// until Play.
		if(AutoPlay)timeID=0;
		tex.sprite=texs[timeID];
		if(!AutoPlay) timeID=-1;
	}

	public virtual void  Update (){

		if(timeID>=0){
			
			time+=Time.deltaTime;
			
			tex.sprite=texs[timeID];

			if(timeID>=L-1)
				Animation2DOver.Invoke();
			
			// Default and Once stop and show the first frame; ClampForever stops on the last.
			if(wrapMode==WrapMode.Default||wrapMode==WrapMode.Once)
				if(timeID>=L-1){
					timeID=-1;
					tex.sprite=texs[0];
					time=0;
					return;
				}
			if(wrapMode==WrapMode.Once||wrapMode==WrapMode.ClampForever)
				if(timeID>=L-1){
					timeID=-1;
					time=0;
					return;
				}

			timeID=Animation2D(timeID,PlaySpeed,L);
		}
	}
	
	public virtual int  Animation2D (int i,float _time,int Length){
		
		i=(int)(time/_time);
		
		i%=Length;
		
		return i;
		
	}

	[ContextMenu("Play")]
	public virtual void  Play (){
		timeID=0;
		if(wrapMode!=WrapMode.Loop&&wrapMode!=WrapMode.PingPong)
		time=0;
	}
	
	public virtual void  Main (){}
}
