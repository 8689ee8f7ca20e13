/*
 * Reads --data and --scene, builds a GameHost and feeds it standard input one line at a time,
 * printing any non-empty reply.
 */
using System;

public static class Program
{
	/// <summary>`dotnet run --project host -- [--data DIR] [--scene NAME]`, then commands on standard input.</summary>
	public static int Main(string[] args)
	{
		string data = null, scene = null;
		// Arguments come in pairs; an odd last one is skipped, and an unknown flag prints usage
		// and exits with 2.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--scene") scene = args[i + 1];
			else { Console.Error.WriteLine("usage: Host [--data DIR] [--scene NAME]"); return 2; }
		}
		GameHost host = new GameHost(data, scene);
		string line;
		while (!host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = host.Execute(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		return 0;
	}
}
