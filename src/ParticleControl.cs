/*
 * Plays this object's particle system on demand and, when it stops, moves the object out of view
 * to y = 500.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleControl : MonoBehaviour {
	private ParticleSystem Self;
	
	private Transform SelfT;
	
	public bool Open;

	public virtual void Start() {
		SelfT = transform;
	// Uses the legacy particleSystem shortcut on the same object. Nothing works before Start has
	// cached it.
	Self = particleSystem;
	}

	[ContextMenu("ParticleEnter")]
	public virtual void ParticleEnter() {
	// Simulating to time 0 rewinds the system so every enter starts from the beginning.
	Self.Simulate(0);
	Self.Play();
	Open = true;
	}

	public virtual void ParticleStay() {
	// Exits only when the playback time equals the duration.
	if (Self.time == Self.duration) {
	  ParticleExit();
	}
	}

	public virtual void ParticleExit() {
	Self.Stop();
	// The object ends at (0, 500, 0), whatever its earlier x and z.
	SelfT.position = Vector3.zero;
	Vector3 position = SelfT.position;
	position.y = 500;
	SelfT.position = position;
	Open = false;
	}
}
