/*
 * Exercises the home scene through the shared helpers: tests seed PlayerPrefs, the fake IAP store
 * or TestMode, load home, click through the campaign list, options, quit and autopromo panels, and
 * check texts, saved prefs, the log and the level loaded after a frame. PageRecorder is added to
 * the campaign list to catch the message the next-page button sends.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest {
	const string Campaign = "UI Root/CampaignList/Campaign";
	const string Options = "UI Root/OptionPanel/";

	/// <summary>
	/// Its private NextPage is reached only by name, the way SendMessage calls methods.
	/// </summary>
	class PageRecorder : MonoBehaviour {
		public string received;

		void NextPage () { received = "NextPage"; }
	}

	[Fact]
	public void CampaignList () {
		PlayerPrefs.SetInt("campaign0Level", 25);
		PlayerPrefs.SetInt("campaign2Level", 7);
		Load("home");
		Assert.Equal("FREE MODE", Text(Campaign + "0/levelField"));
		// A saved level of 25 is clamped to 20 on load and shown as FREE MODE.
		Assert.Equal(20, PlayerPrefs.GetInt("campaign0Level"));
		// Other campaigns show progress as level over 50.
		Assert.Equal("7/50", Text(Campaign + "2/levelField"));
		Assert.Equal("PLAY", Text(Campaign + "0/priceField"));
		Assert.Equal("$1.99", Text(Campaign + "1/priceField"));
		Assert.NotNull(Find(Campaign + "1/CampaignImage").GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void PlayUnlockedCampaign () {
		PlayerPrefs.SetInt("campaign0Level", 20);
		PlayerPrefs.SetInt("campaign2Level", 3);
		PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.sukoi", 1);
		Load("home");
		Click(Campaign + "0/mainBackground");
		Assert.True(GameStatics.isFreeMode);
		// Free mode picks a mission from 0 to 18, while an unlocked campaign resumes at its saved
		// level, 3 here.
		Assert.InRange(GameStatics.currentMission, 0, 18);
		Click(Campaign + "2/mainBackground");
		Assert.True(Find("UI Root/PopupLoading/popupContent").activeSelf);
		Assert.False(GameStatics.isFreeMode);
		Assert.Equal(3, GameStatics.currentMission);
		Assert.Contains("select campaign / campaign 2 / unlocked", Log);
		Host.Frame();
		// The load starts one frame after the click, behind the loading popup.
		Assert.Equal("airportCampaign2", Application.loadedLevelName);
	}

	[Fact]
	public void BuyLockedCampaign () {
		Load("home");
		Click(Campaign + "1/mainBackground");
		Host.Frame();
		// Billing is unavailable here, so the purchase fails, the connecting popup closes again
		// and the price stays.
		Assert.Contains("Purchase / com.elvevo.airstrike.bomber.eagle / Billing unavailable", Log);
		Assert.False(Find("UI Root/PopupConnecting/popupContent").activeSelf);
		Assert.Equal("$1.99", Text(Campaign + "1/priceField"));
		Assert.Equal("home", Application.loadedLevelName);
	}

	[Fact]
	public void FreeModeOverlay () {
		Load("home");
		GameObject overlay = Find(Campaign + "0/freeModeLocked");
		// The overlay is turned on by hand because SendMessage skips inactive objects.
		overlay.SetActive(true);
		overlay.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("trailer", Application.loadedLevelName);
	}

	[Fact]
	public void StoreStartAndRestore () {
		IAP.androidPurchasedItems.Add(new IAPProduct { productId = "com.elvevo.airstrike.bomber.eagle" });
		Load("home");
		// At start the store's owned items are saved as 1 per product id; Restore later picks up
		// ones added since.
		Assert.Equal(1, PlayerPrefs.GetInt("com.elvevo.airstrike.bomber.eagle"));
		Assert.Equal("PLAY", Text(Campaign + "1/priceField"));
		Assert.Equal("$1.99", Text(Campaign + "2/priceField"));
		IAP.androidPurchasedItems.Add(new IAPProduct { productId = "com.elvevo.airstrike.bomber.sukoi" });
		InAppPurchase.instance.Restore();
		Assert.Equal("PLAY", Text(Campaign + "2/priceField"));
		Assert.False(Find("UI Root/PopupConnecting/popupContent").activeSelf);
	}

	[Fact]
	public void OptionPopup () {
		PlayerPrefs.SetString("controlType", "gyro");
		PlayerPrefs.SetInt("campaign1Level", 9);
		Load("home");
		Click(Options + "btnOption");
		Assert.False(Find(Options + "OptionContainer/btnControlGyro").GetComponent<UIButton>().isEnabled);
		Assert.True(Find(Options + "OptionContainer/buttonReset").activeSelf);
		Click(Options + "OptionContainer/btnControlTouch");
		Assert.Equal("touch", PlayerPrefs.GetString("controlType"));
		Click(Options + "OptionContainer/btnAxis");
		Assert.Equal(1, PlayerPrefs.GetInt("isInvertAxis"));
		// Toggling the axis from unset saves 1 and marks the button checked.
		Assert.Equal("checked", Find(Options + "OptionContainer/btnAxis").GetComponent<UIButton>().normalSprite);
		Find(Options + "OptionContainer/VolumeSlider").GetComponent<UISlider>().value = 0.25f;
		// The slider sets both the listener volume and the saved volume.
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("volume"));
		Click(Options + "OptionContainer/buttonReset");
		Click(Options + "Confirm/btnOK");
		// Reset, once confirmed, zeroes the campaign1Level of 9, shown as 0/50.
		Assert.Equal("0/50", Text(Campaign + "1/levelField"));
		Assert.False(Find(Options + "Confirm").activeSelf);
		Click(Options + "OptionContainer/credits");
		Assert.Contains("OpenURL http://www.elvevo.example/", Log);
		Click(Options + "OptionContainer/btnClose");
		Assert.False(Find(Options + "OptionContainer").activeSelf);
	}

	[Fact]
	public void QuitPanel () {
		Load("home");
		Input.heldKeys.Add(KeyCode.Escape);
		Host.Frame();
		Assert.True(Find("UI Root/QuitPanel/quitContainer").activeSelf);
		// Escape opens the quit box and pauses by setting timeScale to 0; No resumes at 1.
		Assert.Equal(0f, Time.timeScale);
		Click("UI Root/QuitPanel/quitContainer/btnNo");
		Assert.False(Find("UI Root/QuitPanel/quitContainer").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Host.Frame();
		Click("UI Root/QuitPanel/quitContainer/btnYes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void AdsMediator () {
		Load("home");
		Load("home");
		// Loading home twice must still leave one mediator.
		Assert.Single(Object.FindObjectsOfType(typeof(ElvevoAdsMediator)));
		Assert.True(ElvevoAdsMediator.hasCachedInterstitial(1));
		ElvevoAdsMediator.showInterstitial();
		Assert.Contains("interstitial shown", Log);
	}

	[Fact]
	public void Autopromo () {
		const string container = "UI Root/AutopromoPanel/Anchor/autopromoContainer";
		Load("home");
		Host.Frames(2);
		// After two frames the panel is fully opaque.
		Assert.Equal(1f, Find("UI Root/AutopromoPanel").GetComponent<UIPanel>().alpha);
		Assert.Equal(128, Find(container + "/thumb").GetComponent<UITexture>().mainTexture.width);
		Assert.Equal(200, Find(container + "/text").GetComponent<UITexture>().width);
		Assert.True(Find(container).GetComponent<TweenPosition>().enabled);
		Click(container + "/background");
		Assert.Contains("OpenURL https://autopromo.example/advertising/market/com.elvevo.airstrike.bomber", Log);
		// On the editor platform the promo link uses the editor key instead of the package name.
		Application.platform = RuntimePlatform.WindowsEditor;
		Load("home");
		Click(container + "/background");
		Assert.Contains("OpenURL https://autopromo.example/advertising/market/YOUR_EDITOR_KEY", Log);
	}

	[Fact]
	public void LocalNotification () {
		EtceteraAndroid.notifications.Add("an older one");
		Load("home");
		// Older notifications are cleared and exactly one is scheduled, 10800 s ahead.
		Assert.Equal(new[] { "in 10800 s: Air strike bomber: The enemies invade the city, come to strike them!" }, EtceteraAndroid.notifications);
	}

	[Fact]
	public void TestModePresets () {
		PlayerPrefs.SetInt("com.elvevo.airstrike.bomber.eagle", 1);
		TestMode mode = new GameObject("TestMode").AddComponent<TestMode>();
		mode.forceMobileTest = mode.clearProgress = mode.clearPurchasesAtStart = mode.level2Purchased = true;
		mode.levelCampaign1 = 5;
		// The frame lets TestMode run before home loads; afterwards its presets hold and it
		// remains the single instance, even across the load.
		Host.Frame();
		Load("home");
		Assert.Equal(5, PlayerPrefs.GetInt("campaign1Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("com.elvevo.airstrike.bomber.eagle"));
		Assert.Equal(1, PlayerPrefs.GetInt("com.elvevo.airstrike.bomber.sukoi"));
		Assert.Same(mode, TestMode.instance);
		Assert.Single(Object.FindObjectsOfType(typeof(TestMode)));
	}

	[Fact]
	public void SwipePage () {
		Load("home");
		PageRecorder recorder = Find("UI Root/CampaignList").AddComponent<PageRecorder>();
		Click("UI Root/btnNextPage");
		Assert.Equal("NextPage", recorder.received);
	}

	[Fact]
	public void MemoryBox () {
		Load("home");
		Host.Frame();
		// Exactly one memory line is logged after a frame; the pattern allows an optional carriage
		// return for Windows line ends.
		Assert.Single(Regex.Matches(Log, @"^Memory : 0 - [1-9]\d*\r?$", RegexOptions.Multiline));
	}
}
