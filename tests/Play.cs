using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh data folder, and plays it with the host's commands.</summary>
public class Play : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "match3-test-" + Guid.NewGuid().ToString("N"));
	public GameHost Host;

	public Play(string scene = null)
	{
		Host = new GameHost(DataPath, scene);
	}

	public string Do(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += Host.Execute(command);
		return output;
	}

	public void Dispose()
	{
		Directory.Delete(DataPath, true);
	}
}
