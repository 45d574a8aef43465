/*
 * Drives the airport scenes through the shared test helpers: each test sets the campaign and
 * mission in GameStatics, loads a scene or adds a loader, sends the scene's animation messages and
 * clicks buttons, then steps Host frames and checks the log, panel states, the animator speed and
 * the loaded level.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AirportTests : GameTest {
	[Fact]
	public void AirportIntro () {
		GameStatics.currentCampaign = 1;
		GameStatics.currentMission = 7;
		Load("airportCampaign1");
		Assert.Contains("Airport intro / campaign 1 / Start", Log);
		Assert.False(Find("UI Root/PurchasePanel").activeSelf);
		// Mission 7 survives because the scene's campaign matches the current one; the next test
		// shows a different campaign resetting it to 0.
		Assert.Equal(7, GameStatics.currentMission);
		Find("Airport").SendMessage("OnPlaneDisplayed");
		Assert.Equal(0f, Find("Airport").GetComponent<Animator>().speed);
		Assert.Equal("$1.99", Text("UI Root/PurchasePanel/priceField"));
		// With IAP.userPays not set the purchase is canceled and the animator stays paused at
		// speed 0.
		Click("UI Root/PurchasePanel/btnYes");
		Assert.Contains("Airport intro / campaign 1 / Purchase canceled", Log);
		Assert.Equal(0f, Find("Airport").GetComponent<Animator>().speed);
		Click("UI Root/PurchasePanel/btnNo");
		Host.Frame();
		Assert.Equal("home", Application.loadedLevelName);
	}

	// Another campaign restarts at mission 0; a paid purchase lets the intro run on to the level,
	// which loads once.
	[Fact]
	public void AirportCampaignSwitchAndFlight () {
		GameStatics.currentCampaign = 0;
		GameStatics.currentMission = 7;
		Load("airportCampaign2");
		Assert.Equal(2, GameStatics.currentCampaign);
		Assert.Equal(0, GameStatics.currentMission);
		Find("Airport").SendMessage("OnPlaneDisplayed");
		IAP.userPays = true;
		Click("UI Root/PurchasePanel/btnYes");
		Assert.Equal(1f, Find("Airport").GetComponent<Animator>().speed);
		Assert.False(Find("UI Root/PurchasePanel").activeSelf);
		Find("Airport").SendMessage("OnFlyCompleted");
		// The second message must not start another load, which the single log match at the end
		// checks.
		Find("Airport").SendMessage("OnFlyCompleted");
		Assert.True(Find("UI Root/PopupLoading/popupContent").activeSelf);
		Host.Frames(5);
		Assert.Equal("airportCampaign2", Application.loadedLevelName);
		Host.Frames(10);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Single(Regex.Matches(Log, "Scene loaded: level2"));
	}

	[Fact]
	public void AirportLevelLoader () {
		GameStatics.currentCampaign = 2;
		new GameObject("Airport").AddComponent<AirportLevelLoader>();
		Host.Frames(10);
		Assert.Contains("almost done", Log);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Find("Airport").SendMessage("GoLevel");
		Host.Frame();
		Assert.Equal("level0", Application.loadedLevelName);
	}
}
