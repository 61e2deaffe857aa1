/*
 * Bundles Transform references for the head, arms, legs and weapon so other code can reach each
 * bone through one object.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these references when this class is a field of a serialized object.
/// </summary>
[Serializable]
public class BoneTransforms { public Transform HeadT; public Transform Hand_LT; public Transform Fore_LT; public Transform Hand_RT; public Transform Fore_RT; public Transform Foot_LT; public Transform Calf_LT; public Transform Foot_RT; public Transform Calf_RT; public Transform Upper_LT; public Transform Upper_RT; public Transform Thigh_LT; public Transform Thigh_RT; public Transform WeaponT; }
