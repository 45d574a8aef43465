/*
 * Two image formats; Tga is zero and so the default.
 */
using UnityEngine;

public enum IMGFormat
{
	Tga,
	Jpg,
}
