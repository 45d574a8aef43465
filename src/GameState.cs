/*
 * Contract for phases run by the state manager: started once, updated per frame, disposed when
 * replaced.
 */
using UnityEngine;

public abstract class GameState
{
	public abstract void Start ();
	public abstract void Update ();
	public abstract void Dispose ();
}
