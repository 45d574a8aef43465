using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation or Tween event types.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values: the sign gives the playback direction, and zero toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
