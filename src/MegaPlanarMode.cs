/*
 * Three planar modes; Normal is zero and so the default.
 */
using UnityEngine;

public enum MegaPlanarMode
{
	Normal,
	Local, 
    World,	
}
