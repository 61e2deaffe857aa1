/*
 * Timed random roll: state (-1 means due), countdown, fresh-roll flag.
 */
using System;

[Serializable]
public class aiDatas {
	public int state;
	public float timer;
	public bool @bool;
}
