/*
 * Animation events call these public methods to pass a fire-timing status string to the intro
 * state.
 */
using UnityEngine;

public class AnimIntroCallback : MonoBehaviour {
	
	public void Wait0()
	{
		SetStatus("wait0");
	}
	
	public void Wait1()
	{
		SetStatus("wait1");
	}
	
	public void Wait2()
	{
		SetStatus("wait2");
	}
	
	public void Fire()
	{
		SetStatus("fire");
	}
	
	public void TooLate()
	{
		SetStatus("toolate");
	}
	
	private void SetStatus(string status)
	{
		// Events that arrive while any other state is current are ignored.
		if (GameStateManager.instance.currentGameState is IntroGameState)
		{
			IntroGameState gs = (IntroGameState)GameStateManager.instance.currentGameState;
			gs.SetFireStatus(status);
		}
	}
}
