using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays the player's part. Usage: dotnet run --project example -- [scene] [Object.field=value ...]
/// then one command a line on standard input (see README).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.path = System.Environment.GetEnvironmentVariable("RC_SAVE") ?? "playerprefs.json";
		// The engine seeds its generator differently at each launch.
		Random.seed = System.Random.Shared.Next();
		Host.Start(args);
		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = System.Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		// Frames run in real time while no command is waiting.
		while (!Engine.quitRequested && !lines.IsCompleted)
		{
			if (lines.TryTake(out string command, 20)) Host.Execute(command);
			else Engine.Frame();
		}
		PlayerPrefs.Save();
	}
}
