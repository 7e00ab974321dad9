/*
 * Checks engine behaviour the game depends on by running it through Play: cloning with remapped
 * references, Destroy deferred to the end of the frame, SendMessage argument conversion and
 * missing-receiver errors, and PlayerPrefs written to a file that a later run reads back. Most
 * tests first reach Level1 through the menu's StartButton so the level's objects exist.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void CloneRemapsInnerReferencesKeepsOuterOnesAndWakesAtOnce()
	{
		new Play().Run("wait 0.1", "click StartButton", "wait 0.3");
		var original = Play.Get<HeliReach>("Helicopter1");
		original.heliGun.GetComponent<HeliFire>().enabled = true;
		var clone = ((GameObject)Object.Instantiate(original.gameObject)).GetComponent<HeliReach>();
		Assert.Equal("Helicopter1(Clone)", clone.name);
		Assert.Same(clone.transform.Find("Gun"), clone.heliGun);
		Assert.Same(original.explosionPrefab, clone.explosionPrefab);
		Assert.NotEqual(original.GetInstanceID(), clone.GetInstanceID());
		Assert.False(clone.heliGun.GetComponent<HeliFire>().enabled);
	}

	[Fact]
	public void DestroyTakesEffectAtTheEndOfTheFrame()
	{
		var play = new Play();
		var truck = Play.Find("Truck");
		Transform tyre = truck.transform.Find("Tyre1");
		Object.Destroy(truck);
		Assert.True(truck && tyre);
		play.Run("wait 0.01");
		Assert.False(truck);
		// Once destroyed, the child compares equal to null through the engine's overloaded ==, yet
		// the C# reference itself is not null.
		Assert.True(tyre == null && (object)tyre != null);
	}

	[Fact]
	public void MessagesConvertTheirArgumentAndReportAMissingReceiver()
	{
		var play = Level();
		Play.Find("GUI/Health/HealthBar").SendMessageUpwards("ApplyDamage", 1.5f, SendMessageOptions.RequireReceiver);
		// The 1.5 damage arrives as 1, taking health from 100 to 99.
		Assert.Equal(99, TruckHealth.health);
		Play.Find("Truck").SendMessage("NoSuchMessage");
		Assert.Contains("error: SendMessage NoSuchMessage has no receiver!", play.Run());
	}

	static Play Level()
	{
		var play = new Play();
		play.Run("wait 0.1", "click StartButton", "wait 0.3");
		return play;
	}

	[Fact]
	public void PrefsFileOutlivesTheRun()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "Cash=30000\n");
		try
		{
			new Play(file: file).Run("click Shop", "wait 0.3", "click 3.ShotGun/buy", "wait 0.3", "click BuyGunYes", "wait 0.3", "click BackButton", "wait 0.3");
			Assert.Contains("gun3=1", File.ReadAllText(file));
			// The shotgun costs 12000, so 30000 - 12000 = 18000 is saved to the file along with
			// gun3=1.
			Assert.Contains("Cash=18000", File.ReadAllText(file));
			Assert.Contains("GUI/PlayerCash \"18000\"", new Play(file: file).Screen());
		}
		finally { File.Delete(file); }
	}
}
