// What every test starts from: the engine's reset, the example's scenes, the store unpaid, and
// the game's log caught for reading. Tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected const string Panels = "UI Root (3D)/Panels/";
	StringWriter log = new StringWriter();

	protected GameTest () {
		Host.Reset();
		Scenes.Register();
		Console.SetOut(log);
		IAP.userPays = false;
		IAP.androidPurchasedItems.Clear();
		GameStatics.isFreeMode = false;
		GameStatics.useSpecialMissile = false;
	}

	protected string Log { get { return log.ToString(); } }

	protected static GameState State { get { return GameStateManager.instance.currentGameState; } }

	protected static void Load (string scene) {
		Application.LoadLevel(scene);
		Host.Frames(2);
	}

	// A mission's briefing, as the airport leaves it: the level, then the game that it adds.
	protected static void Briefing (int campaign, int mission) {
		GameStatics.currentCampaign = campaign;
		GameStatics.currentMission = mission;
		Load("level" + campaign);
	}

	// From the briefing into the flight: play, the intro animation's Fire event, the launch.
	protected static void Launch () {
		Click(Panels + "EnemyIntroPanel/btnPlay");
		Host.Frames(2);
		Find("PlaneAnimated/animation").SendMessage("Fire");
		Host.Frames(32);
	}

	// The stick pulled toward the ground until the missile hits it.
	protected static void Crash () { Steer(new Vector3(0f, -0.3f, 0f), 420); }

	// A touch at the screen's origin, then dragged to the point and held for the frames.
	protected static void Steer (Vector3 point, int frames) {
		UICamera.touchCount = 1;
		UICamera.lastHit.point = Vector3.zero;
		Host.Frame();
		UICamera.lastHit.point = point;
		Host.Frames(frames);
		UICamera.touchCount = 0;
	}

	// The explosion animation's two events.
	protected static void Explode () {
		Find("ExplosionAnimated").SendMessage("OnExplosionStarted");
		Find("ExplosionAnimated").SendMessage("OnExplosionCompleted");
	}

	protected static GameObject Find (string path) { return Host.Find(path); }

	protected static string Text (string path) { return Find(path).GetComponent<UILabel>().text; }

	protected static void Click (string path) { Host.Find(path).SendMessage("OnClick"); }
}
