/*
 * Three axis choices, valued zero, one and two in order.
 */
using UnityEngine;

public enum MegaAxis
{
	X,
	Y,
	Z,
}
