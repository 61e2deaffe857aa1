/*
 * Either drives or mirrors this object's AllAnimationsList play id and speed. When Enabled, Start
 * disables CharacterLogic, and each Update writes PlayID and PlaySpeed into AllAnimationsList and
 * eases the transform toward CharacterPosition and CharacterRotation. Otherwise Update copies the
 * list's values back into these fields.
 */
using UnityEngine;

[System.Serializable]
public class AnimationPlayForNetwork : MonoBehaviour
{
	public bool Enabled;	
	private Transform character;				// Reference to the current transform of the character	
	
     public int PlayID;             // 获取播放动画的ID
	public float PlaySpeed;        // 播放倍速
	private AllAnimationsList allAnimationsList;

	public Vector3 CharacterPosition;     // 获取角色坐标
	public Quaternion CharacterRotation;  // 获取角色角度
	   
	
	
	public virtual void Start () {
	       // Set up the references
		character = transform;
		allAnimationsList = GetComponent<AllAnimationsList>();
		CharacterPosition = character.position;
		CharacterRotation = character.rotation;
		if(Enabled)
		{
		  CharacterLogic logic = GetComponent<CharacterLogic>();
		  logic.enabled = false;
		}
	}

	
	public virtual void Update ()
	{
		if(Enabled)
		{
			CharacterAnimation ();
			CharacterTransform ();
		}
		else
		{
			PlayID = allAnimationsList.PlayID;
			PlaySpeed = allAnimationsList.PlaySpeed;
		}
	}
	
	
	public virtual void CharacterAnimation ()
	{
		allAnimationsList.PlayID = PlayID;
		allAnimationsList.PlaySpeed = PlaySpeed;
	}
	

	public virtual void CharacterTransform ()
	{
		// The interpolation factor is deltaTime*10, about 0.17 at 60 fps, so each frame covers
		// roughly a sixth of the remaining gap.
		character.position = Vector3.Lerp(transform.position,CharacterPosition,Time.deltaTime * 10);
		character.rotation = Quaternion.Lerp(transform.rotation,CharacterRotation,Time.deltaTime * 10);
	}

}
