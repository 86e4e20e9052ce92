using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way stubs/Player does, on an emptied device folder, with the game server stand-in
// answering from the test's own reply folders (runs/<name>, a later one's replies over an earlier one's); a
// reply the folders don't hold comes from runs/existing (the login of an existing account). The folder is the
// same for every run of the process, as the game keeps paths under it in statics (CResourceSys.cPreLoadDiffFile).
public sealed class GameRun : IDisposable
{
	static readonly string mDevice = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public GameRun(params string[] replies)
	{
		PlayerLoopHost.Reset();
		// A new process starts with the Android bridge not yet bound; the earlier run's binding stays in a static.
		typeof(PlatformAndroidFunction).GetField("bInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(mDevice, "device"));
		string folder = Path.Combine(mDevice, "replies");
		CopyReplies(folder, "existing");
		CopyReplies(folder, replies);
		PlayerHost.Start(folder);
	}

	// Copies the replies of runs/<name> for each name into the folder, a later one's over an earlier one's.
	public static void CopyReplies(string folder, params string[] names)
	{
		Directory.CreateDirectory(folder);
		foreach (string name in names)
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "runs", name)))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
	}

	public void Dispose()
	{
		PlayerHost.Stop();
		if (Directory.Exists(mDevice)) Directory.Delete(mDevice, true);
	}

	// From now on the server answers from runs/<name> too, e.g. a second answer to a request it answered before.
	public void Replies(string name)
	{
		CopyReplies(Path.Combine(mDevice, "replies"), name);
	}

	public static string Label(string path)
	{
		GameObject go = PlayerHost.FindActive(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	public static void ReachLoginScreen()
	{
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("button_LoginQQ") != null, 900));
	}

	// From the start to the main page with the folder's login reply.
	public static void ToMainPage()
	{
		ReachLoginScreen();
		Assert.True(PlayerHost.Tap("button_LoginQQ"));
		Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.MainPage && PlayerHost.FindActive("token_Gold/label_Token") != null, 900));
	}
}
