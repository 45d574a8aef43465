using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation or Tween event types.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values keep stored settings stable if members are reordered.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
