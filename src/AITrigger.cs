/*
 * Trigger on the AI's move marker. While AI_Move is strafing left, right or back, touching an
 * object named Wall or NoWay reports a direction-tagged event to AITriggerSet. Other states and
 * names are ignored.
 */
using UnityEngine;

[System.Serializable]
public class AITrigger : MonoBehaviour  {
	public AI_Move ai_Move;

	public virtual void OnTriggerEnter (Collider hit) {	
		if(ai_Move.moveStateInfo == "LockMove_L")
		{
			if(hit.name=="Wall")ai_Move.AITriggerSet("LeftHitWall");
			if(hit.name=="NoWay")ai_Move.AITriggerSet("LeftNoWay");
		}
		if(ai_Move.moveStateInfo == "LockMove_R")
		{
			if(hit.name=="Wall")ai_Move.AITriggerSet("RightHitWall");
			if(hit.name=="NoWay")ai_Move.AITriggerSet("RightNoWay");
		}
		if(ai_Move.moveStateInfo == "LockMove_B")
		{
			if(hit.name=="Wall")ai_Move.AITriggerSet("BackHitWall");
			if(hit.name=="NoWay")ai_Move.AITriggerSet("BackNoWay");
		}
	}
}
