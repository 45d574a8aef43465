/*
 * Two handle types; Position is zero and so the default.
 */
using UnityEngine;

public enum MegaHandleType
{
	Position,
	Free,
}
