/*
 * Four repeat behaviours; Loop is zero and so the default.
 */
using UnityEngine;

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong,
	None,
}
