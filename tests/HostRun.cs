using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the start (Host.dll, built beside the tests) in its own process, as a player does: a player
/// data folder, commands on standard input, the log on standard output. Each run is a fresh process,
/// so the game's static state starts clean.
/// </summary>
public static class HostRun
{
	public static string NewPlayerData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "tt-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string playerData, string commands, string language = "English", System.Collections.Generic.IDictionary<string, string> env = null)
	{
		string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
		ProcessStartInfo psi = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		foreach (string a in new[] { "exec", host, "--data", playerData, "--lang", language }) psi.ArgumentList.Add(a);
		if (env != null) foreach (var e in env) psi.Environment[e.Key] = e.Value;
		using (Process p = Process.Start(psi))
		{
			p.StandardInput.Write("get Random InitState 1\n" + commands); // the same draws each run: a pet wanders the same way
			p.StandardInput.Close();
			var err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("host did not stop:\n" + output); }
			return output + err.Result;
		}
	}
}
