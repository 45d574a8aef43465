using UnityEngine;
using Xunit;

public class HomeTests : GameTest {
	const string campaigns = "UI Root/CampaignList/Campaign";

	[Fact]
	public void CampaignList () {
		PlayerPrefs.SetInt("campaign0Level", 25);
		PlayerPrefs.SetInt("campaign2Level", 7);
		Load("home");
		Assert.Equal("FREE MODE", Find(campaigns + "0/levelField").GetComponent<UILabel>().text);
		Assert.Equal(20, PlayerPrefs.GetInt("campaign0Level"));
		Assert.Equal("7/50", Find(campaigns + "2/levelField").GetComponent<UILabel>().text);
		Assert.Equal("PLAY", Find(campaigns + "0/priceField").GetComponent<UILabel>().text);
		Assert.Equal("$1.99", Find(campaigns + "1/priceField").GetComponent<UILabel>().text);
		Assert.NotNull(Find(campaigns + "1/CampaignImage").GetComponent<UITexture>().mainTexture);
	}
}
