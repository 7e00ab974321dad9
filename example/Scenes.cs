/*
 * Builds every scene in code. BuildList pairs each scene name with the method that creates its
 * objects, so a scene's number is its index there. MainMenu and Level both start with Common,
 * which makes the shared GUI, store, truck, player rig and road. Common returns them in a Shared
 * so the caller can wire its own objects to them. GetCoins builds only the bridge and its coin
 * store. Popups, menus and templates are made active, wired, and then deactivated.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes of the build list, made in code as the editor would: every object, name, tag, layer,
/// collider, prefab and inspector field the scripts look up. GUI layouts are for a 480x320 screen.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Level1 and Level2 use the same builder, so their objects are identical.
	/// </summary>
	public static readonly (string name, Action build)[] BuildList =
	{
		("MainMenu", MainMenu), ("Level1", Level), ("Level2", Level), ("GetCoins", GetCoins),
	};

	/// <summary>
	/// This order sets the store button names, "1.Pistol" to "8.RocketLauncher", and their grid
	/// places. The player's gun children take the bare names.
	/// </summary>
	public static readonly string[] Guns = { "Pistol", "CrowGun", "ShotGun", "SniperRifle", "MachineGun", "ToyGun", "SubMachineGun", "RocketLauncher" };

	/// <summary>
	/// Parent is set before the local position, so the object starts at its parent's origin, or at
	/// the world origin when parent is null. Components are added in the order given.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		foreach (var type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Setting position after parenting places the object in world space, overriding the local
	/// zero.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
	{
		var go = Make(name, parent, components);
		go.transform.position = position;
		return go;
	}

	static T Get<T>(this GameObject go) where T : Component => go.GetComponent<T>();
	/// <summary>
	/// Textures, clips and fonts carry only a name, which is what Screen prints for them.
	/// </summary>
	static Texture2D Texture(string name) => new Texture2D { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };
	static readonly Font numbers = new Font { name = "numbers" }, bigNumbers = new Font { name = "numbers-big" };

	// A GUITexture button; every script on it with an otherTexture field gets the pressed texture.
	static GameObject Button(string name, Transform parent, float x, float y, float w, float h, params Type[] scripts)
	{
		// Each button's texture takes the button's name, so Screen shows the name twice for a
		// plain button.
		var go = Make(name, parent, typeof(GUITexture));
		go.Get<GUITexture>().texture = Texture(name);
		go.Get<GUITexture>().pixelInset = new Rect(x, y, w, h);
		foreach (var type in scripts)
		{
			var script = go.AddComponent(type);
			// GetField returns null for a type without a public otherTexture field, so such
			// scripts are skipped. The pressed texture is named after the button plus "-pressed".
			type.GetField("otherTexture")?.SetValue(script, Texture(name + "-pressed"));
		}
		return go;
	}

	static GameObject Text(string name, Transform parent, string text, float x, float y, params Type[] scripts)
	{
		var go = Make(name, parent, typeof(GUIText));
		go.Get<GUIText>().text = text;
		go.Get<GUIText>().pixelOffset = new Vector2(x, y);
		// Every text starts with the small numbers font. MainMenu and Level give the big font to
		// their own GUI scripts.
		go.Get<GUIText>().font = numbers;
		foreach (var type in scripts) go.AddComponent(type);
		return go;
	}

	static GameObject Popup(string name, Transform parent, string yes, Type yesScript, string no, Type noScript)
	{
		// The backdrop spans 200x100 at (140,110). The yes and no buttons sit inside it at x 160
		// and 260, as children. Yes is created first, so GetChild(0) on a popup finds it.
		var popup = Button(name, parent, 140, 110, 200, 100);
		Button(yes, popup.transform, 160, 120, 60, 30, yesScript);
		Button(no, popup.transform, 260, 120, 60, 30, noScript);
		// Only the popup is deactivated, and its buttons hide with it because they are its
		// children.
		popup.SetActive(false);
		return popup;
	}

	static GameObject Body(string name, Transform parent, Vector3 position, Vector3 size, params Type[] components)
	{
		// Renderer and BoxCollider are appended after the caller's components. The collider is
		// raised by half its height so its bottom sits at the origin: size (4,4,10) gives centre
		// (0,2,0).
		var go = Make(name, parent, position, components.Concat(new[] { typeof(Renderer), typeof(BoxCollider) }).ToArray());
		go.Get<BoxCollider>().center = new Vector3(0, size.y / 2, 0);
		go.Get<BoxCollider>().size = size;
		return go;
	}

	static GameObject At(string name, Transform parent, Vector3 local, params Type[] components)
	{
		var go = Make(name, parent, components);
		// Unlike the positioned Make, this sets a position relative to the parent.
		go.transform.localPosition = local;
		return go;
	}

	static GameObject Prop(string name, Transform parent, Vector3 local) => At(name, parent, local, typeof(Renderer));

	/// <summary>
	/// JCBridge and JCPlugin share one object. The plugin answers and clears the bridge's requests
	/// each frame.
	/// </summary>
	static GameObject JCBridgeObject() => Make("JCBridge", null, typeof(JCBridge), typeof(JCPlugin));

	/// <summary>What the main menu and the levels share: LocalGameObject, the GUI root with cash,
	/// health, sound buttons, quit question, no-money box and store, the truck, the player rig and the road.</summary>
	class Shared
	{
		public GameObject lgo, gui, cash, health, truck, player, weapons, noMoneyBox;
		public ButtonController controller;
	}

	static Shared Common(bool menu)
	{
		var s = new Shared();
		// LocalGameObject is made first, but its fields are filled at the end of Common, once the
		// truck, cash, health and player exist.
		s.lgo = Make("LocalGameObject", null, typeof(AudioSource), typeof(LocalGameObject), typeof(Sound));
		JCBridgeObject();
		// The menu gets MakeItBig and the levels get AdjustGUI. MainMenu and Level each fetch the
		// one they expect, so swapping the flag breaks their Get calls.
		s.gui = Make("GUI", null, typeof(ButtonController), typeof(AudioSource), menu ? typeof(MakeItBig) : typeof(AdjustGUI));
		var gui = s.gui.transform;
		var c = s.controller = s.gui.Get<ButtonController>();
		s.cash = Text("PlayerCash", gui, "", 400, 300, typeof(CashCounter));

		s.health = Make("Health", gui, typeof(TruckHealth));
		Button("HealthBar", s.health.transform, 10, 295, 130, 15, typeof(TruckHealthBar));
		// The play and mute buttons share one place, and each Sound holds the other button.
		var play = Button("SoundPlay", gui, 440, 10, 30, 30, typeof(Sound));
		var mute = Button("SoundMute", gui, 440, 10, 30, 30, typeof(Sound));
		play.Get<Sound>().soundButton = mute;
		mute.Get<Sound>().soundButton = play;

		c.quitQ = Popup("QuitQ", gui, "QuitYes", typeof(ButtonName), "Exit", typeof(ButtonName));
		// One NoMoneyBox serves every buy, sell and helper button as their warning, and starts
		// hidden.
		c.noMoneyBox = s.noMoneyBox = Button("NoMoneyBox", gui, 140, 110, 200, 100, typeof(NoMoneyBox));
		s.noMoneyBox.SetActive(false);

		// The store: gun buttons (2 to 8 with a sell button), their locks (with a buy button),
		// buy and sell popups, down buttons, tabs, helpers and their popup, owned helpers.
		var store = Make("GunStore", gui, typeof(GunSelection));
		// The locks are kept apart from the store so the controller can show and hide them
		// separately.
		var locks = Make("LockedGuns", gui);
		var buyPopup = Popup("BuyPopup", gui, "BuyGunYes", typeof(ConfirmationMessage), "Close", typeof(CloseButton));
		var sellPopup = Popup("SellPopup", gui, "SellGunYes", typeof(ConfirmationMessage), "Close", typeof(CloseButton));
		// Both confirmation scripts get the same GunSelection and ButtonController.
		foreach (var yes in new[] { buyPopup, sellPopup }.Select(p => p.transform.GetChild(0).gameObject.Get<ConfirmationMessage>()))
		{
			yes.gunSelectionScript = store.Get<GunSelection>();
			yes.buttonControllerScript = c;
		}
		for (int i = 0; i < Guns.Length; i++)
		{
			// Four columns 110 apart and two rows 60 apart. For i = 5, x = 20 + 1 × 110 = 130 and
			// y = 180 − 60 = 120.
			float x = 20 + i % 4 * 110, y = 180 - i / 4 * 60;
			var gun = Button(i + 1 + "." + Guns[i], store.transform, x, y, 100, 50, typeof(GunName));
			// The first gun, i = 0, gets no sell button and no lock.
			if (i == 0) continue;
			var sell = Button("sell", gun.transform, x + 70, y, 30, 20, typeof(BuySellController)).Get<BuySellController>();
			// Each lock has the gun's name and rectangle, under LockedGuns. Its buy button sits 30
			// above the gun's sell button.
			var gunLock = Button(gun.name, locks.transform, x, y, 100, 50);
			var buy = Button("buy", gunLock.transform, x + 70, y + 30, 30, 20, typeof(BuySellController)).Get<BuySellController>();
			(sell.popUpBox, sell.confirm, sell.warningBox) = (sellPopup.transform, sellPopup.transform.GetChild(0).gameObject.Get<ConfirmationMessage>(), s.noMoneyBox);
			(buy.popUpBox, buy.confirm, buy.warningBox) = (buyPopup.transform, buyPopup.transform.GetChild(0).gameObject.Get<ConfirmationMessage>(), s.noMoneyBox);
		}
		// A full-width 480x40 strip along the bottom of the screen.
		var down = Button("DownButtons", gui, 0, 0, 480, 40);
		var tabs = Make("Tabs", gui);
		Button("GunButton", tabs.transform, 20, 250, 80, 30, typeof(TabName));
		Button("HelpButton", tabs.transform, 110, 250, 80, 30, typeof(TabName));
		var helpers = Make("Helpers", gui);
		var helperPopup = Popup("HelperPopup", gui, "Yes", typeof(HelperScript), "No", typeof(HelperScript));
		for (int i = 1; i <= 2; i++)
		{
			// helper1 sits at x 40 and helper2 at x 160. Both share the one helper popup, whose
			// first child holds the Yes HelperScript.
			var helper = Button("helper" + i, helpers.transform, 40 + (i - 1) * 120, 150, 100, 60, typeof(HelperPurchase)).Get<HelperPurchase>();
			(helper.popUp, helper.popUpScript, helper.noMoneyBox) = (helperPopup, helperPopup.transform.GetChild(0).gameObject.Get<HelperScript>(), s.noMoneyBox);
		}
		var owned = Button("OwnedHelpers", gui, 300, 150, 150, 60);
		// Every store part starts hidden. The ButtonController gets their transforms to show them.
		foreach (var part in new[] { store, locks, down, tabs, helpers, owned }) part.SetActive(false);
		(c.gunStore, c.lockedGunsGui, c.downButtonsStore, c.tabStore, c.healthHelperGui, c.ownedHelpers) =
			(store.transform, locks.transform, down.transform, tabs.transform, helpers.transform, owned.transform);

		// The truck (layer 8, so the helpers' bullets on layer 9 pass it) with four tyres and a fire.
		s.truck = Body("Truck", null, new Vector3(-45, 0, -25), new Vector3(4, 4, 10), typeof(TruckMove));
		s.truck.layer = 8;
		var move = s.truck.Get<TruckMove>();
		move.sound = Clip("engine");
		(move.tyre1, move.tyre2, move.tyre3, move.tyre4) = (Prop("Tyre1", s.truck.transform, new Vector3(-2, 0.5f, 3)).transform,
			Prop("Tyre2", s.truck.transform, new Vector3(2, 0.5f, 3)).transform, Prop("Tyre3", s.truck.transform, new Vector3(-2, 0.5f, -3)).transform,
			Prop("Tyre4", s.truck.transform, new Vector3(2, 0.5f, -3)).transform);
		// The burn emitter's emit starts false, so the fire is off until a script sets it.
		move.burnTruck = Make("Burn", s.truck.transform, typeof(ParticleEmitter)).Get<ParticleEmitter>();
		var truckHealth = s.health.Get<TruckHealth>();
		(truckHealth.truck, truckHealth.destAudio) = (s.truck, Clip("destruction"));

		// The player rig: the countdown's audio, and one gun a child, each a rocket launcher.
		s.player = Make("Player", null, typeof(UpdateVehicles), typeof(AudioSource), typeof(Sound));
		var countdown = s.player.Get<UpdateVehicles>();
		// Only counting1 is an AudioSource, on a child, holding the count1 clip. counting2,
		// counting3 and music are bare clips.
		countdown.counting1 = Make("Countdown", s.player.transform, typeof(AudioSource)).Get<AudioSource>();
		(countdown.counting1.clip, countdown.counting2, countdown.counting3, countdown.music) = (Clip("count1"), Clip("count2"), Clip("count3"), Clip("music"));
		s.weapons = Make("PlayerWeapons", s.player.transform, typeof(MouseLook), typeof(PlayerWeapons));
		// All eight guns carry RocketLauncher and WeaponAim and start inactive. Level later gives
		// each of them the rocket and the aim marker.
		foreach (var gun in Guns) Make(gun, s.weapons.transform, typeof(RocketLauncher), typeof(WeaponAim)).SetActive(false);
		store.Get<GunSelection>().weaponScript = s.weapons.Get<PlayerWeapons>();

		// The road: a scrolling segment and the spawner of the next ones.
		var road = Engine.Prefab(Make("Road", null, new Vector3(0, -0.5f, 0), typeof(RunningRoad), typeof(Renderer)));
		Make("RoadSpawn", null, new Vector3(0, -0.5f, -995), typeof(SpawnRoad)).Get<SpawnRoad>().roadPrefab = road.transform;
		Make("Road", null, new Vector3(0, -0.5f, 0), typeof(RunningRoad), typeof(Renderer));

		var lgo = s.lgo.Get<LocalGameObject>();
		(lgo.playerTruck, lgo.cash, lgo.health, lgo.player) = (s.truck.transform, s.cash.transform, s.health.transform, s.player);
		return s;
	}

	static void MainMenu()
	{
		// The menu reuses the shared build and hides the truck health bar.
		var s = Common(true);
		var gui = s.gui.transform;
		var c = s.controller;
		s.gui.Get<MakeItBig>().iPadFont = bigNumbers;
		s.health.SetActive(false);
		Button("StartButton", gui, 190, 130, 100, 40, typeof(StartButton), typeof(ButtonPress));
		Button("Shop", gui, 190, 85, 100, 40, typeof(ButtonName));
		Button("CoinsButton", gui, 190, 40, 100, 40, typeof(ButtonName));
		Button("Guide", gui, 10, 10, 60, 30, typeof(ButtonName));
		Button("MainMenuButton", gui, 10, 280, 60, 30, typeof(ButtonName));
		var guide = Button("GuideTexture", gui, 40, 20, 400, 280);
		Button("Close", guide.transform, 410, 270, 25, 25, typeof(CloseButton));
		guide.SetActive(false);
		// The menu cash text is handed to the controller. The whole Level0Menu starts hidden, like
		// the guide.
		var menu = Make("Level0Menu", gui);
		c.level0Cash = Text("MenuCash", menu.transform, "", 380, 290, typeof(PauseMenuCash)).Get<PauseMenuCash>();
		Button("BackButton", menu.transform, 10, 280, 60, 30, typeof(ButtonName));
		menu.SetActive(false);
		(c.guideTexture, c.level0Menu) = (guide.transform, menu);

		// Only HeliMove and its two fans: this helicopter has no collider and no Health.
		var heli = Make("Helicopter", null, new Vector3(-20, 25, 40), typeof(HeliMove), typeof(Renderer));
		(heli.Get<HeliMove>().fan1, heli.Get<HeliMove>().fan2) = (Prop("Fan1", heli.transform, new Vector3(0, 2, 0)).transform, Prop("Fan2", heli.transform, new Vector3(0, 1, -6)).transform);
		// Both scripts share one object, so the PlayerConnectd message that PlayService sends with
		// SendMessage reaches every script on it.
		Make("PlayServices", null, typeof(JSUseExample), typeof(PlayService));
	}

	static void Level()
	{
		var s = Common(false);
		var gui = s.gui.transform;
		var c = s.controller;
		var lgo = s.lgo.Get<LocalGameObject>();

		// GUI: the top bar, the pause, level-completion and game-over menus and the countdown.
		var top = Make("TopScoreBar", gui);
		// LevelNumber and CurrentLevelPrice both carry LevelWork.
		Text("LevelNumber", top.transform, "", 240, 305, typeof(LevelWork));
		Button("PauseButton", top.transform, 440, 280, 30, 30, typeof(ButtonName));
		var pause = Make("PauseMenu", gui, typeof(SoundScript));
		c.pauseMenuCash = Text("PauseCash", pause.transform, "", 380, 290, typeof(PauseMenuCash)).Get<PauseMenuCash>();
		Button("ResumeButton", pause.transform, 330, 250, 100, 30, typeof(ButtonName));
		Button("MainMenuButton", pause.transform, 10, 280, 60, 30, typeof(ButtonName));
		var complete = Make("LevelCompletion", gui, typeof(SoundScript));
		c.levelCompCash = Text("LevelCompCash", complete.transform, "", 380, 290, typeof(PauseMenuCash)).Get<PauseMenuCash>();
		Button("NextLevelButton", complete.transform, 330, 250, 100, 30, typeof(ButtonName));
		var over = Make("GameOver", gui, typeof(SoundScript));
		Text("CurrentLevelPrice", over.transform, "", 240, 200, typeof(LevelWork));
		Button("CurrentLevel", over.transform, 140, 130, 90, 40, typeof(ButtonName));
		Button("Level1", over.transform, 250, 130, 90, 40, typeof(ButtonName));
		Button("MainMenuButton", over.transform, 10, 280, 60, 30, typeof(ButtonName));
		foreach (var menu in new[] { pause, complete, over })
		{
			// Each menu's clip is named after the menu, such as "PauseMenu music". The menu is
			// deactivated only after its SoundScript is set.
			menu.Get<SoundScript>().sound = Clip(menu.name + " music");
			menu.SetActive(false);
		}
		(c.topScoreBar, c.pauseMenu, c.levelCompletion, c.gameOver) = (top.transform, pause.transform, complete.transform, over.transform);
		(lgo.levelCompletion, lgo.topScoreBar) = (complete.transform, top.transform);
		(s.health.Get<TruckHealth>().died, s.health.Get<TruckHealth>().topScoreBar) = (over, top.transform);
		var countdown = s.player.Get<UpdateVehicles>();
		(countdown.signal1, countdown.signal2, countdown.signal3, countdown.signal4) = (Signal(gui, 1), Signal(gui, 2), Signal(gui, 3), Signal(gui, 4));
		var adjust = s.gui.Get<AdjustGUI>();
		// includeInactive is true, so hidden menus and store parts are collected too. Any GUI
		// element created after these lines is left out of the arrays.
		adjust.TextureArray = s.gui.GetComponentsInChildren(typeof(GUITexture), true).Cast<GUITexture>().ToArray();
		adjust.NumberTextArray1 = s.gui.GetComponentsInChildren(typeof(GUIText), true).Cast<GUIText>().ToArray();
		adjust.StringTextArray2 = new GUIText[0];
		(adjust.numberFont1, adjust.numberFont2) = (bigNumbers, numbers);

		// Prefabs: bullets with sparks (the helpers' on layer 9), the rocket and its blast, explosions and wrecks.
		var spark = Engine.Prefab(Make("Spark", null, typeof(SparkScript), typeof(ParticleEmitter)));
		spark.Get<ParticleEmitter>().emit = true;
		GameObject Bullet(int layer)
		{
			var bullet = Engine.Prefab(Body("Bullet", null, Vector3.zero, new Vector3(0.3f, 0.3f, 0.6f), typeof(Rigidbody), typeof(BulletEffect)));
			bullet.layer = layer;
			bullet.Get<BulletEffect>().sparkPrefab = spark.transform;
			return bullet;
		}
		// Enemy bullets stay on layer 0. Helper bullets go on layer 9.
		GameObject enemyBullet = Bullet(0), helperBullet = Bullet(9);
		var explosion = Engine.Prefab(Make("Explosion", null, typeof(VehicleExplosion), typeof(ParticleEmitter))).Get<ParticleEmitter>();
		explosion.emit = true;
		var rocket = Engine.Prefab(Body("Rocket", null, Vector3.zero, new Vector3(0.5f, 0.5f, 1), typeof(Rigidbody), typeof(Rocket)));
		// The rocket's blast is a separate prefab from the vehicle Explosion.
		rocket.Get<Rocket>().explosion = Engine.Prefab(Make("RocketExplosion", null, typeof(ag), typeof(ParticleEmitter)));
		var deadPolice = Engine.Prefab(Body("DeadPolice", null, Vector3.zero, new Vector3(4, 2, 6), typeof(Rigidbody), typeof(DeadVehicle)));
		(deadPolice.Get<DeadVehicle>().explosion, deadPolice.Get<DeadVehicle>().destSound) = (explosion, Clip("blast"));
		var deadHeli = Engine.Prefab(Make("DeadHeli", null, typeof(DeadHeli), typeof(Renderer)));
		(deadHeli.Get<DeadHeli>().explosion, deadHeli.Get<DeadHeli>().destSound) = (explosion, Clip("blast"));

		// Police: placed ones under the spawn point, templates in an inactive store.
		var vehicles = Make("VehicleSpawnPoint", null, new Vector3(-30, 0, 60), typeof(VehicleSpawn));
		var policeStore = Make("PoliceStore", null);
		GameObject Police(string name, Transform parent, Vector3 position)
		{
			var car = Body(name, parent, position, new Vector3(4, 2, 8), typeof(VehicleMove), typeof(Health));
			car.tag = "Police";
			// Turned 180 degrees about y. Tyre i is placed at x = −2 for odd i and 2 for even i,
			// and z = 3 for i ≤ 2: tyre 3 is at (-2, 0.5, -3).
			car.transform.rotation = Quaternion.Euler(0, 180, 0);
			(car.Get<VehicleMove>().explosionPrefab, car.Get<VehicleMove>().deadReplacement) = (explosion.gameObject, deadPolice.transform);
			var tyres = Make("Tyres", car.transform);
			for (int i = 1; i <= 4; i++) Prop(i.ToString(), tyres.transform, new Vector3(i % 2 == 0 ? 2 : -2, 0.5f, i <= 2 ? 3 : -3));
			Bars(car.transform, 3.5f);
			var gun = Prop("Gun", car.transform, new Vector3(0, 2.5f, 0));
			// The gun is tagged "Jeep" while its car is tagged "Police".
			gun.tag = "Jeep";
			var shooter = gun.AddComponent<CharacterAndGunScript>();
			(shooter.spawnPoint, shooter.bulletPrefab, shooter.sparkPrefab) = (At("Muzzle", gun.transform, new Vector3(0, 0, 5)).transform, enemyBullet.transform, spark.transform);
			return car;
		}
		Police("Police1", vehicles.transform, new Vector3(-35, 0, 20));
		Police("Police2", vehicles.transform, new Vector3(-20, 0, 25));
		// This template is placed at z −2000 inside the store, which is deactivated next.
		Police("PoliceJeep", policeStore.transform, new Vector3(0, 0, -2000));
		policeStore.SetActive(false);
		(vehicles.Get<VehicleSpawn>().lgObject, vehicles.Get<VehicleSpawn>().policeVehicleStore) = (s.lgo, policeStore.transform);

		// Helicopters: one placed under the spawn point, templates in an inactive store.
		var helis = Make("HeliSpawnPoint", null, new Vector3(-40, 20, 80), typeof(SpawnHeli));
		var heliStore = Make("HeliStore", null);
		GameObject Helicopter(string name, Transform parent, Vector3 position)
		{
			var heli = Body(name, parent, position, new Vector3(6, 3, 10), typeof(HeliReach), typeof(Health));
			heli.tag = "Helicopter";
			var reach = heli.Get<HeliReach>();
			(reach.fan1, reach.fan2) = (Prop("Fan1", heli.transform, new Vector3(0, 3.5f, 0)).transform, Prop("Fan2", heli.transform, new Vector3(0, 2, 6)).transform);
			Bars(heli.transform, 4.5f);
			var gun = Prop("Gun", heli.transform, new Vector3(0, -0.5f, 0));
			// The gun is tagged "Heli1" while the helicopter is tagged "Helicopter". The field
			// name bulletPrerab is used as the script spells it.
			gun.tag = "Heli1";
			var fire = gun.AddComponent<HeliFire>();
			(fire.bulletPrerab, fire.sparkPrefab, fire.spawnPoint) = (enemyBullet.transform, spark.transform, At("Muzzle", gun.transform, new Vector3(0, 0, 7)).transform);
			(reach.heliGun, reach.explosionPrefab, reach.deadReplacement) = (gun.transform, explosion, deadHeli.transform);
			return heli;
		}
		Helicopter("Helicopter1", helis.transform, new Vector3(-45, 20, 30));
		// The helicopter template sits at z −2000 inside an inactive store, like the police
		// template.
		Helicopter("PoliceHeli", heliStore.transform, new Vector3(0, 20, -2000));
		heliStore.SetActive(false);
		(helis.Get<SpawnHeli>().lgObject, helis.Get<SpawnHeli>().heliStore) = (s.lgo, heliStore.transform);

		// The truck's helpers, aimed at the police; the player's guns and their shared aim marker.
		for (int i = 1; i <= 2; i++)
		{
			// The helpers stand 4.5 above the truck, at x −1.5 and 1.5. Their bullets use the
			// layer-9 prefab.
			var helper = Prop("helper" + i, s.truck.transform, new Vector3(i == 1 ? -1.5f : 1.5f, 4.5f, 0)).AddComponent<CharacterAndGunScript>();
			(helper.vehiSpnPt, helper.bulletPrefab, helper.sparkPrefab) = (vehicles.transform, helperBullet.transform, spark.transform);
			helper.spawnPoint = At("Muzzle", helper.transform, new Vector3(0, 0, 2)).transform;
		}
		// A single aim marker, hidden at first, is shared by all eight guns.
		var aim = Make("AimMarker", null, typeof(Renderer)).Get<Renderer>();
		aim.enabled = false;
		var weapons = s.weapons.Get<PlayerWeapons>();
		(weapons.vehiSpawn, weapons.heliSpawn) = (vehicles.transform, helis.transform);
		// Enumerating a Transform visits its children, which here are the eight guns made in
		// Common.
		foreach (Transform gun in s.weapons.transform)
		{
			gun.GetComponent<RocketLauncher>().projectile = rocket.Get<Rigidbody>();
			gun.GetComponent<WeaponAim>().aim = aim;
		}
		// The rig ends the countdown drive at about (-59, 15, -44); the guns start aimed at the first police car.
		s.weapons.transform.rotation = Quaternion.LookRotation(new Vector3(-35, 1, 20) - new Vector3(-59, 15, -44), Vector3.up);

		// The ground, traffic with its template set far from play and the trigger that removes it, parachutes.
		var platform = Make("Platform", null, new Vector3(0, -1, 0), typeof(BoxCollider));
		platform.tag = "Platform";
		(platform.Get<BoxCollider>().size, platform.Get<BoxCollider>().isTrigger) = (new Vector3(2000, 2, 2000), true);
		var traffic = Make("OnComing", null, new Vector3(20, 0, -3000));
		// The car template has CarMove disabled and sits at z −3000 inside OnComing, which
		// CarSpawn receives.
		var car = Body("Car", traffic.transform, new Vector3(20, 0, -3000), new Vector3(3, 2, 5), typeof(Rigidbody), typeof(CarMove));
		car.tag = "OnComing";
		(car.Get<CarMove>().enabled, car.Get<CarMove>().sound) = (false, Clip("car"));
		var carSpawn = Make("CarSpawn", null, new Vector3(20, 0, -400), typeof(CarSpawn)).Get<CarSpawn>();
		(carSpawn.carSpeed, carSpawn.minHidingTime, carSpawn.maxHidingTime, carSpawn.onComingVehicles) = (1.5f, 2, 8, traffic);
		// A 30x20x10 trigger at z 300, ahead of the spawn at z −400.
		var carDestroy = Make("CarDestroy", null, new Vector3(20, 0, 300), typeof(BoxCollider), typeof(CarDestroy));
		(carDestroy.Get<BoxCollider>().size, carDestroy.Get<BoxCollider>().isTrigger) = (new Vector3(30, 20, 10), true);
		var parachute = Engine.Prefab(Make("Parachute", null, typeof(Parachute), typeof(Renderer)));
		Make("ParachuteSpawn", null, typeof(SpawnParachute)).Get<SpawnParachute>().parachutePrefab = parachute.transform;
	}

	static GUITexture Signal(Transform gui, int i) => Button("Signal" + i, gui, 190, 130, 100, 60).Get<GUITexture>();

	// The health and blood bars, two levels under the vehicle.
	static void Bars(Transform vehicle, float height)
	{
		var bars = At("Bars", vehicle, new Vector3(0, height, 0));
		Make("HealthBar", bars.transform, typeof(HealthBar), typeof(Renderer)).transform.localScale = new Vector3(0.3f, 0.3f, 4);
		Make("BloodBar", bars.transform, typeof(BloodBar), typeof(Renderer)).transform.localScale = new Vector3(0.3f, 0.3f, 4);
	}

	static void GetCoins()
	{
		// GetCoins does not call Common, so this scene has no LocalGameObject, GUI root, truck or
		// player.
		JCBridgeObject();
		var store = Make("CoinStore", null, typeof(PackTouchScreenController)).Get<PackTouchScreenController>();
		// GetField returns null for a name the type lacks, so all sixteen Pack field names must
		// exist as public fields for SetValue to succeed.
		var fields = typeof(PackTouchScreenController);
		for (int i = 1; i <= 4; i++)
		{
			// For i = 2, the coins text sits at x 170, above the pack button at x 150. Both are
			// root objects.
			var coins = Text($"Pack{i}TotalCoins", null, "", 60 + (i - 1) * 110, 120).Get<GUIText>();
			var pack = Button("Pack" + i, null, 40 + (i - 1) * 110, 140, 100, 120, typeof(PackButton));
			pack.Get<PackButton>().myPrice = coins;
			fields.GetField("Pack" + i).SetValue(store, pack.Get<GUITexture>());
			fields.GetField($"Pack{i}TotalCoins").SetValue(store, coins);
			// The normal texture is the button's own texture. The glow texture is named
			// "Pack{i}-glow".
			fields.GetField($"Pack{i}Texture_Normal").SetValue(store, pack.Get<GUITexture>().texture);
			fields.GetField($"Pack{i}Texture_Glow").SetValue(store, Texture($"Pack{i}-glow"));
		}
		var back = Button("back_button", null, 10, 280, 60, 30, typeof(ToLoadScene));
		// The back button's ToLoadScene holds the name "MainMenu", the first entry of BuildList.
		back.Get<ToLoadScene>().str = "MainMenu";
		store.back_button = back.Get<GUITexture>();
		// The transaction screen is a 300x200 texture at (90,60), handed to the store script.
		store.TScreen = Button("TransactionScreen", null, 90, 60, 300, 200).Get<GUITexture>();
		store.iPadFont = bigNumbers;
	}
}
