/*
 * Demo driver that cycles through the whole list automatically through PlayAll and refreshes the
 * playing clip's status each frame. Number keys jump to entries 0 to 9.
 */
using UnityEngine;

[System.Serializable]
public class PlayCALMEVIOAnimExample2 : MonoBehaviour
{
	
	 public AnimationList AnimList;            // URS动画列表组件的引用
	 public CALMEVIO_Animation anim;                //占位符
	 public AnimationList AnimList1;           // 动画列表组件的引用(当第2个角色挂载同样脚本时需要用到)
	 public CALMEVIO_Animation anim1;               // 占位符(同上)
	 public int PlayID;                        // 播放动画的ID
	 public float angle;                       // 角度(占位符)
	 public float angle1;                      // 角度(占位符)
	
	
	
	public virtual void Start () {
		// 此处为占位符,无实质意义
	}
	
	public virtual void Update () {
		
		  //自动播放动画列表里的动画
		  AnimList.PlayAll(0, AnimList.AllCALMEVIO_Anims.Length-1);
		  
		  
		  // This runs after PlayAll, so PlayAll acts on the previous frame's status. With five
		  // clips, PlayAll wraps from index 4 back to 0.
		  if(AnimList.PlayingAnim) AnimList.PlayingAnim.CALMEVIOAnimBool(AnimList._Animation);   // 每帧检测动画播放状态
		  // This PlayID is separate from AnimList.PlayID, which is the value PlayAll uses. It only
		  // mirrors the same wrap-around.
		  if(AnimList.PlayingAnim && (AnimList.PlayingAnim.Anim.playing == 2)){
			// 动画完整播放一次后，切换到下一个动画ID
			if(PlayID<AnimList.AllCALMEVIO_Anims.Length - 1) { 
			PlayID=PlayID+1;
			}else{
			PlayID=0;
			}
		}
		
		
		// 动画列表触发动画
		if(Input.GetKey(KeyCode.Alpha1)){
		    // Keys 1 and 2 call Play every frame while held, while the other keys fire once per
		    // press.
		    AnimList.Play(0); 
		}
		
		if(Input.GetKey(KeyCode.Alpha2)){
			AnimList.Play(1); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			AnimList.Play(2); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			AnimList.Play(3); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha5)){
			AnimList.Play(4); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha6)){
			AnimList.Play(5); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha7)){
			AnimList.Play(6); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha8)){
			AnimList.Play(7); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha9)){
			AnimList.Play(8); 
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha0)){
			AnimList.Play(9); 
		}
		
		
	}
}
