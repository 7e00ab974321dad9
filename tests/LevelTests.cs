/*
 * Plays Level1 and Level2 through Play with scripted clicks, mouse moves, fire and waits, checking
 * the countdown, traffic, enemy arrival and fire, aiming, rockets, damage, rewards, helpers,
 * pause, game over, replay and level completion. Helpers set up the usual starting points, Level1
 * from the menu and GameOverInLevel2 from a direct load of Level2, and probe the world: Shows
 * finds objects by path, Seen samples conditions after each short wait, AimAt turns a target into
 * a mouse move, and CompleteLevel destroys enemies until the level ends. Most checks follow waits
 * timed to the game's schedule, such as the eight-second mark. Cash, gun ownership, truck health
 * and time scale are read from static state after the runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// From the main menu into Level1, with the countdown's first 0.2 s gone.
	static Play Level1(string prefs = "")
	{
		var play = new Play(prefs);
		play.Run("wait 0.1", "click StartButton", "wait 0.3");
		return play;
	}

	static bool Shows(string name) => Engine.FindAll(name).Count > 0;

	// The mouse move that turns the guns (yaw about up, pitch about their right axis) toward a point.
	static string AimAt(Vector3 point)
	{
		Transform guns = Play.Find("PlayerWeapons").transform;
		Vector3 from = guns.forward, to = (point - guns.position).normalized;
		float Yaw(Vector3 d) => (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float Pitch(Vector3 d) => (float)(Math.Asin(-d.y) * 180 / Math.PI);
		// The yaw difference is wrapped into -180 to 180 so the guns turn the short way round:
		// going from -170 to 170 degrees gives (340 + 540) % 360 - 180 = -20.
		float yaw = (Yaw(to) - Yaw(from) + 540) % 360 - 180;
		// Pitch is asin(-y), positive below level, so a target 30 degrees above level barrels
		// gives 0 - (-30) = +30. Invariant keeps a decimal point in the numbers whatever the
		// culture.
		return FormattableString.Invariant($"mouse {yaw} {Pitch(from) - Pitch(to)}");
	}

	// Runs frame by frame for the given seconds: whether each condition held after some frame.
	static bool[] Seen(Play play, float seconds, params Func<bool>[] conditions)
	{
		var seen = new bool[conditions.Length];
		// Takes seconds * 60 samples of one "wait 0.01" each, so Seen(play, 3, ...) takes 180
		// samples; the |= keeps a condition true once it has held.
		for (int i = 0; i < seconds * 60; i++)
		{
			play.Run("wait 0.01");
			for (int c = 0; c < conditions.Length; c++) seen[c] |= conditions[c]();
		}
		return seen;
	}

	static Vector3 Centre(string name) => Play.Find(name).transform.position + new Vector3(0, 1, 0);

	[Fact]
	public void StartButtonLoadsLevel1()
	{
		Assert.Contains("scene 1 Level1", Level1().Screen());
	}

	[Fact]
	public void ChosenGunIsTheOnlyOneActiveAndHoldsInTheNextLevel()
	{
		// gun3=1 is the same pref that buying the shotgun writes, so the shotgun starts out owned.
		var play = Level1("gun3=1");
		play.Run("click PauseButton", "wait 0.3", "click 3.ShotGun", "wait 0.3");
		string screen = play.Screen();
		// The trailing space matches only the gun's own line, not its children such as
		// 3.ShotGun/buy. The equipped gun leaves the store list while the others stay in it.
		Assert.DoesNotContain("GUI/GunStore/3.ShotGun ", screen);
		Assert.Contains("GUI/GunStore/1.Pistol ", screen);
		Assert.Equal(new[] { "ShotGun" }, Scenes.Guns.Where(gun => Shows("PlayerWeapons/" + gun)));

		// Goes back to the menu and into Level1 again, so the choice has to survive a scene load.
		play.Run("click MainMenuButton", "wait 0.3", "click QuitYes", "wait 0.3", "click StartButton", "wait 0.3");
		Assert.Equal(new[] { "ShotGun" }, Scenes.Guns.Where(gun => Shows("PlayerWeapons/" + gun)));
	}

	[Fact]
	public void SellingTheGunInHandSwitchesToThePistol()
	{
		var play = Level1("gun3=1");
		play.Run("click PauseButton", "wait 0.3", "click 3.ShotGun/sell", "wait 0.3", "click 3.ShotGun", "wait 0.3", "click SellGunYes", "wait 0.3");
		Assert.Equal(new[] { "Pistol" }, Scenes.Guns.Where(gun => Shows("PlayerWeapons/" + gun)));
		// With no Cash pref the player starts at 0, so the whole 9000 comes from the sale.
		Assert.Contains("GUI/PauseMenu/PauseCash \"9000\"", play.Screen());
	}

	[Fact]
	public void LargerScreenScalesInsetsOffsetsAndFonts()
	{
		var play = new Play(width: 960, height: 640);
		string screen = play.Screen();
		Assert.Contains("GUI/StartButton StartButton 380,260,200,80", screen);
		Assert.Contains("GUI/PlayerCash \"0\" 800,600 numbers-big", screen);
		play.Run("wait 0.1", "click StartButton", "wait 0.3");
		screen = play.Screen();
		Assert.Contains("GUI/Health/HealthBar HealthBar 20,590,260,30", screen);
		Assert.Contains("GUI/PlayerCash \"0\" 800,600 numbers-big", screen);
	}

	[Fact]
	public void CountdownShowsFourSignalsThenThePlayerMoves()
	{
		var play = Level1();
		Assert.Contains("GUI/TopScoreBar/LevelNumber \"1\"", play.Screen());
		Vector3 start = Play.Find("Player").transform.position;
		string[] sounds = { "count1", "count2", "count3" };
		// Starts from the whole output so far, because count1 is already in the output of the
		// setup run.
		string heard = play.All;
		// Each second exactly one of the four signals is lit, the first three together with their
		// count sound, while the player stays at its start.
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal(new[] { "Signal" + i }, Enumerable.Range(1, 4).Select(n => "Signal" + n).Where(n => Play.Get<GUITexture>(n).enabled));
			if (i < 4) Assert.Contains("sound: " + sounds[i - 1], heard);
			Assert.Equal(start, Play.Find("Player").transform.position);
			heard = play.Run("wait 1");
		}
		Assert.DoesNotContain("GUI/Signal", play.Screen());
		play.Run("wait 1");
		// Once the signals are gone the player moves along negative x, more than 5 units in one
		// second.
		Assert.True(Play.Find("Player").transform.position.x < start.x - 5);
	}

	[Fact]
	public void RoadScrollsAndTruckDrifts()
	{
		var play = Level1();
		Transform road = Play.Find("Road").transform, truck = Play.Find("Truck").transform;
		Vector3 roadAt = road.position, truckAt = truck.position;
		Quaternion tyre = Play.Find("Tyre1").transform.rotation;
		play.Run("wait 7");
		Assert.Contains("sound: engine", play.All);
		Assert.True(Shows("RoadSpawn/Road(Clone)"));
		Assert.True(road.position.z > roadAt.z + 600);
		Assert.NotEqual(truckAt, truck.position);
		Assert.NotEqual(tyre, Play.Find("Tyre1").transform.rotation);
	}

	[Fact]
	public void OncomingCarsDrivePastAndAreRemoved()
	{
		var play = Level1();
		// Polls for up to 600 x 0.02 = 12 s until the first oncoming car appears.
		for (int i = 0; i < 600 && !Shows("CarSpawn/Car(Clone)"); i++) play.Run("wait 0.02");
		var car = Play.Find("CarSpawn/Car(Clone)");
		float z = car.transform.position.z;
		play.Run("wait 1");
		Assert.True(car.transform.position.z > z + 100);
		play.Run("wait 6");
		Assert.False(car);
	}

	[Fact]
	public void ParachuteFallsAndTheNextSpawnsAtHalfHeight()
	{
		var play = Level1();
		var first = Play.Find("Parachute(Clone)").transform;
		Vector3 start = first.position;
		play.Run("wait 2");
		Assert.True(first.position.y < start.y - 9 && first.position.z > start.z + 39);
		// Polls for up to 60 x 0.5 = 30 s for a second parachute, then expects the first one at
		// about half its start height, from 4 below to 1 above start.y / 2.
		for (int i = 0; i < 60 && Engine.FindAll("Parachute(Clone)").Count < 2; i++) play.Run("wait 0.5");
		Assert.Equal(2, Engine.FindAll("Parachute(Clone)").Count);
		Assert.InRange(first.position.y, start.y / 2 - 4, start.y / 2 + 1);
	}

	[Fact]
	public void PoliceDriveInThenFireAtTheTruckFromEightSeconds()
	{
		var play = Level1();
		var police = Play.Find("Police1").transform;
		Assert.True(police.position.z > 55);
		// At 7.5 s the police are in place and have not yet fired; Seen then covers the next 3 s,
		// across the eight-second mark.
		play.Run("wait 7.5");
		Assert.InRange(police.position.z, 14, 26);
		Assert.False(Shows("Bullet(Clone)"));
		Assert.Equal(100, TruckHealth.health);
		Assert.Equal(new[] { true, true }, Seen(play, 3, () => Shows("Police1/Gun/Bullet(Clone)") || Shows("Police2/Gun/Bullet(Clone)"), () => Shows("Gun/Spark(Clone)")));
		Assert.True(TruckHealth.health < 100);
	}

	[Fact]
	public void HelicopterFliesInHoversAndFires()
	{
		var play = Level1();
		var heli = Play.Find("Helicopter1").transform;
		Assert.True(heli.position.z > 170);
		play.Run("wait 17");
		Assert.InRange(heli.position.z, 24, 36);
		Assert.InRange(heli.position.y, 14, 26);
		Assert.Equal(new[] { true }, Seen(play, 2, () => Shows("Helicopter1/Gun/Bullet(Clone)")));
	}

	[Fact]
	public void AimingMovesTheMarkerAndShowsOnlyTheAimedHealthBar()
	{
		var play = Level1();
		// Eight seconds puts the police in place before the guns are aimed.
		play.Run("wait 8");
		Quaternion before = Play.Find("PlayerWeapons").transform.rotation;
		play.Run(AimAt(Centre("Police2")));
		Assert.NotEqual(before, Play.Find("PlayerWeapons").transform.rotation);
		Assert.True(Vector3.Distance(Play.Find("AimMarker").transform.position, Centre("Police2")) < 6);
		Assert.True(Play.Get<Renderer>("Police2/Bars/HealthBar").enabled);
		Assert.False(Play.Get<Renderer>("Police1/Bars/HealthBar").enabled);
	}

	[Fact]
	public void FiringARocketDestroysTheAimedPoliceCar()
	{
		var play = Level1();
		play.Run("wait 8");
		var police = Play.Find("Police1");
		play.Run(AimAt(Centre("Police1")));
		// The world command lists the scene's objects, so a rocket in flight appears in its
		// output.
		Assert.Contains("Rocket(Clone)", play.Run("fire", "world"));
		play.Run("wait 2");
		Assert.False(police);

		// Twenty rockets a gun: after them, holding fire launches no more.
		play.Run("fire 11", "wait 3.5");
		Assert.DoesNotContain("Rocket(Clone)", play.Run("fire", "world"));
	}

	[Fact]
	public void DestroyedEnemiesPayAndLeaveWrecksAndReplacements()
	{
		var play = Level1();
		play.Run("wait 1");
		Play.Find("Police1").SendMessage("DestroyDirect");
		play.Run("wait 0.2");
		var cash = Play.Get<GUIText>("PlayerCash");
		// The reward counts up: 0.2 s after the kill the counter is partway to 50 and coloured
		// red.
		Assert.InRange(int.Parse(cash.text), 1, 49);
		Assert.Equal(new Color(1, 0, 0), cash.material.color);
		Assert.True(Shows("Explosion(Clone)"));
		var wreck = Play.Find("DeadPolice(Clone)").transform;
		play.Run("wait 0.5");
		// The wreck first rises above y = 5, then within 3 more seconds it explodes with a blast
		// sound and is removed.
		Assert.True(wreck.position.y > 5);
		Assert.Contains("sound: blast", play.Run("wait 3"));
		Assert.False(wreck);
		Assert.Equal("50", cash.text);
		var replacement = Play.Find("VehicleSpawnPoint/PoliceJeep(Clone)").transform;
		Vector3 at = replacement.position;
		play.Run("wait 1");
		Assert.NotEqual(at, replacement.position);

		Play.Find("Helicopter1").SendMessage("DestroyDirect");
		play.Run("wait 0.1");
		var heliWreck = Play.Find("DeadHeli(Clone)").transform;
		Quaternion turn = heliWreck.rotation;
		play.Run("wait 0.5");
		Assert.NotEqual(turn, heliWreck.rotation);
		play.Run("wait 4");
		// The helicopter adds 200 to the police car's 50: 50 + 200 = 250.
		Assert.Equal("250", cash.text);
		Assert.True(Shows("HeliSpawnPoint/PoliceHeli(Clone)"));

		// In slow motion (shorter frames) the wreck still rises, falls and explodes on the platform.
		Time.timeScale = 0.5f;
		Play.Find("Police2").SendMessage("DestroyDirect");
		play.Run("wait 0.1");
		var slowWreck = Play.Find("DeadPolice(Clone)").transform;
		play.Run("wait 1");
		Assert.True(slowWreck.position.y > 5);
		play.Run("wait 5");
		Assert.False(slowWreck);
	}

	[Fact]
	public void DamageShrinksTheEnemysHealthBar()
	{
		var play = Level1();
		var bar = Play.Find("Police1/Bars/HealthBar").transform;
		float z = bar.position.z;
		Play.Find("Police1").SendMessage("ApplyDamage", 20f);
		// Health drops from 200 to 180, a tenth, so the bar's z scale of 3.6 fits a full length of
		// 4. Its centre moves 0.2, half of the 0.4 lost, which keeps one end of the bar in place.
		Assert.Equal(3.6f, bar.localScale.z, 3);
		Assert.Equal(z + 0.2f, bar.position.z, 3);
		Assert.Equal(180, Play.Get<Health>("Police1").health);
	}

	[Fact]
	public void BoughtHelpersShowAfterEightSecondsAndHitEachSecond()
	{
		var play = Level1("actHelper1=1,actHelper2=1");
		// After 7.5 s the helpers are still hidden; the loop then samples 200 x 0.02 = 4 s, across
		// the eight-second mark.
		play.Run("wait 7.5");
		Assert.False(Play.Get<Renderer>("Truck/helper1").enabled);
		var health = Play.Get<Health>("Police1");
		var hits = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			int before = health.health;
			play.Run("wait 0.02");
			// Records each frame's health drop. A drop of 15 is a 5 and a 10 landing in the same
			// frame, and the mod-10 checks require both a 5-step and a 10-step drop to be seen.
			if (health.health != before) hits.Add(before - health.health);
		}
		Assert.True(Play.Get<Renderer>("Truck/helper1").enabled && Play.Get<Renderer>("Truck/helper2").enabled);
		Assert.Subset(new HashSet<int> { 5, 10, 15 }, hits);
		Assert.Contains(5, hits.Select(h => h % 10));
		Assert.Contains(0, hits.Select(h => h % 10));
	}

	[Fact]
	public void TruckBurnsAndTheGameIsOverAtZeroHealth()
	{
		var play = Level1();
		// After 25 s the health bar is between 1 and 120 pixels wide; the loop then waits up to 80
		// x 0.5 = 40 s more for the game-over menu.
		string output = play.Run("wait 25");
		float width = Play.Get<GUITexture>("GUI/Health/HealthBar").pixelInset.width;
		Assert.InRange(width, 1, 120);
		for (int i = 0; i < 80 && !Shows("GUI/GameOver"); i++) output += play.Run("wait 0.5");
		Assert.Contains("sound: destruction", output);
		Assert.Contains("JC plugin: interstitial ad", output);
		Assert.Contains("GUI/GameOver/CurrentLevelPrice \"$ 0\"", play.Screen());
		Assert.Contains("Truck/Burn Untagged", play.Run("world").Split('\n').Single(l => l.StartsWith("Truck/Burn")));
		Assert.EndsWith("emitting", play.Run("world").Split('\n').Single(l => l.StartsWith("Truck/Burn")).Trim());
		Assert.Equal(0, Time.timeScale);
	}

	// Level2 with the truck's health gone, in the game-over menu.
	static Play GameOverInLevel2(string prefs)
	{
		var play = new Play(prefs);
		// Loads Level2 directly, skipping the main menu; the 0.5 s wait lets the scene start.
		Application.LoadLevel(2);
		play.Run("wait 0.5");
		return play;
	}

	static void KillTruck(Play play)
	{
		// 100 damage through GUI/Health empties the truck's health, and the 2 s wait lets the
		// game-over menu appear.
		Play.Find("GUI/Health").SendMessage("ApplyDamage", 100);
		play.Run("wait 2");
	}

	[Fact]
	public void ReplayCostsTheLevelPriceAndUndoesPurchases()
	{
		var play = GameOverInLevel2("Cash=20000");
		play.Run("click PauseButton", "wait 0.3", "click 3.ShotGun/buy", "wait 0.3", "click BuyGunYes", "wait 0.3", "click ResumeButton", "wait 0.3");
		Assert.Equal(1, PlayerPrefs.GetInt("gun3"));
		KillTruck(play);
		Assert.Contains("GUI/GameOver/CurrentLevelPrice \"$ 100\"", play.Screen());
		play.Run("click CurrentLevel", "wait 0.5");
		Assert.Contains("scene 2 Level2", play.Screen());
		// The replay restores cash to its value at level start and then pays the price: 20000 -
		// 100 = 19900, not the 8000 left after the 12000 shotgun, and gun3 goes back to 0.
		Assert.Contains("GUI/PlayerCash \"19900\"", play.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("gun3"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ReplayWithoutTheCashShowsTheNoMoneyBoxAndLevel1Restarts()
	{
		var play = GameOverInLevel2("Cash=99");
		// Cash earned in the attempt doesn't count: the replay is paid from the cash at level start.
		Play.Find("Police1").SendMessage("DestroyDirect");
		play.Run("wait 4");
		KillTruck(play);
		play.Run("click CurrentLevel", "wait 0.5");
		Assert.Contains("GUI/NoMoneyBox", play.Screen());
		Assert.Contains("scene 2 Level2", play.Screen());
		play.Run("click NoMoneyBox", "wait 0.1", "click Level1", "wait 0.5");
		Assert.Contains("scene 1 Level1", play.Screen());
	}

	// Destroys every enemy as it comes until the level-completion menu shows; counts the replacements.
	static (int police, int helis) CompleteLevel(Play play, string output)
	{
		// A set, so an enemy still listed on a later pass is counted only once; only clones, the
		// spawned replacements, are counted.
		var made = new HashSet<GameObject>();
		// Up to 200 passes of 0.5 s, 100 s of game time, to reach the completion menu.
		for (int i = 0; i < 200 && !Shows("GUI/LevelCompletion"); i++)
		{
			foreach (var enemy in Engine.SceneObjects.Where(g => g.activeInHierarchy && (g.tag == "Police" || g.tag == "Helicopter")).ToList())
			{
				if (enemy.name.EndsWith("(Clone)")) made.Add(enemy);
				enemy.SendMessage("DestroyDirect");
			}
			output += play.Run("wait 0.5");
		}
		Assert.Contains("JC plugin: interstitial ad", output);
		return (made.Count(g => g.tag == "Police"), made.Count(g => g.tag == "Helicopter"));
	}

	[Fact]
	public void LevelCompletesWhenAllEnemiesAreGoneAndNextLevelWraps()
	{
		var play = Level1();
		// Completing Level1 takes four police clones and one helicopter clone, and the completion
		// menu shows 700.
		Assert.Equal((4, 1), CompleteLevel(play, ""));
		Assert.Contains("GUI/LevelCompletion/LevelCompCash \"700\"", play.Screen());
		Assert.Contains("GUI/GunStore/2.CrowGun", play.Screen());
		Assert.Equal(0, Time.timeScale);

		play.Run("click NextLevelButton", "wait 0.5");
		Assert.Contains("scene 2 Level2", play.Screen());
		Assert.Equal(700, PlayerPrefs.GetInt("Cash"));
		CompleteLevel(play, "");
		play.Run("click NextLevelButton", "wait 0.5");
		// After Level2 the next level is Level1 again; each completion here adds 700 to the saved
		// Cash.
		Assert.Contains("scene 1 Level1", play.Screen());
		Assert.Equal(1400, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void PauseFreezesWithStoreAndResumeKeepsPurchases()
	{
		var play = Level1("Cash=30000");
		string output = play.Run("wait 1", "click PauseButton", "wait 0.3");
		Assert.Contains("JC plugin: interstitial ad", output);
		string screen = play.Screen();
		Assert.Contains("GUI/PauseMenu/PauseCash \"30000\"", screen);
		Assert.Contains("GUI/GunStore/2.CrowGun", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Get<AudioSource>("LocalGameObject").enabled);

		play.Run("click 3.ShotGun/buy", "wait 0.3", "click BuyGunYes", "wait 0.3");
		// 30000 - 12000 for the shotgun = 18000, shown in the pause menu and kept after resuming.
		Assert.Contains("GUI/PauseMenu/PauseCash \"18000\"", play.Screen());
		play.Run("click ResumeButton", "wait 0.3");
		screen = play.Screen();
		Assert.Contains("GUI/PlayerCash \"18000\"", screen);
		Assert.DoesNotContain("GUI/PauseMenu", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Get<AudioSource>("LocalGameObject").enabled);
	}

	[Fact]
	public void QuitFromTheLevelGoesBackToTheMenu()
	{
		var play = Level1();
		play.Run("click PauseButton", "wait 0.3", "click MainMenuButton", "wait 0.3", "click QuitYes", "wait 0.3");
		Assert.Contains("scene 0 MainMenu", play.Screen());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CashCounterCarriesOnToANewTotalAddedWhileCounting()
	{
		var play = Level1("Cash=100");
		var counter = Play.Find("PlayerCash");
		// AddCash 50 starts a count from 100 toward 150; 0.2 s later 200 more arrives during the
		// count, and the counter ends at 100 + 50 + 200 = 350.
		counter.SendMessage("AddCash", 50);
		play.Run("wait 0.2");
		counter.SendMessage("AddCash", 200);
		play.Run("wait 5");
		Assert.Equal("350", counter.guiText.text);
		Assert.Equal(350, counter.GetComponent<CashCounter>().CashAmount());
	}
}
