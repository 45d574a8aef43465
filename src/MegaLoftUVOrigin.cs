/*
 * Two UV origins; SplineStart is zero and so the default.
 */
using UnityEngine;

public enum MegaLoftUVOrigin
{
	SplineStart,
	LoftStart,
}
