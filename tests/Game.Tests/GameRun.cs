using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way stubs/Player does, on a new device folder, with the game server stand-in
// answering from the test's own reply folder (runs/<name>).
public sealed class GameRun : IDisposable
{
	readonly string mDevice = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public GameRun(string replies)
	{
		PlayerLoopHost.Reset();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", mDevice);
		PlayerHost.Start(Path.Combine(AppContext.BaseDirectory, "runs", replies));
	}

	public void Dispose()
	{
		PlayerHost.Stop();
		if (Directory.Exists(mDevice)) Directory.Delete(mDevice, true);
	}
}
