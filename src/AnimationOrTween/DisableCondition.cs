using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation or Tween event types.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Mirrors Direction's values: -1 after reverse, 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
