/*
 * Four smoothing options; SMOOTHALL is zero and so the default.
 */
using UnityEngine;

public enum MegaHoseSmooth
{
	SMOOTHALL,
	SMOOTHNONE,
	SMOOTHSIDES,
	SMOOTHSEGS
}
