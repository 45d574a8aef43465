/*
 * Runs one GameState at a time. SetGameState only queues a state. On the next FixedUpdate the
 * current state is disposed, the queued one becomes current and is started, and the queue is
 * cleared. Update forwards frame updates to the current state. Every static call goes through the
 * instance stored in Awake.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
	public static GameStateManager instance;
	[HideInInspector]public GameState currentGameState;
	[HideInInspector]public GameState nextGameState;
	

	
	public static void SetGameState( GameState gameState){
		// A second call before the next FixedUpdate overwrites the first queued state, so only the
		// last one is started.
		instance.nextGameState = gameState;
	}

	void Awake()
	{
		instance = this;
	}
	
	public static void KillCurrent()
	{
		if( instance.currentGameState != null )
		{
			instance.currentGameState.Dispose();
			instance.currentGameState = null;
		}
	}

	void FixedUpdate()
	{
		if( instance.nextGameState != null )
		{
			if( instance.currentGameState != null )
			{
				KillCurrent();
			}
			
			instance.currentGameState = instance.nextGameState;
			instance.currentGameState.Start();
			instance.nextGameState = null;
		}
	}

	void Update()
	{
		if( instance.currentGameState != null )
		{
			instance.currentGameState.Update();
		}
	}
}
