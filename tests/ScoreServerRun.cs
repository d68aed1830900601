using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The score server's stand-in on a free loopback port, for the length of a test; Lines holds what
/// it logged.
/// </summary>
public sealed class ScoreServerRun : IDisposable
{
	public readonly string Url;
	public readonly List<string> Lines = new List<string>();
	readonly Process process;

	public ScoreServerRun()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/api/";
		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll"));
		start.ArgumentList.Add(port.ToString());
		process = Process.Start(start);
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("listening"))
		{
		}
		// The rest is read on its own thread: a stream read synchronously can't be read with events too.
		System.Threading.Tasks.Task.Run(() => { string l; while ((l = process.StandardOutput.ReadLine()) != null) lock (Lines) Lines.Add(l); });
	}

	public void Dispose()
	{
		process.Kill();
		process.WaitForExit();
		process.Dispose();
	}
}
