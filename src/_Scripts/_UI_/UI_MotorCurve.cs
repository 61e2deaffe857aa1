/*
 * Drives the object's uniform scale along Curve as time moves between 0 and 1 by unscaled frame
 * time, forward when playing and backward when rewinding, halting at either end; OnEnable plays,
 * Play fires PlayEvent, a rewind reaching 0 fires RewindOver, and Stop snaps back to the curve's
 * start.
 */
using UnityEngine;
using UnityEngine.Events;

//曲线缩放：播放时由0放大到1，倒放时缩回0；启用时自动播放；不受Time.timeScale影响(暂停、复活时也能播放)
[System.Serializable]
public class UI_MotorCurve : MonoBehaviour
{
	public AnimationCurve Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	public UnityEvent PlayEvent = new UnityEvent();
	public UnityEvent RewindOver = new UnityEvent();

	private float time;
	private int state;	//0=>停止 1=>播放 -1=>倒放

	public virtual void OnEnable()
	{
		Play();
	}

	public virtual void Play()
	{
		state = 1;
		PlayEvent.Invoke();
	}

	public virtual void Rewind()
	{
		state = -1;
	}

	public virtual void Stop()
	{
		state = 0;
		time = 0;
		transform.localScale = Vector3.one * Curve.Evaluate(time);
	}

	public virtual void Update()
	{
		if(state == 0) return;
		time = Mathf.Clamp01(time + state * Time.unscaledDeltaTime);
		transform.localScale = Vector3.one * Curve.Evaluate(time);
		if(state == 1 && time == 1) state = 0;
		if(state == -1 && time == 0)
		{
			state = 0;
			RewindOver.Invoke();
		}
	}
}
