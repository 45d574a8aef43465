/*
 * Ten easing curves; Sine is zero and so the default.
 */
using UnityEngine;

public enum MegaLoftEaseType
{
	Sine,
	Expo,
	Circ,
	Quad,
	Cubic,
	Quart,
	Quint,
	Back,
	Square,
	Lerp,
}
