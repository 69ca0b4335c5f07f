using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player started as the program starts, with its own save file and captured output.</summary>
public sealed class Game : IDisposable
{
	public readonly string save = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Game(params string[] args)
	{
		File.Delete(save);
		Console.SetOut(output);
		Start(args);
	}

	public void Start(params string[] args)
	{
		Engine.Reset();
		// The listener keeps itself once per process; each test is a new launch.
		typeof(NativeNotificationListener).GetField("_instanceFound", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		PlayerPrefs.path = save;
		Host.Start(args);
	}

	public string Log { get { return output.ToString(); } }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T The<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static List<T> All<T>() where T : Component { return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList(); }
	public void Run(float seconds) { Engine.Run(seconds); }
	public void Do(string command) { Host.Execute(command); }

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		File.Delete(save);
	}
}
