/*
 * Forwards the start and end events of the explosion animation to whichever of VictoryState or
 * GameoverState is current.
 */
using UnityEngine;

public class AnimeExploseCallback : MonoBehaviour {
	
	public void OnExplosionCompleted()
	{
		// Each check tests the current state on its own, and events that arrive in any other state
		// do nothing.
		if (GameStateManager.instance.currentGameState is VictoryState)
		{
			VictoryState gs = (VictoryState)GameStateManager.instance.currentGameState;
			gs.OnExplosionCompleted();
		}
		
		if (GameStateManager.instance.currentGameState is GameoverState)
		{
			GameoverState gs = (GameoverState)GameStateManager.instance.currentGameState;
			gs.OnExplosionCompleted();
		}
	}
	
	
	/// <summary>
	/// Uses the same dispatch as OnExplosionCompleted, for the start event.
	/// </summary>
	public void OnExplosionStarted()
	{
		if (GameStateManager.instance.currentGameState is VictoryState)
		{
			VictoryState gs = (VictoryState)GameStateManager.instance.currentGameState;
			gs.OnExplosionStarted();
		}
		
		if (GameStateManager.instance.currentGameState is GameoverState)
		{
			GameoverState gs = (GameoverState)GameStateManager.instance.currentGameState;
			gs.OnExplosionStarted();
		}
	}
}
