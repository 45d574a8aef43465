// What every test starts from: the engine's reset, the example's scenes, the store unpaid, and
// the game's log caught for reading. Tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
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

	protected static void Load (string scene) {
		Application.LoadLevel(scene);
		Host.Frames(2);
	}

	protected static GameObject Find (string path) { return Host.Find(path); }

	protected static void Click (string path) { Host.Find(path).SendMessage("OnClick"); }
}
