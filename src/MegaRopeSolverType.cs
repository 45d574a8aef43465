/*
 * Two rope solvers; Euler is zero and so the default.
 */
using UnityEngine;

public enum MegaRopeSolverType
{
	Euler,
	Verlet,
}
