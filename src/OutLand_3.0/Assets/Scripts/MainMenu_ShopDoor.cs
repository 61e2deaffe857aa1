/*
 * Slides this object along its local z toward OpenHeight while Target is within 7 units
 * horizontally, and toward CloseHeight otherwise.
 */
using UnityEngine;

[AddComponentMenu("CALMEVIO_FightingSystem/Others/MainMenu_ShopDoor")]
[System.Serializable]
public class MainMenu_ShopDoor:MonoBehaviour{

	private Transform Door;
	public float OpenHeight;
	public float CloseHeight;
	public Transform Target;
	private Vector3 TargetPos;
	public bool DoorState;
	private float dis;

	public MainMenu_ShopDoor(){
		
	}

	public virtual void  Start (){
		Door=transform;
	}

	public virtual void  Update (){
		TargetPos=Target.position;
		// Copying the door's own y makes the distance horizontal only.
		TargetPos.y=Door.position.y;
		dis=(TargetPos - Door.position).sqrMagnitude;
		// Squared distance is compared with 7*7, which avoids a square root.
		DoorState=dis<7*7;
		// A fixed per-frame fraction eases the motion, fast at first and slowing near the goal.
		Door.localPosition=new Vector3(Door.localPosition.x,Door.localPosition.y,Mathf.Lerp(Door.localPosition.z,DoorState?OpenHeight:CloseHeight,Time.deltaTime*2));
	}

	public virtual void  Main (){}
}
