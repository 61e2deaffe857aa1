/*
 * Serializable settings for one shake axis: remaining duration, oscillation speed and amplitude
 * multiplier.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeData
{
	[Header("@开头，#结尾，代表一个时间比例(0~1)")]
	public string times;
	
	[Header("持续时间")]
	public float time;
	
	[Range(0, 10)]
	public int speed;
	
	[Range(1, 10)]
	public int length;
	
	public ShakeData()
	{
		speed = 5;
		length = 1;
	}
}
