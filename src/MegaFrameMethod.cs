/*
 * Two frame methods; Old is zero and so the default.
 */
using UnityEngine;

public enum MegaFrameMethod
{
	Old,
	New,
}
