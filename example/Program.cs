/*
 * Runs the game as a text console. The constructor starts the engine with the build list from
 * Scenes, applies preset prefs and loads scene 0. Main reads the screen and prefs options, then
 * passes each input line to Execute until input ends or quit is read. Execute echoes the line,
 * splits it into a command word and an argument, turns it into engine input and advances frames.
 * Screen and World print what is active. Seconds counts 60 frames to a second.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It builds the scenes, runs frames and turns typed commands into
/// input, one a line; each is echoed, then what it caused is printed.
/// </summary>
public class Shell
{
	/// <summary>
	/// Receives every echo, error and listing, and is also handed to Engine.Start.
	/// </summary>
	readonly TextWriter output;

	/// <summary>Starts the game in the main menu. prefsFile null keeps the prefs in memory;
	/// prefs ("Cash=30000,gun3=1") are set before the menu loads.</summary>
	public Shell(TextWriter output, string prefsFile = null, int width = 480, int height = 320, string prefs = "")
	{
		this.output = output;
		// Engine.Start has to run before PlayerPrefs.SetInt, and the prefs are set before
		// LoadLevelNow(0), so the menu's scripts find them when the scene loads.
		Engine.Start(width, height, prefsFile, output, Scenes.BuildList);
		// Each comma-separated entry is split at '=' into a key and an integer, so
		// "Cash=30000,gun3=1" sets Cash to 30000 and gun3 to 1. An entry without '=' has no
		// pair[1], and a value that is not an integer makes int.Parse throw.
		foreach (var pair in prefs.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		Engine.LoadLevelNow(0);
	}

	public static int Main(string[] args)
	{
		int width = 480, height = 320;
		// Unlike the constructor's null default, Main keeps prefs in this file unless --prefs
		// names another one.
		string prefs = "playerprefs.txt";
		// Options are read as name and value pairs, and unknown names are skipped. A last option
		// with no value is ignored because of the i + 1 bound. "--screen 800x600" gives width 800
		// and height 600.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen") { var size = args[i + 1].Split('x'); width = int.Parse(size[0]); height = int.Parse(size[1]); }
			else if (args[i] == "--prefs") prefs = args[i + 1];
		}
		var shell = new Shell(Console.Out, prefs, width, height);
		string line;
		// Stops at end of input, or when Execute returns false for quit.
		while ((line = Console.ReadLine()) != null && shell.Execute(line)) { }
		return 0;
	}

	/// <summary>Runs one command; false at quit.</summary>
	public bool Execute(string line)
	{
		output.WriteLine("> " + line);
		// The count of 2 keeps everything after the first word as one argument, so an object name
		// with spaces reaches One whole.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line gives command "", which does nothing but is still echoed.
		string command = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1].Trim() : "";
		switch (command)
		{
			case "quit": return false;
			case "": break;
			case "wait": Run(Seconds(argument)); break;
			// Clicks only when exactly one object matches; otherwise One has already printed the
			// error. One frame runs afterwards so the click takes effect.
			case "click": if (One(argument) is GameObject clicked) { Engine.Click(clicked); Engine.Frame(); } break;
			case "touch":
				// Touches the centre of the texture's pixelInset, moved by position times screen
				// size as in GUITexture.HitTest. An inset (190,130,100,40) at position zero is
				// touched at (240,150).
				if (One(argument)?.guiTexture is GUITexture touched)
				{
					Rect r = touched.pixelInset;
					Vector3 p = touched.transform.position;
					Engine.Touch(new Vector2(r.x + r.width / 2 + p.x * UnityEngine.Screen.width, r.y + r.height / 2 + p.y * UnityEngine.Screen.height));
					Engine.Frame();
				}
				break;
			case "gui": Engine.PressGui(argument); Engine.Frame(); break;
			case "mouse":
				// Needs two numbers, parsed in the invariant culture. Fewer than two leave d[1]
				// out of range.
				var d = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
				Engine.MoveMouse(d[0], d[1]);
				Engine.Frame();
				break;
			case "fire":
				// HoldFire stays set for every frame of the run and is cleared afterwards. A bare
				// "fire" holds it for one frame.
				Engine.HoldFire = true;
				Run(argument == "" ? 1 : Seconds(argument));
				Engine.HoldFire = false;
				break;
			case "screen": Screen(); break;
			case "world": World(); break;
			default: output.WriteLine("error: unknown command " + command); break;
		}
		return true;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
	/// <summary>
	/// Converts seconds to frames at 60 a second, rounded and never below 1. "0.5" gives 30 frames,
	/// and "0.001" rounds to 0 and is raised to 1.
	/// </summary>
	static int Seconds(string text) => Math.Max(1, (int)Math.Round(Number(text) * 60));
	/// <summary>
	/// The v == 0 test turns negative zero into 0, so it prints "0" and not "-0". "0.##" keeps at
	/// most two decimals, so 1.5 prints "1.5" and 2 prints "2".
	/// </summary>
	static string F(float v, string format = "0.##") => (v == 0 ? 0 : v).ToString(format, CultureInfo.InvariantCulture);

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	GameObject One(string name)
	{
		var found = Engine.FindAll(name);
		if (found.Count == 1) return found[0];
		// A missing name and an ambiguous name both yield null, so the callers skip their action.
		output.WriteLine(found.Count == 0 ? "error: no active object " + name : $"error: {name} names {found.Count} objects");
		return null;
	}

	// Every GUITexture and GUIText that shows, with its place on the screen.
	void Screen()
	{
		// Application.loadedLevel indexes BuildList, so the number and the scene name always
		// agree.
		output.WriteLine($"scene {Application.loadedLevel} {Scenes.BuildList[Application.loadedLevel].name}");
		foreach (var go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
		{
			Vector3 p = go.transform.position;
			// Position is taken as a fraction of the screen. x = 0.5 on a 480-wide screen adds 240
			// pixels to the inset or offset.
			float ox = p.x * UnityEngine.Screen.width, oy = p.y * UnityEngine.Screen.height;
			if (go.guiTexture is GUITexture t && t.enabled)
				output.WriteLine($"{Engine.PathOf(go)} {t.texture?.name ?? "-"} {F(t.pixelInset.x + ox)},{F(t.pixelInset.y + oy)},{F(t.pixelInset.width)},{F(t.pixelInset.height)}");
			if (go.guiText is GUIText text && text.enabled)
			{
				Color c = text.material.color;
				// White text prints no colour. Any other colour is appended as its r,g,b values.
				string colour = c.r == 1 && c.g == 1 && c.b == 1 ? "" : $" colour {F(c.r)},{F(c.g)},{F(c.b)}";
				output.WriteLine($"{Engine.PathOf(go)} \"{text.text}\" {F(text.pixelOffset.x + ox)},{F(text.pixelOffset.y + oy)} {text.font?.name ?? "-"}{colour}");
			}
		}
	}

	// Every active object with a renderer, collider, rigidbody or particle emitter.
	void World()
	{
		// An active object with none of these four components is left out.
		foreach (var go in Engine.SceneObjects.Where(g => g.activeInHierarchy && (g.renderer || g.collider || g.rigidbody || g.particleEmitter)))
		{
			Vector3 p = go.transform.position, s = go.transform.localScale;
			// Positions are printed to one decimal. A disabled renderer adds "hidden", an emitting
			// emitter adds "emitting", and scale is printed only when it is not (1,1,1).
			output.WriteLine($"{Engine.PathOf(go)} {go.tag} {F(p.x, "0.0")},{F(p.y, "0.0")},{F(p.z, "0.0")}"
				+ (go.renderer && !go.renderer.enabled ? " hidden" : "")
				+ (go.particleEmitter && go.particleEmitter.emit ? " emitting" : "")
				+ (s == Vector3.one ? "" : $" scale {F(s.x)},{F(s.y)},{F(s.z)}"));
		}
	}
}
