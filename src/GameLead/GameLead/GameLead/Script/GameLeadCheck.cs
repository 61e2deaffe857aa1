/*
 * Unity component with empty, overridable Start and Update hooks for subclasses.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLeadCheck : MonoBehaviour {

	public virtual void Start() {

	}

	public virtual void Update() {

	}
}
