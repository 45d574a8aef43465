/*
 * Two loft colour modes and thirteen loft types; each enum's first member is its zero default.
 */
using UnityEngine;

[System.Serializable]
public enum MegaLoftColMode { Loft, Path, }

public enum MegaLoftType
{
	Simple,
	Complex,
	Clone,
	CloneRules,
	CloneSimple,
	CloneSpline,
	CloneSplineRules,
	CloneSplineSimple,
	Scatter,
	ScatterSimple,
	ScatterSpline,
	MultiMaterial,
	MultiMaterialComplex,
}
