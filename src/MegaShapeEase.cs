/*
 * Two shape easing options; Linear is zero and the default.
 */
using UnityEngine;

public enum MegaShapeEase
{
	Linear,
	Sine,
}
