/*
 * Holds a start and end point in normalized animation time and a value for a material effect, plus
 * a link to the animation component on the same object.
 */
using System;

using UnityEngine;

[Serializable]
public class CALMEVIO_Effect_Material : MonoBehaviour {
	public CALMEVIO_Anim Anim;

	[Header("开始释放的时间和结束的时间")]
	[Range(0f,1f)]
	public float StartTime = 0.05f;

	[Range(0f,1f)]
	public float EndTime = 0.4f;

	public float Value;

	[HideInInspector]
	public float _Value;

	public virtual void Reset() {
		Anim = (CALMEVIO_Anim)GetComponent(typeof(CALMEVIO_Anim));
	}
}
