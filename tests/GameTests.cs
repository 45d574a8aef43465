/*
 * Plays the level scene end to end through the shared helpers: Briefing sets up a campaign and
 * mission, Launch, Crash, Explode and Steer move the flight on, and Host frames advance time. Each
 * test then checks the game state in State, the current camera, which panels are active, audio,
 * positions and saved PlayerPrefs. Several tests count frames exactly, so they pin speeds and
 * durations.
 */
using UnityEngine;
using Xunit;

public class GameTests : GameTest {
	[Fact]
	public void LevelAddsGameAndColours () {
		Briefing(1, 0);
		Assert.NotNull(Find("GameManager"));
		Assert.Equal(Color.white, RenderSettings.fogColor);
		Assert.Equal("sky1", RenderSettings.skybox.name);
		Assert.Equal(Color.black, Find("CityMaterialColorizer").GetComponent<CityMaterialColorizer>().routeMaterial.color);
	}

	[Fact]
	public void EnemyBriefing () {
		Briefing(1, 4);
		Assert.True(Find(Panels + "EnemyIntroPanel").activeSelf);
		Assert.False(Find(Panels + "HUDPanel").activeSelf);
		Assert.Equal("TargetIntroCamera", CameraManager.current.name);
		// The mission index is zero-based, so Briefing(1, 4) labels the intro MISSION 5.
		Assert.Equal("MISSION 5", Text(Panels + "EnemyIntroPanel/currentMissionLabel"));
		Assert.Equal(Color.white, Find(Panels + "EnemyIntroPanel/Sprite").GetComponent<UISprite>().color);
		Assert.True(Find("briefingLoop").audio.isPlaying);
		Host.Frame();
		// One frame is needed before the intro camera rig is placed at the enemy's camPosition.
		Assert.Equal(Find("EnemyOrder/enemy4/camPosition").transform.position, Find("EnemyIntroAnimated").transform.position);
		Click(Panels + "EnemyIntroPanel/btnPlay");
		Host.Frame();
		Assert.False(Find("briefingLoop").audio.isPlaying);
		Assert.IsType<IntroGameState>(State);
	}

	// Unpaid nothing changes; paid, the offer closes and its confirm popup loads its scene.
	[Fact]
	public void PurchasePopups () {
		Briefing(0, 19);
		Click(Panels + "PopupPurchaseCampaign1/btnPurchase");
		// The first click comes before IAP.userPays is set, so the offer stays open.
		Assert.True(Find(Panels + "PopupPurchaseCampaign1").activeSelf);
		IAP.userPays = true;
		Click(Panels + "PopupPurchaseCampaign1/btnPurchase");
		Assert.False(Find(Panels + "PopupPurchaseCampaign1").activeSelf);
		Click(Panels + "PopupPurchaseCampaign1Confirm/btnPlay");
		Host.Frame();
		Assert.Equal("airportCampaign1", Application.loadedLevelName);
		// Saved prefs are wiped so the campaign bought above does not change the second briefing,
		// whose bundle offer is then bought with userPays still true.
		PlayerPrefs.DeleteAll();
		Briefing(0, 12);
		Click(Panels + "PopupBundle/btnPurchase");
		Assert.False(Find(Panels + "PopupBundle").activeSelf);
		Assert.True(Find(Panels + "PopupBundleConfirm").activeSelf);
	}

	[Fact]
	public void ControlPopup () {
		const string popup = Panels + "PopupControl/";
		PlayerPrefs.SetInt("isInvertAxis", 1);
		Briefing(0, 0);
		Assert.True(Find(Panels + "PopupControl").activeSelf);
		// The button of the current control type is disabled, as clicking gyro then shows, so
		// touch starts selected here.
		Assert.False(Find(popup + "btnTouch").GetComponent<UIButton>().isEnabled);
		Assert.Equal("checked", Find(popup + "btnAxis").GetComponent<UIButton>().normalSprite);
		Click(popup + "btnGyro");
		Assert.Equal("gyro", PlayerPrefs.GetString("controlType"));
		Assert.False(Find(popup + "btnGyro").GetComponent<UIButton>().isEnabled);
		Click(popup + "btnAxis");
		Assert.Equal(0, PlayerPrefs.GetInt("isInvertAxis"));
		Click(popup + "btnOK");
		Assert.False(Find(Panels + "PopupControl").activeSelf);
	}

	[Fact]
	public void PlaneIntro () {
		Briefing(1, 25);
		Find("energy0").GetComponent<Energy>().Hide();
		// energy0 is hidden and energy2 moved before the intro, so the checks below can see the
		// intro show the one and hide the other.
		Find("energy2").transform.position = new Vector3(40f, 215f, 4000f);
		Click(Panels + "EnemyIntroPanel/btnPlay");
		Host.Frame();
		Assert.True(Find(Panels + "LaunchPanel").activeSelf);
		Assert.Equal("IntroCamera", CameraManager.current.name);
		Assert.Equal("PlaneContainer", Find("Missil0").transform.parent.gameObject.name);
		Assert.False(Find("Missil0/fire").activeSelf);
		Assert.True(Find("PlaneAnimated").audio.isPlaying);
		// The plane has moved 50/60 units past z 970 after the one frame stepped above.
		Assert.Equal(new Vector3(0f, 220f, 970f + 50f / 60f), Find("PlaneAnimated").transform.position);
		Assert.True(Find("energy0/modelContainer").activeSelf);
		Assert.False(Find("energy2/modelContainer").activeSelf);
		Animator animator = Find("PlaneAnimated/animation").GetComponent<Animator>();
		Assert.Equal("IntroPlane", animator.stateName);
		Click(Panels + "LaunchPanel/btnSkip");
		Assert.Equal(0.7f, animator.normalizedTime);
		Find("PlaneAnimated/animation").SendMessage("Fire");
		Assert.Equal(new Vector3(0f, 220f, 1387.2f), Find("PlaneAnimated").transform.position);
		Host.Frame();
		Assert.IsType<LaunchingState>(State);
	}

	[Fact]
	public void MissileLaunch () {
		Briefing(0, 0);
		Click(Panels + "EnemyIntroPanel/btnPlay");
		Host.Frames(2);
		Find("PlaneAnimated/animation").SendMessage("Fire");
		Host.Frame();
		Assert.Equal("Main Camera", CameraManager.current.name);
		// On launch the missile is taken out of PlaneContainer into the world, and the main camera
		// follows it at an offset of (0, 2, -5).
		Assert.Null(Find("Missil0").transform.parent);
		Vector3 missile = Find("Missil0").transform.position;
		Assert.True(missile.y < 150f);
		Assert.Equal(missile + new Vector3(0f, 2f, -5f), Find("Main Camera").transform.position);
		Host.Frames(29);
		// The launch lasts exactly 30 frames after Fire: still LaunchingState after 30 frames,
		// DrivingState on the 31st.
		Assert.IsType<LaunchingState>(State);
		Host.Frame();
		Assert.IsType<DrivingState>(State);
	}

	[Fact]
	public void Flight () {
		Briefing(0, 0);
		Launch();
		Assert.True(Find(Panels + "HUDPanel").activeSelf);
		Assert.Equal(new Vector3(-420f, -250f, 0f), Find(Panels + "HUDPanel/stick").transform.localPosition);
		Assert.True(Find("EnemyTarget").GetComponent<GUITexture>().enabled);
		// Without steering, 400 frames are enough to reach VictoryState with enemy0 exploded.
		Host.Frames(400);
		Assert.IsType<VictoryState>(State);
		Assert.True(Find("EnemyOrder/enemy0/fire").activeSelf);
		Assert.Equal("ExplosedEnemy", Find("EnemyOrder/enemy0/enemyModel").renderer.sharedMaterial.name);
	}

	[Fact]
	public void Victory () {
		Briefing(0, 0);
		Launch();
		Host.Frames(400);
		Assert.Equal(1, PlayerPrefs.GetInt("campaign0Level"));
		Assert.Equal(Vector3.zero, Find("Missil0").transform.position);
		Assert.Equal("ExplosionCamera", CameraManager.current.name);
		Find("ExplosionAnimated").SendMessage("OnExplosionStarted");
		Assert.True(Find(Panels + "OptionPanel").activeSelf);
		// OptionPanel appears when the explosion starts, while the victory navigation stays hidden
		// until OnExplosionCompleted.
		Assert.False(Find(Panels + "VictoryPanel/navigation").activeSelf);
		Find("ExplosionAnimated").SendMessage("OnExplosionCompleted");
		Assert.True(Find(Panels + "AutopromoPanel").activeSelf);
		Assert.True(Find("endLoop").audio.isPlaying);
		Click(Panels + "VictoryPanel/navigation/btnRate");
		Assert.Contains("OpenURL market://details?id=com.elvevo.airstrike.bomber", Log);
		Click(Panels + "VictoryPanel/navigation/btnNext");
		Host.Frame();
		// Next moves on to mission index 1, labeled MISSION 2.
		Assert.Equal("MISSION 2", Text(Panels + "EnemyIntroPanel/currentMissionLabel"));
	}

	[Fact]
	public void Gameover () {
		Briefing(0, 1);
		Launch();
		Crash();
		Assert.IsType<GameoverState>(State);
		Explode();
		Assert.Equal("1", Text(Panels + "GameoverPanel/navigation/btnSpecial/specialMissileCountField"));
		Click(Panels + "GameoverPanel/navigation/btnSpecial");
		Host.Frame();
		// The default of -1 tells a stored 0 apart from a missing key: using the one special
		// missile leaves 0 and mounts Missile4 on the plane.
		Assert.Equal(0, PlayerPrefs.GetInt("specialMissileCount", -1));
		Assert.Equal("PlaneContainer", Find("Missile4").transform.parent.gameObject.name);
	}

	[Fact]
	public void GameCompleted () {
		Load("gameCompleted");
		Click("GameCompleted/btnNext");
		Host.Frame();
		Assert.Equal("home", Application.loadedLevelName);
	}

	[Fact]
	public void EnergyMarkers () {
		Briefing(0, 11);
		Launch();
		GUITexture near = Find("energy0/energyTarget").GetComponent<GUITexture>();
		Assert.True(near.enabled);
		// The nearest marker's width scales between 60 and 120, energy1's keeps 50 and energy2's
		// is off.
		Assert.InRange(near.pixelInset.width, 60f, 120f);
		Assert.Equal(50f, Find("energy1/energyTarget").GetComponent<GUITexture>().pixelInset.width);
		Assert.False(Find("energy2/energyTarget").GetComponent<GUITexture>().enabled);
		// The model container has been turned, so its rotation's w differs from the identity's.
		Assert.NotEqual(Quaternion.identity.w, Find("energy0/modelContainer").transform.rotation.w);
		Find("energy0").GetComponent<Energy>().Take();
		Host.Frame();
		// Taking the energy hides its marker on the next frame and shows gainParticles; Reset
		// shows the model again.
		Assert.False(near.enabled);
		Assert.True(Find("energy0/gainParticles").activeSelf);
		Find("energy0").GetComponent<Energy>().Reset();
		Assert.True(Find("energy0/modelContainer").activeSelf);
	}

	[Fact]
	public void EnemyStates () {
		Briefing(0, 0);
		Enemy enemy = Find("EnemyOrder/enemy1").GetComponent<Enemy>();
		Vector3 start = enemy.transform.position;
		Assert.False(Find("EnemyOrder/enemy1/fire").activeSelf);
		Host.Frames(10);
		Assert.Equal(start, enemy.transform.position);
		enemy.Activate();
		Host.Frames(10);
		Assert.NotEqual(start, enemy.transform.position);
		enemy.Explode();
		Assert.Equal("ExplosedEnemy", Find("EnemyOrder/enemy1/enemyModel").renderer.sharedMaterial.name);
		// Explode swaps the material, stops the path follower and lights the fire, which StopFire
		// puts out.
		Assert.False(enemy.GetComponent<MegaPathFollow>().animate);
		Assert.True(Find("EnemyOrder/enemy1/fire").activeSelf);
		enemy.StopFire();
		Assert.False(Find("EnemyOrder/enemy1/fire").activeSelf);
	}

	[Fact]
	public void Scenery () {
		Briefing(0, 0);
		Host.Frames(58);
		// Positions after 58 frames are checked to 2 decimal places; moving the walkway must not
		// turn the pedestrian.
		Assert.Equal(-100f, Find("car").transform.position.x, 2);
		Assert.Equal(-6.5f, Find("car").transform.position.z, 2);
		Assert.Equal(new Vector3(-150f, 0f, 87f), Find("pedestrian").transform.position);
		Assert.Equal(Quaternion.identity.w, Find("pedestrian").transform.rotation.w, 4);
		Find("walkway").transform.position = new Vector3(50f, 0f, 0f);
		Host.Frame();
		Assert.Equal(Quaternion.identity.w, Find("pedestrian").transform.rotation.w, 4);
	}

	[Fact]
	public void CamerasPanelsAndViewport () {
		Briefing(0, 0);
		Assert.False(Find("UI Root (3D)/PlaneMarker/label").activeSelf);
		CameraManager.SetCamera("IntroCamera");
		Assert.False(Find("Main Camera").activeSelf);
		// An unknown name keeps current as IntroCamera but leaves the IntroCamera object inactive.
		CameraManager.SetCamera("none");
		Assert.Equal("IntroCamera", CameraManager.current.name);
		Assert.False(Find("PlaneAnimated/IntroCamera").activeSelf);
		PanelManager.ActivatePanel("HUDPanel");
		Assert.True(Find(Panels + "HUDPanel").activeSelf);
		PanelManager.DeactivatePanel("HUDPanel");
		Assert.False(Find(Panels + "HUDPanel").activeSelf);
		CameraManager.SetCamera("IntroCamera");
		Host.Frame();
		// The plane marker's label shows under IntroCamera, at local y -69.3, and hides under
		// TargetIntroCamera.
		Assert.True(Find("UI Root (3D)/PlaneMarker/label").activeSelf);
		Assert.Equal(-69.3f, Find("UI Root (3D)/PlaneMarker").transform.localPosition.y, 1);
		CameraManager.SetCamera("TargetIntroCamera");
		Host.Frame();
		Assert.False(Find("UI Root (3D)/PlaneMarker/label").activeSelf);
		Camera viewport = Find("ViewportCamera").camera;
		// The viewport is centered: its left edge plus half its width is 0.5, and its
		// orthographicSize equals its height.
		Assert.Equal(0.5f, viewport.rect.x + viewport.rect.width / 2f, 3);
		Assert.Equal(0.346f, viewport.rect.height, 3);
		Assert.Equal(viewport.rect.height, viewport.orthographicSize);
	}

	[Fact]
	public void DebugTools () {
		Briefing(0, 0);
		Launch();
		Steer(new Vector3(5f, 0f, 0f), 90);
		Host.Frames(150);
		Assert.IsType<DrivingState>(State);
		// Steering 5 along x for 90 frames makes the missile collide yet stay in DrivingState, so
		// the debug Next button is what forces VictoryState.
		Assert.Contains("missile colide", Log);
		Click("UI Root (3D)/DebugPanel/btnNext");
		Host.Frame();
		Assert.IsType<VictoryState>(State);
		Load("trailer");
		Assert.Equal("level0", Application.loadedLevelName);
	}
}
