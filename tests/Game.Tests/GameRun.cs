using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way stubs/Player does, on an emptied device folder, with the game server stand-in
// answering from the test's own reply folders (runs/<name>, a later one's replies over an earlier one's); a
// reply the folders don't hold comes from runs/existing (the login of an existing account). The folder is the
// same for every run of the process, as the game keeps paths under it in statics (CResourceSys.cPreLoadDiffFile).
// A run fails when an exception is logged on its way, to the end of the game: by the engine, or with its stack in
// an error's text where the game's root or its event manager caught it.
public sealed class GameRun : IDisposable
{
	static readonly string mDevice = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	readonly StringBuilder mExceptions = new StringBuilder();

	public GameRun(params string[] replies)
	{
		PlayerLoopHost.LogMessage += OnLog;
		PlayerLoopHost.Reset();
		UnbindAndroidBridge();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(mDevice, "device"));
		string folder = Path.Combine(mDevice, "replies");
		CopyReplies(folder, "existing");
		CopyReplies(folder, replies);
		PlayerHost.Start(folder);
	}

	// A new process starts with the Android bridge not yet bound; the earlier run's binding stays in a static.
	static void UnbindAndroidBridge()
	{
		typeof(PlatformAndroidFunction).GetField("bInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	// Copies the replies of runs/<name> for each name into the folder, a later one's over an earlier one's.
	public static void CopyReplies(string folder, params string[] names)
	{
		Directory.CreateDirectory(folder);
		foreach (string name in names)
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "runs", name)))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
	}

	void OnLog(string text, string stack, LogType type)
	{
		if (type == LogType.Exception || text.Contains("\n   at ")) lock (mExceptions) mExceptions.AppendLine(text).AppendLine(stack);
	}

	public void Dispose()
	{
		PlayerHost.Stop();
		PlayerLoopHost.LogMessage -= OnLog;
		if (Directory.Exists(mDevice)) Directory.Delete(mDevice, true);
		Assert.True(mExceptions.Length == 0, "Exceptions logged:\n" + mExceptions);
	}

	// The game quits and starts again on the same device folder, as a player starts it a second time.
	public void Restart()
	{
		PlayerHost.Stop();
		UnbindAndroidBridge();
		PlayerHost.Start(Path.Combine(mDevice, "replies"));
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

	// Each shown row under the list at the path, as the texts of the given labels joined by spaces.
	public static List<string> Rows(string list, params string[] labels)
	{
		List<string> rows = new List<string>();
		GameObject go = PlayerHost.FindActive(list);
		if (go == null) return rows;
		foreach (Transform row in go.transform)
		{
			if (!row.gameObject.activeSelf) continue;
			List<string> texts = new List<string>();
			foreach (string label in labels) texts.Add(row.Find(label).GetComponent<UILabel>().text);
			rows.Add(string.Join(" ", texts));
		}
		return rows;
	}

	// The lines starting with the text that were logged while the steps ran and until the first of them came
	// (the Java side's calls and the billing stand-in's answers are logged so).
	public static string Logged(string start, Action steps)
	{
		StringBuilder lines = new StringBuilder();
		Action<string, string, LogType> onLog = (text, stack, type) => { if (text.StartsWith(start)) lines.AppendLine(text); };
		PlayerLoopHost.LogMessage += onLog;
		try
		{
			steps();
			Assert.True(PlayerHost.FramesUntil(() => lines.Length > 0, 600));
		}
		finally { PlayerLoopHost.LogMessage -= onLog; }
		return lines.ToString();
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

	// From the start to the song library, its albums shown.
	public static void ToSongLibrary()
	{
		ToMainPage();
		Assert.True(PlayerHost.Tap("button_SingMode"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("AlbumItem3(Clone)/album1") != null, 300));
	}

	// The detail of song 1 (3 minutes) from its album, once it is filled in and its buttons bound.
	public static void ToSongDetail()
	{
		ToSongLibrary();
		Assert.True(PlayerHost.Tap("AlbumItem1(Clone)/album0"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("Song Item - xiaoxingxing/item/button_Item"), 100));
		Assert.True(PlayerHost.FramesUntil(() => Label("label_Duration") == "3'00", 300));
	}

	// From the start through song 1's detail, the partner screen and the headphones notice into singing it.
	public static void SingSong1()
	{
		ToSongDetail();
		Assert.True(PlayerHost.Tap("button_Start"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("button_BeginGame"), 300));
		Assert.True(PlayerHost.FramesUntil(() => Label("label_Content") == "戴上耳机可以获得更好的演唱效果哦，但不同设备声音反馈可能有区别哦！", 600));
		Assert.True(PlayerHost.Tap("button_OK"));
		Assert.True(PlayerHost.FramesUntil(() => Label("m_SongInfo") == "小星星", 600));
	}
}
