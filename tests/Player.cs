// Drives the game as a player does: the console host in a process of its own (fresh game state,
// its own environment), or the host's commands in this process, with the console's lines collected.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Player
{
	static PromotionServer server;

	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "music-game-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>Runs the console host with these commands on standard input; returns its output.</summary>
	public static string Run(string commands, string dataPath = null, params string[] settings)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		foreach (string name in new[] { "http_proxy", "UNITY_PLATFORM", "LANG" }) start.Environment.Remove(name);
		start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath ?? NewDataPath();
		foreach (string setting in settings)
		{
			if (setting.StartsWith("--")) start.ArgumentList.Add(setting);
			else start.Environment[setting.Split('=')[0]] = setting.Split('=')[1];
		}
		using (Process host = Process.Start(start))
		{
			Task<string> errors = host.StandardError.ReadToEndAsync();
			host.StandardInput.Write(commands.Replace(";", "\n"));
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			Assert.True(host.WaitForExit(60000));
			return output + errors.Result;
		}
	}

	/// <summary>
	/// In this process: a fresh engine with the host's scenes and level 0 loaded, the promotion
	/// stand-in behind http_proxy, and a game that is not paused.
	/// </summary>
	public static StringWriter Start(string dataPath = null)
	{
		if (server == null)
		{
			server = new PromotionServer(Path.Combine(AppContext.BaseDirectory, "promotion"));
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath ?? NewDataPath());
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
		StringWriter console = new StringWriter();
		Engine.Out = console;
		Engine.Reset();
		com_public.setGameResume();
		Host.Load();
		return console;
	}

	/// <summary>Runs the host's commands in this process, separated by ';'.</summary>
	public static void Do(string commands)
	{
		foreach (string line in commands.Split(';')) Host.Do(line);
	}
}
