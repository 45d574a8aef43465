/*
 * Four rope types; Rope is zero and so the default.
 */
using UnityEngine;

public enum MegaRopeType
{
	Rope,
	Chain,
	Hose,
	Object,
}
