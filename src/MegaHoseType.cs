/*
 * Three hose cross-section types; Round is zero and the default.
 */
using UnityEngine;

public enum MegaHoseType
{
	Round,
	Rectangle,
	DSection
}
