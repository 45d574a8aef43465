/*
 * Four mesh shape types; Fill is zero and so the default.
 */
using UnityEngine;

public enum MeshShapeType
{
	Fill,
	Tube,
	Box,
	Ribbon,
}
