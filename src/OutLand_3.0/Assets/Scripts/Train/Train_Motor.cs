/*
 * Loops the object from local height 100, easing down toward 0. Once below 0.1 it waits about ten
 * seconds, then drops away ever faster until Timer passes 30, and it jumps back to 100.
 */
using UnityEngine;

[AddComponentMenu("CALMEVIO_FightingSystem/Others/Train_Motor")]
[System.Serializable]
public class Train_Motor:MonoBehaviour{

	private Transform self;
	public bool Arrived;
	public float Timer;

	public virtual void  Start (){

		self=transform;
		self.localPosition=new Vector3(self.localPosition.x,100,self.localPosition.z);
	}

	public virtual void  Update (){

		if(Timer==0&&!Arrived){
			self.localPosition=new Vector3(self.localPosition.x
			,Mathf.Lerp(self.localPosition.y,0,Time.deltaTime)
			,self.localPosition.z);
		}
		// True for y in [0, 0.1); for example, 0.05 gives 0.
		if(Mathf.FloorToInt(self.localPosition.y*10)==0){
			Timer+=Time.deltaTime;
			Arrived=true;
		}
		if(Timer>10&&Arrived){//离开
			Timer+=Time.deltaTime;
			self.localPosition=new Vector3(self.localPosition.x
			,self.localPosition.y-Time.deltaTime*(Timer-10)*8
			,self.localPosition.z);
		}
		if(Timer>30&&Arrived){
			Timer=0;
			Arrived=false;
			self.localPosition=new Vector3(self.localPosition.x,100,self.localPosition.z);
		}
	}

	public virtual void  Main (){}
}
