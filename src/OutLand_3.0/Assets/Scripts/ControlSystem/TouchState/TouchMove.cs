/*
 * Turns the drag point's offset from the touch area into Axle, with each component in -1..1, and
 * Angle, in degrees from straight up. Both are recomputed on each UI_OnDrag call, and
 * UI_TouchReset zeroes Axle only.
 */
using UnityEngine;

//摇杆操控
[AddComponentMenu("CALMEVIO_FightingSystem/ControlSystem/TouchState/TouchMove")]
[System.Serializable]
public class TouchMove:MonoBehaviour{

	[Header("触摸的区域")]
	public RectTransform TouchArea;
	[Header("跟随的点")]
	public RectTransform TouchPoint;
	[Header("带限制的触摸(null为跟随手指)")]
	public RectTransform TouchPointLimit;
	[Header("限制长度（像素）")]
	public float Limit=100;
	[Header("返回的轴值")]
	public Vector2 Axle;
	[Header("针对12点方向的角度")]
	public float Angle;
	private float Length;

	public virtual void  Start (){
		// Makes the rect square; Length is half its width, so a 200-wide rect maps a 100-unit
		// offset to an axis value of 1.
		RectTransform rect=(RectTransform)transform;
		float W=rect.sizeDelta.x;
		rect.sizeDelta=new Vector2(W,W);
		Length=rect.sizeDelta.x/2;
	}

	public virtual void  UI_OnDrag (){
		if(!TouchArea||!TouchPoint)return;
		Axle.x=(TouchPoint.anchoredPosition.x-TouchArea.anchoredPosition.x)/Length;
		Axle.y=(TouchPoint.anchoredPosition.y-TouchArea.anchoredPosition.y)/Length;
		Axle.x=Mathf.Clamp(Axle.x,-1,1);
		Axle.y=Mathf.Clamp(Axle.y,-1,1);
		Angle=Vector3.Angle(TouchPoint.transform.position-TouchArea.transform.position,Vector3.up);
		// The optional limited point copies the drag point but is pulled back to Limit distance
		// from the area, measured between world positions.
		if(!TouchPointLimit)return;
		TouchPointLimit.position=TouchPoint.position;
		if((TouchPoint.position-TouchArea.position).magnitude>Limit){
			TouchPointLimit.position=(TouchPoint.position-TouchArea.position).normalized*Limit+TouchArea.position;
		}
	}

	public virtual void  UI_TouchReset (){
		TouchPoint.anchoredPosition=TouchArea.anchoredPosition;
		Axle=new Vector2(0,0);
	}

	public virtual void  Main (){}
}
