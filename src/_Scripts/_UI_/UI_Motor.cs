/*
 * Gives a UI element small motions: a decaying side-to-side shake, a growing Image fill, and
 * random placement and z-rotation. Play, and OnEnable when PlayAutomatically is set, pick the
 * random values and set time to 1. Update then counts time down to drive the shake and the fill,
 * and Stop zeroes it.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UI_Motor : MonoBehaviour
{	
	public bool PlayAutomatically =true;
	Transform self;
	//左右摇晃
	[Header("左右摇晃")]
	public bool Shake=false;
	private int angle;
	private float time;
	public float PingpongSpeed=20;
	public float Angle=5;

	[Header("按钮或者图标的Image变化")]
	public bool IfImage=false;
	public Image image;
	public float smooth=3;
	public UnityEngine.Events.UnityEvent ImageOver=new UnityEngine.Events.UnityEvent ();

	[Header("随机位置")]
	public bool RangePos =false;
	public Vector3 minPos;
	public Vector3 maxPos;
	[Header("随机旋转")]
	public bool RangeRot=false;
	public float minRot;
	public float maxRot=360;


	public void Start()
	{
		self = transform;
	}
	
	public void OnEnable()
	{		
		if(PlayAutomatically)
		{
			if(Shake)
			{
				// This is the integer overload of Random.Range, so the resting tilt is a whole
				// angle from -10 to 9 degrees.
				angle=Random.Range(-10,10);
			}
			if(RangePos)
			{
				var rect=transform as RectTransform;
				var posX=rect.anchoredPosition;
				posX.x=Random.Range(minPos.x,maxPos.x);
				rect.anchoredPosition=posX;
				var posY=rect.anchoredPosition;
				posY.y=Random.Range(minPos.y,maxPos.y);
				rect.anchoredPosition=posY;
			}
			if(RangeRot)
			{
				var euler=transform.localEulerAngles;
				euler.z=Random.Range(minRot,maxRot);
				transform.localEulerAngles=euler;
			}
			time=1;
		}
	}
	
	[ContextMenu("Play")]
	public void Play()
	{		
		if(Shake)
		{
			angle=Random.Range(-10,10);
		}
		if(RangePos)
		{
			var rect=transform as RectTransform;
			var posX=rect.anchoredPosition;
			posX.x=Random.Range(minPos.x,maxPos.x);
			rect.anchoredPosition=posX;
			var posY=rect.anchoredPosition;
			posY.y=Random.Range(minPos.y,maxPos.y);
			rect.anchoredPosition=posY;
		}
		if(RangeRot)
		{
			var euler=transform.localEulerAngles;
			euler.z=Random.Range(minRot,maxRot);
			transform.localEulerAngles=euler;
		}
		time=1;
	}

	public void Stop()
	{		
		time=0;		
		if(IfImage)image.fillAmount=0;
		
	}
	
	
	public void Update()
	{				
		if(Shake)if(time>0)
		{
			time-=Time.deltaTime;
			var euler=self.localEulerAngles;
			// PingPong minus one swings between -1 and 1, while Angle*time shrinks the swing to
			// zero. At time 1 with speed 20, PingPong(20,2) is 0, which gives angle minus Angle.
			euler.z=(Mathf.PingPong(time*PingpongSpeed,2)-1)*Angle*time+angle;
			self.localEulerAngles=euler;
		}else time=0;

		if(IfImage)if(time>0)
		{
			// Both effects count down the same time field, so with both on it falls by
			// deltaTime*(1+smooth) each frame. ImageOver fires on the frame the fill completes.
			time-=Time.deltaTime*smooth;
			image.fillAmount=1-time ;
			if(time<=0)ImageOver.Invoke();
		}else time=0;
	}
}
