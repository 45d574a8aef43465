using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {
	static int Requests (string log) { return Regex.Matches(log, "interstitial requested").Count; }

	// Only every n-th call may show, and only when the picked network's ad is ready; a missed slot
	// is retried at the next call, and every second miss picks a network again.
	[Fact]
	public void AdsMediatorSlots () {
		Load("home");
		Host.Frame();
		int calls = 1;
		while (!ElvevoAdsMediator.hasCachedInterstitial(3)) {
			calls++;
		}
		Assert.InRange(calls, 1, 3);
		ElvevoAdsMediator.showInterstitial();
		int requests = Requests(Log);
		Assert.False(ElvevoAdsMediator.hasCachedInterstitial(3));
		Assert.False(ElvevoAdsMediator.hasCachedInterstitial(3));
		Assert.False(ElvevoAdsMediator.hasCachedInterstitial(3));
		Assert.False(ElvevoAdsMediator.hasCachedInterstitial(3));
		Assert.Equal(requests + 1, Requests(Log));
		Host.Frame();
		Assert.True(ElvevoAdsMediator.hasCachedInterstitial(3));
	}

	// The bundle owns every campaign; a paid purchase owns its product.
	[Fact]
	public void StoreOwnership () {
		const string campaign = "UI Root/CampaignList/Campaign";
		Load("home");
		IAP.userPays = true;
		Click(campaign + "1/mainBackground");
		Assert.Contains("Purchase succeed / com.elvevo.airstrike.bomber.eagle", Log);
		Assert.Equal("PLAY", Text(campaign + "1/priceField"));
		Assert.False(InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.sukoi"));
		InAppPurchase.instance.Purchase("com.elvevo.airstrike.bomber.bundle", (succeeded, error) => { });
		Assert.True(InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.sukoi"));
		Assert.Equal("PLAY", Text(campaign + "2/priceField"));
		Click(campaign + "2/mainBackground");
		Host.Frame();
		Assert.Equal("airportCampaign2", Application.loadedLevelName);
	}

	// Outside free mode, by campaign and mission; a popup grows to full size, shows its price,
	// and its black background closes it.
	[Fact]
	public void BriefingPopups () {
		string[] popups = { "PopupControl", "PopupBundle", "PopupPurchaseCampaign1", "PopupPurchaseCampaign2", "PopupMissile1", "PopupEnergy", "PopupMissile2" };
		int[,] missions = { { 0, 0 }, { 0, 12 }, { 0, 19 }, { 1, 10 }, { 0, 3 }, { 0, 6 }, { 0, 7 } };
		for (int i = 0; i < popups.Length; i++) {
			Briefing(missions[i, 0], missions[i, 1]);
			Assert.Equal(popups[i], string.Join(" ", popups.Where(p => Find(Panels + p).activeSelf)));
		}
		Briefing(0, 5);
		Assert.DoesNotContain(popups, p => Find(Panels + p).activeSelf);
		GameStatics.isFreeMode = true;
		Briefing(0, 0);
		Assert.DoesNotContain(popups, p => Find(Panels + p).activeSelf);
		GameStatics.isFreeMode = false;
		Briefing(0, 12);
		Assert.Equal(0.7f, Find(Panels + "PopupBundle").transform.localScale.x);
		Host.Frames(40);
		Assert.Equal(1f, Find(Panels + "PopupBundle").transform.localScale.x);
		Assert.Equal("$2.99", Text(Panels + "PopupBundle/priceField"));
		Click(Panels + "PopupBundle/backgroundBlack");
		Assert.False(Find(Panels + "PopupBundle").activeSelf);
		PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.sukoi", 1);
		Briefing(0, 12);
		Assert.False(Find(Panels + "PopupBundle").activeSelf);
	}

	// The current mission's enemy, the three before it burning, older ones destroyed, later ones
	// upcoming; a plane's model shows only while it is the current mission.
	[Fact]
	public void EnemyMaterialsByMission () {
		Briefing(0, 5);
		string[] states = Enumerable.Range(0, 7).Select(i => Find("EnemyOrder/enemy" + i + "/enemyModel").renderer.sharedMaterial.name
			+ (Find("EnemyOrder/enemy" + i + "/fire").activeSelf ? " burning" : string.Empty)).ToArray();
		Assert.Equal(new[] { "ExplosedEnemy", "ExplosedEnemy", "ExplosedEnemy burning", "ExplosedEnemy burning", "ExplosedEnemy burning", "CurrentEnemy", "OtherEnemy" }, states);
		Assert.False(Find("EnemyOrder/enemy0/enemyModel").activeSelf);
	}

	// Energy drains 0.06 a second; a pickup ahead adds 0.35; under 0.2 the alarm sounds and the
	// gauge flashes red; at 0 the missile's fire stops and it falls.
	[Fact]
	public void EnergyDrainPickupsAndAlarm () {
		Briefing(0, 1);
		Launch();
		UISprite gauge = Find("HUD3D/gauge").GetComponent<UISprite>();
		Host.Frames(600);
		float before = gauge.fillAmount;
		Host.Frames(60);
		Assert.Equal(0.322f * 0.06f, before - gauge.fillAmount, 4);
		before = gauge.fillAmount;
		Find("energy0").transform.position = Find("Missil0").transform.position + new Vector3(0f, 0f, 15f);
		Host.Frame();
		Assert.Equal(0.322f * 0.35f, gauge.fillAmount - before, 2);
		Assert.True(Find("bonusEnergy").audio.isPlaying);
		Host.Frames(560);
		Assert.InRange(gauge.fillAmount, 0.01f, 0.2f * 0.322f);
		Assert.True(Find("energyAlert").audio.isPlaying);
		bool flashed = false;
		for (int i = 0; i < 30; i++) {
			Host.Frame();
			flashed |= gauge.color.Equals(Color.red);
		}
		Assert.True(flashed);
		Host.Frames(220);
		Assert.False(Find("Missil0/fire").activeSelf);
		float height = Find("Missil0").transform.position.y;
		Host.Frames(60);
		Assert.True(Find("Missil0").transform.position.y < height);
	}

	// Tilt hides the stick and steers where the missile points, not inverted with isInvertAxis 1;
	// campaign 1's HUD is green; hitting anything but the enemy, or leaving the box, is game over.
	[Fact]
	public void FlightSteering () {
		PlayerPrefs.SetString("controlType", "gyro");
		PlayerPrefs.SetInt("isInvertAxis", 1);
		Briefing(1, 1);
		Launch();
		Assert.Equal(new Vector3(5000f, 5000f, 0f), Find(Panels + "HUDPanel/stick").transform.localPosition);
		Assert.Equal(Color.green, Find("HUD3D/gauge").GetComponent<UISprite>().color);
		Input.acceleration = new Vector3(-0.3f, 0f, 0.3f);
		Host.Frames(120);
		Assert.True(Find("Missil0").transform.position.x < 0f);
		Assert.True(Find("Missil0").transform.position.y < 215f);
		Host.Frames(400);
		Assert.Contains("Campaign 1 / Mission 1 / Gameover", Log);
		PlayerPrefs.SetInt("isInvertAxis", 0);
		Input.acceleration = Vector3.zero;
		Briefing(0, 1);
		Launch();
		Input.acceleration = new Vector3(0f, 0f, 0.4f);
		Host.Frames(600);
		Assert.IsType<GameoverState>(State);
		Assert.True(Find("AbstractExplosion").transform.position.y > 400f);
	}

	// After the last mission, the next unfinished campaign's airport, wrapping round; none left:
	// gameCompleted; in free mode a random mission, and no progress saved.
	[Fact]
	public void VictoryNext () {
		PlayerPrefs.SetInt("campaign2Level", 50);
		Win(1, 48);
		Assert.Equal("MISSION 50", Text(Panels + "EnemyIntroPanel/currentMissionLabel"));
		Win(1, 49);
		Assert.Equal("airportCampaign0", Application.loadedLevelName);
		PlayerPrefs.SetInt("campaign0Level", 20);
		Win(1, 49);
		Assert.Equal("gameCompleted", Application.loadedLevelName);
		GameStatics.isFreeMode = true;
		PlayerPrefs.SetInt("campaign0Level", 5);
		Win(0, 3);
		Assert.Equal(5, PlayerPrefs.GetInt("campaign0Level"));
		Assert.InRange(GameStatics.currentMission, 0, 19);
		Assert.IsType<EnemyIntroState>(State);
	}

	void Win (int campaign, int mission) {
		Briefing(campaign, mission);
		Click("UI Root (3D)/DebugPanel/btnNext");
		Host.Frame();
		Explode();
		Click(Panels + "VictoryPanel/navigation/btnNext");
		Host.Frame();
	}

	// With none left, special opens the missile offer: unpaid it logs the error; paid the missile
	// is consumed and five more are shown.
	[Fact]
	public void SpecialMissileCount () {
		PlayerPrefs.SetInt("specialMissileCount", 0);
		Briefing(0, 1);
		Launch();
		Crash();
		Explode();
		Click(Panels + "GameoverPanel/navigation/btnSpecial");
		Host.Frame();
		Assert.True(Find(Panels + "PopupPurchaseMissile").activeSelf);
		Click(Panels + "PopupPurchaseMissile/btnPurchase");
		Assert.Contains("Purchase / com.elvevo.airstrike.bomber.special / Billing unavailable", Log);
		Assert.False(Find("UI Root (3D)/PopupConnecting/popupContent").activeSelf);
		Assert.Equal("0", Text(Panels + "GameoverPanel/navigation/btnSpecial/specialMissileCountField"));
		IAP.userPays = true;
		PanelManager.ActivatePanel("PopupPurchaseMissile");
		Click(Panels + "PopupPurchaseMissile/btnPurchase");
		Assert.Equal("5", Text(Panels + "GameoverPanel/navigation/btnSpecial/specialMissileCountField"));
		Assert.Empty(IAP.androidPurchasedItems);
	}
}
