/*
 * Each test starts a fresh Play with its prefs string, drives the main menu with typed click and
 * wait commands, then checks the printed screen listing, the printed sound lines or the saved
 * PlayerPrefs. Building a Play restores the game's statics, so tests share no state through them,
 * and the assembly runs them one at a time.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void SoundButtonMutesEverythingUntilPressedAgain()
	{
		var play = new Play();
		play.Run("click SoundPlay", "wait 0.1");
		string screen = play.Screen();
		Assert.Contains("GUI/SoundMute", screen);
		Assert.DoesNotContain("GUI/SoundPlay", screen);
		// While muted, no "sound:" line may be printed, even after starting the game and letting
		// five seconds pass.
		Assert.DoesNotContain("sound:", play.Run("click StartButton", "wait 5"));

		play.Run("click SoundMute", "wait 0.1");
		Assert.Contains("GUI/SoundPlay", play.Screen());
		Assert.False(Play.Get<AudioSource>("LocalGameObject").mute);
	}

	[Fact]
	public void ShopShowsStoreWithSavedCashAndBackSavesIt()
	{
		var play = new Play("Cash=30000");
		play.Run("click Shop", "wait 0.3");
		string screen = play.Screen();
		Assert.Contains("GUI/Level0Menu/MenuCash \"30000\"", screen);
		Assert.Contains("GUI/Tabs/HelpButton", screen);
		Assert.DoesNotContain("GUI/Tabs/GunButton", screen);
		Assert.Contains("GUI/LockedGuns/8.RocketLauncher", screen);

		// The saved cash is overwritten after the shop opens, so the expected 30000 after Back
		// shows the shop writes back the cash it holds, not the value it would reread.
		PlayerPrefs.SetInt("Cash", 1);
		play.Run("click BackButton", "wait 0.3");
		Assert.DoesNotContain("GUI/GunStore", play.Screen());
		Assert.Equal(30000, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void BuyingAGunTakesItsPriceAndUnlocksIt()
	{
		var play = new Play("Cash=30000");
		play.Run("click Shop", "wait 0.3", "click 3.ShotGun/buy", "wait 0.3", "click BuyGunYes", "wait 0.3");
		string screen = play.Screen();
		// Cash falls from 30000 to 18000, so the shotgun costs 12000.
		Assert.Contains("GUI/Level0Menu/MenuCash \"18000\" 380,290 numbers colour 1,0,0", screen);
		Assert.DoesNotContain("GUI/LockedGuns/3.ShotGun", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("gun3"));
	}

	[Fact]
	public void BuyingWithoutTheCashShowsTheNoMoneyBox()
	{
		// 11999 is one below the shotgun's 12000 price, the smallest shortfall.
		var play = new Play("Cash=11999");
		play.Run("click Shop", "wait 0.3", "click 3.ShotGun/buy", "wait 0.3");
		string screen = play.Screen();
		Assert.Contains("GUI/NoMoneyBox", screen);
		Assert.DoesNotContain("GUI/BuyPopup", screen);

		play.Run("click NoMoneyBox", "wait 0.1");
		Assert.DoesNotContain("GUI/NoMoneyBox", play.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("gun3"));
	}

	[Fact]
	public void SellingAGunPaysThreeQuartersAndLocksIt()
	{
		// The "gun3=1" pref makes the shotgun owned from the start, so it can be sold.
		var play = new Play("Cash=100,gun3=1");
		play.Run("click Shop", "wait 0.3");
		Assert.DoesNotContain("GUI/LockedGuns/3.ShotGun", play.Screen());
		play.Run("click 3.ShotGun/sell", "wait 0.3", "click SellGunYes", "wait 0.3");
		string screen = play.Screen();
		// 100 plus 9000 gives 9100, and 9000 is three quarters of the 12000 buying price.
		Assert.Contains("GUI/Level0Menu/MenuCash \"9100\"", screen);
		Assert.Contains("GUI/LockedGuns/3.ShotGun", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("gun3"));
	}

	[Fact]
	public void TabsSwitchBetweenGunsAndHelpers()
	{
		var play = new Play("actHelper1=1");
		play.Run("click Shop", "wait 0.3", "click HelpButton", "wait 0.3");
		string screen = play.Screen();
		Assert.Contains("GUI/Helpers/helper2", screen);
		Assert.DoesNotContain("GUI/Helpers/helper1", screen);
		Assert.DoesNotContain("GUI/GunStore", screen);
		Assert.Contains("GUI/Tabs/GunButton", screen);

		play.Run("click GunButton", "wait 0.3");
		screen = play.Screen();
		Assert.Contains("GUI/GunStore/1.Pistol", screen);
		Assert.DoesNotContain("GUI/Helpers", screen);
	}

	[Fact]
	public void BuyingAHelperTakesItsPriceNoOnlyCloses()
	{
		var play = new Play("Cash=12000");
		// Pressing No must close the popup without buying or charging.
		play.Run("click Shop", "wait 0.3", "click HelpButton", "wait 0.3", "click helper2", "wait 0.3", "click No", "wait 0.3");
		Assert.DoesNotContain("GUI/HelperPopup", play.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("actHelper2"));

		play.Run("click helper1", "wait 0.3", "click Yes", "wait 0.3");
		string screen = play.Screen();
		// 12000 minus 7000 leaves 5000 as helper1's price.
		Assert.Contains("GUI/Level0Menu/MenuCash \"7000\"", screen);
		Assert.DoesNotContain("GUI/Helpers/helper1", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("actHelper1"));

		play.Run("click helper2", "wait 0.3");
		// The 7000 left is not enough for helper2, so its price must be above 7000.
		Assert.Contains("GUI/NoMoneyBox", play.Screen());
	}

	[Fact]
	public void GuideOpensAndItsCloseButtonHidesIt()
	{
		var play = new Play();
		play.Run("click Guide", "wait 0.3");
		Assert.Contains("GUI/GuideTexture", play.Screen());
		play.Run("click GuideTexture/Close", "wait 0.3");
		Assert.DoesNotContain("GUI/GuideTexture", play.Screen());
	}

	[Fact]
	public void QuitQuestionClosesOrReloadsTheMenu()
	{
		var play = new Play();
		play.Run("click MainMenuButton", "wait 0.3");
		Assert.Contains("GUI/QuitQ/QuitYes", play.Screen());
		play.Run("click Exit", "wait 0.3");
		Assert.DoesNotContain("GUI/QuitQ", play.Screen());

		// Find calls Single, so exactly one active GUI object must exist here.
		var before = Play.Find("GUI");
		play.Run("click MainMenuButton", "wait 0.3", "click QuitYes", "wait 0.3");
		// The old GUI object converts to false once Unity has destroyed it, which shows QuitYes
		// reloaded scene 0 rather than just hiding the question.
		Assert.False(before);
		Assert.Contains("scene 0 MainMenu", play.Screen());
		Assert.DoesNotContain("GUI/QuitQ", play.Screen());
	}

	[Fact]
	public void BackdropMovesWithSoundAndMusic()
	{
		var play = new Play();
		string sounds = play.Run("wait 0.1");
		Assert.Contains("sound: engine", sounds);
		Assert.Contains("sound: music", sounds);
		Transform truck = Play.Find("Truck").transform, road = Play.Find("Road").transform, heli = Play.Find("Helicopter").transform;
		Quaternion tyre = Play.Find("Tyre1").transform.rotation, fan = Play.Find("Fan1").transform.rotation;
		Vector3 truckAt = truck.position, roadAt = road.position, heliAt = heli.position;
		play.Run("wait 4");
		Assert.NotEqual(truckAt, truck.position);
		// The road must travel more than 300 units along z in four seconds.
		Assert.True(road.position.z > roadAt.z + 300);
		Assert.NotEqual(heliAt, heli.position);
		// The helicopter may drift but must stay between its start height and ten units above it.
		Assert.InRange(heli.position.y, heliAt.y, heliAt.y + 10);
		Assert.NotEqual(tyre, Play.Find("Tyre1").transform.rotation);
		Assert.NotEqual(fan, Play.Find("Fan1").transform.rotation);
	}

	[Fact]
	public void PressedButtonShrinksUntilReleased()
	{
		var play = new Play();
		var start = Play.Get<GUITexture>("StartButton");
		play.Run("wait 0.1", "click StartButton");
		// The width shrinks from 100 to 94.5, a factor of 0.945.
		Assert.Equal(94.5f, start.pixelInset.width, 3);
		Assert.Equal(37.8f, start.pixelInset.height, 3);
		// The x offset moves from 190 by half the lost width, (100 - 94.5) / 2 = 2.75, so the
		// button stays centred.
		Assert.Equal(192.75f, start.pixelInset.x, 3);
		play.Run("wait 0.02");
		Assert.Equal(100, start.pixelInset.width, 3);
		Assert.Equal(190, start.pixelInset.x, 3);
	}

	[Fact]
	public void SoundOnOffMutesAndUnmutes()
	{
		// The Play object is dropped; it is created only to reset statics and load the menu scene.
		new Play();
		var sound = Play.Find("LocalGameObject").AddComponent<onOffSound>();
		sound.SoundOnOff(true);
		Assert.True(sound.audio.mute);
		sound.SoundOnOff(false);
		Assert.False(sound.audio.mute);
	}
}
