using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the example with prefs kept in memory: typed commands in, what they printed out.</summary>
public sealed class Play
{
	static Dictionary<FieldInfo, object> pristine;
	readonly StringWriter output = new StringWriter();
	readonly Shell shell;

	/// <summary>Everything printed since the start.</summary>
	public string All { get; private set; } = "";

	public Play(string prefs = "", int width = 480, int height = 320, string file = null)
	{
		ResetStatics();
		shell = new Shell(output, file, width, height, prefs);
		Run();
	}

	// The game's statics live as long as the process; each run starts them as a fresh program would.
	static void ResetStatics()
	{
		var fields = typeof(ButtonController).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition);
		pristine ??= fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (var pair in pristine) pair.Key.SetValue(null, pair.Value);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		foreach (var command in commands) shell.Execute(command);
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		All += text;
		return text;
	}

	public string Screen() => Run("screen");

	/// <summary>The one active object whose path is name or ends with it.</summary>
	public static GameObject Find(string name) => Engine.FindAll(name).Single();

	public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

	[DllImport("__Internal")]
	public static extern void StoreKitSetAnswer(int value);
}
