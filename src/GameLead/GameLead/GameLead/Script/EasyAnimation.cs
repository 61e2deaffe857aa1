/*
 * Plays one legacy Animation clip and raises playOver when it finishes. Start attaches an
 * animation event named Over at the clip's end, and that event calls Over on this object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class EasyAnimation : MonoBehaviour {
	
	public AnimationClip animClip;

	private AnimationEvent @event;

	public UnityEvent playOver;

	public EasyAnimation() {
		@event = new AnimationEvent();
		playOver = new UnityEvent();
	}

	public virtual void Start() {
	@event.functionName = "Over";
	@event.time = animation[animClip.name].length;
	// AddEvent changes the clip itself, so the check stops a second "Over" event being added each
	// time this starts.
	if (Array.FindIndex(animClip.events, e => e.functionName == "Over") < 0)
	animClip.AddEvent(@event);
	}

	public virtual void Play() {
	animation.enabled = true;
	animation.Play(animClip.name);
	}

	public virtual void Over() {
	playOver.Invoke();
	Debug.Log("动画播放完毕");
	// Disabling the Animation component after the clip ends leaves it idle until Play enables it
	// again.
	animation.enabled = false;
	}
}
