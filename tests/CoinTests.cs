/*
 * Drives the coin store and the plugin bridges through a Play session with scripted clicks,
 * touches and waits, then checks its console output, screen listing and saved PlayerPrefs.
 * CoinStore starts a session, optionally seeded with prefs such as "Cash=500", and opens the store
 * from the main menu. The store's answers come from static switches, Play.StoreKitSetAnswer and
 * JCPlugin.answerPaid, that persist from test to test. The App Store test sets its switch back to
 * 3, the value NewWorldStatusIsTheStoresAnswer expects getStatusNewWorld to report.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
	static Play CoinStore(string prefs = "")
	{
		var play = new Play(prefs);
		play.Run("click CoinsButton", "wait 0.5");
		return play;
	}

	[Fact]
	public void CoinsButtonLoadsTheCoinStore()
	{
		Assert.Contains("scene 3 GetCoins", CoinStore().Screen());
	}

	[Fact]
	public void PlayServiceButtonConnects()
	{
		Assert.Contains("Player Connected Event received", new Play().Run("gui Click"));
	}

	[Fact]
	public void AppStorePackFailsUnpaidAndPaysWhenTheStoreSaysPaid()
	{
		var play = CoinStore("Cash=500");
		string output = play.Run("touch Pack1", "wait 1.5");
		// The IndexOf comparison checks order: the buy request must be logged before the failure
		// message.
		Assert.True(output.IndexOf("Buy Pack1 =") < output.IndexOf("Failed pack1"));
		Assert.Equal("Pack1", Play.Get<GUITexture>("Pack1").texture.name);
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
		try
		{
			Play.StoreKitSetAnswer(0);
			// Answer 0 leaves pack1 processing, so it glows, and touching Pack2 in the meantime
			// does not light Pack2.
			Assert.Contains("Processing pack1", play.Run("touch Pack1", "touch Pack2", "wait 0.1"));
			Assert.Equal("Pack1-glow", Play.Get<GUITexture>("Pack1").texture.name);
			Assert.Equal("Pack2", Play.Get<GUITexture>("Pack2").texture.name);

			Play.StoreKitSetAnswer(1);
			play = CoinStore("Cash=500");
			Assert.Contains("Purchased Sucessfully pack1", play.Run("touch Pack1", "wait 0.1"));
			// A new store visit with answer 1 completes the sale: 500 + 10000 coins = 10500.
			Assert.Equal(10500, PlayerPrefs.GetInt("Cash"));
		}
		finally { Play.StoreKitSetAnswer(3); }
	}

	[Fact]
	public void CoinPackThroughJCBridgeFailsUnpaidAndPaysThatPackWhenPaid()
	{
		var play = CoinStore("Cash=500");
		string output = play.Run("click Pack2", "wait 0.5");
		Assert.Contains("CoinPack2 Clicked", output);
		Assert.Contains("purchase unsuccessful...", output);
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));

		JCPlugin.answerPaid = true;
		play.Run("click Pack2", "wait 0.5");
		// Pack 2 adds the 22000 coins shown on the store screen: 500 + 22000 = 22500.
		Assert.Equal(22500, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void PacksShowTheirCoinsAndBackReturnsToTheMenu()
	{
		var play = CoinStore();
		string screen = play.Screen();
		foreach (var coins in new[] { "Pack1TotalCoins \"10000\"", "Pack2TotalCoins \"22000\"", "Pack3TotalCoins \"35000\"", "Pack4TotalCoins \"50000\"" })
			Assert.Contains(coins, screen);
		play.Run("touch back_button", "wait 0.5");
		Assert.Contains("scene 0 MainMenu", play.Screen());
	}

	[Fact]
	public void ClickOnBackReturnsToTheMenu()
	{
		var play = CoinStore();
		play.Run("click back_button", "wait 0.5");
		Assert.Contains("scene 0 MainMenu", play.Screen());
	}

	[Fact]
	public void LeaderboardAndAchievementCallsReachThePlugin()
	{
		var play = new Play();
		JCBridge.SubmitScore(2, 700);
		JCBridge.LaunchLeaderboards();
		JCBridge.LaunchAchievements();
		string output = play.Run("wait 0.1");
		Assert.Contains("JC plugin: score 700 submitted to leaderboard 2", output);
		Assert.Contains("JC plugin: leaderboards", output);
		Assert.Contains("JC plugin: achievements", output);
	}

	[Fact]
	public void NewWorldStatusIsTheStoresAnswer()
	{
		Bonjour.UnlockNewWorld();
		Assert.Equal(3, Bonjour.getStatusNewWorld());
	}
}
