/*
 * Five loft rule types; Start is zero and so the default.
 */
using UnityEngine;

public enum MegaLoftRuleType
{
	Start,
	End,
	Filler,
	Regular,
	Placed,
}
