using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way stubs/Player does, on a new device folder, with the game server stand-in
// answering from the test's own reply folder (runs/<name>).
public sealed class GameRun : IDisposable
{
	public GameRun(string replies)
	{
		PlayerLoopHost.Reset();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		PlayerHost.Start(Path.Combine(AppContext.BaseDirectory, "runs", replies));
	}

	public void Dispose()
	{
		PlayerHost.Stop();
	}
}
