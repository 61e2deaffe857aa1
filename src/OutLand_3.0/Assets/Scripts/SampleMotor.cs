/*
 * Spins the object by Direction times Speed times 10 degrees per second (50 about z by default),
 * and only while a camera sees its renderer.
 */
using UnityEngine;

[AddComponentMenu("CALMEVIO_FightingSystem/Others/SampleMotor")]
[System.Serializable]
public class SampleMotor:MonoBehaviour{

	public float Speed=5;
	public Vector3 Direction=Vector3.forward;

	public virtual void  Update (){
		transform.Rotate(Direction*Time.deltaTime*Speed*10);
	}
	
	public virtual void  OnBecameVisible (){
		enabled=true;
	}
	
	public virtual void  OnBecameInvisible (){
		enabled=false;
	}

	public virtual void  Main (){}
}
