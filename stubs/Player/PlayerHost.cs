// Stands in for the host's part of a run, what the Unity player does for this game and no more: it starts
// the game server stand-in on loopback, registers the Java-side stand-ins of the Android bridge, creates the
// root object with CGameRoot and runs frames. Typed lines on standard input drive it:
//   tap NAME [N]    a click on the active object of that name (or path a/b/c, spaces kept), with mouse button 0 down for the
//                   next frame; on a 3D object (a Collider outside the UI) a finger's touch on it instead; with N,
//                   the N-th such object in the order that show lists them (1 is the first)
//   touch X Y N     a finger on the screen point X Y: Began, Stationary for N frames, Ended
//   key NAME        a key (a KeyCode name) down for the next frame
//   type NAME TEXT  the text of an input field
//   wait N          N frames
//   show            the active UI: each object with its label texts and sprite names
//   quit            (a quit that the game asks ends the run too)
// The server listens on 47001, the port the shipped config names; the media stand-in (uploads and downloads
// that the server's replies point at) on 47002, serving the reply folder. Settings: GAME_REPLIES (the server's reply
// folder), GAME_TEST_OPENID / GAME_TEST_TOKEN (the test account that the sign-in stand-in answers with).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class PlayerHost
{
	public const string RootName = "GameRoot";
	public const int FrameMilliseconds = 5;
	public const int ServerPort = 47001;
	public const int MediaPort = 47002;

	public static GameServer Server;
	public static MediaServer Media;

	// What the host feeds the frames to come: touches one a frame (with the collider each is on), and the mouse
	// button and keys pressed for one frame, released after it.
	static readonly Queue<KeyValuePair<Touch, Collider>> sTouches = new Queue<KeyValuePair<Touch, Collider>>();
	static bool sMousePressed;
	static readonly List<KeyCode> sKeysPressed = new List<KeyCode>();

	static string Setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	public static void Start(string replyFolder)
	{
		Server = new GameServer(ServerPort, replyFolder);
		Server.Start();
		Media = new MediaServer(MediaPort, replyFolder);
		Media.Start();
		sTouches.Clear();
		sKeysPressed.Clear();
		sMousePressed = false;
		PlayerLoopHost.UnfilledTypes = new[] { typeof(CGameSystem), typeof(CCharacter) };
		UnityPlayerActivity.Register(RootName, Setting("GAME_TEST_OPENID", "test-openid-1"), Setting("GAME_TEST_TOKEN", "test-token-1"));
		new GameObject(RootName).AddComponent<CGameRoot>();
	}

	// As the player does when the app quits: OnApplicationQuit (unless the game's own quit sent it), then every
	// object is destroyed (OnDestroy).
	public static void Stop()
	{
		if (!PlayerLoopHost.QuitRequested) PlayerLoopHost.Quit();
		foreach (GameObject go in PlayerLoopHost.AllGameObjects())
		{
			if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		}
		PlayerLoopHost.Reset();
		Server.Stop();
		Media.Stop();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !PlayerLoopHost.QuitRequested; i++)
		{
			Collider underFinger = null;
			if (sTouches.Count > 0)
			{
				KeyValuePair<Touch, Collider> touch = sTouches.Dequeue();
				Input.SetTouches(touch.Key);
				Input.SetMousePosition(touch.Key.position);
				underFinger = touch.Value;
			}
			Physics.SetUnderFinger(underFinger);
			PlayerLoopHost.RunFrame();
			if (sMousePressed) Input.SetMouseButton(0, false);
			sMousePressed = false;
			foreach (KeyCode key in sKeysPressed) Input.SetKey(key, false);
			sKeysPressed.Clear();
			Thread.Sleep(FrameMilliseconds);
		}
	}

	// Runs frames until the condition holds, at most the given number.
	public static bool FramesUntil(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return true;
			Frames(1);
		}
		return condition();
	}

	// The n-th active object (1 is the first) of that name or path, in the order of the scene, as show lists them.
	public static GameObject FindActive(string nameOrPath, int n = 1)
	{
		string[] parts = nameOrPath.Split('/');
		foreach (GameObject go in PlayerLoopHost.AllGameObjects())
		{
			if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
			Transform t = go.transform;
			int i = parts.Length - 1;
			while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
			if (i == 0 && --n == 0) return go;
		}
		return null;
	}

	public static bool Tap(string nameOrPath, int n = 1)
	{
		GameObject go = FindActive(nameOrPath, n);
		if (go == null) return false;
		Input.SetMouseButton(0, true);
		sMousePressed = true;
		Collider collider = go.GetComponent<Collider>();
		if (collider == null || NGUITools.FindInParents<UIRect>(go) != null) return UICamera.Tap(go);
		Touch(Screen.width / 2f, Screen.height / 2f, 0, collider);
		return true;
	}

	// A finger on a screen point: Began, Stationary for the given frames, Ended; on the collider, if one is given.
	public static void Touch(float x, float y, int frames, Collider collider = null)
	{
		Touch touch = new Touch { position = new Vector2(x, y), tapCount = 1, deltaTime = PlayerLoopHost.FrameTime };
		for (int i = 0; i < frames + 2; i++)
		{
			touch.phase = i == 0 ? TouchPhase.Began : i <= frames ? TouchPhase.Stationary : TouchPhase.Ended;
			sTouches.Enqueue(new KeyValuePair<Touch, Collider>(touch, collider));
		}
	}

	public static bool Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key)) return false;
		Input.SetKey(key, true);
		sKeysPressed.Add(key);
		return true;
	}

	public static bool Type(string nameOrPath, string text)
	{
		GameObject go = FindActive(nameOrPath);
		UIInput input = go == null ? null : go.GetComponent<UIInput>();
		if (input == null) return false;
		input.value = text;
		return true;
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in PlayerLoopHost.AllGameObjects())
		{
			if (!go.activeInHierarchy) continue;
			StringBuilder line = new StringBuilder();
			foreach (UILabel label in go.GetComponents<UILabel>()) line.Append(" label=\"").Append(label.text).Append('"');
			foreach (UISprite sprite in go.GetComponents<UISprite>()) line.Append(" sprite=").Append(sprite.spriteName);
			if (line.Length > 0 || go.GetComponent<UIButton>() != null || go.GetComponent<UIEventListener>() != null)
			{
				sb.Append(Path(go.transform)).Append(line).Append('\n');
			}
		}
		return sb.ToString();
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	public static void Main(string[] args)
	{
		Start(Setting("GAME_REPLIES", System.IO.Path.Combine(AppContext.BaseDirectory, "replies")));
		Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "tap":
					// The name may hold spaces, as show lists it; a last word that is a number is N.
					string target = line.Trim().Substring(3).Trim();
					int last = target.LastIndexOf(' '), n;
					if (last > 0 && int.TryParse(target.Substring(last + 1), out n)) target = target.Substring(0, last).Trim();
					else n = 1;
					Console.WriteLine(target.Length > 0 && Tap(target, n) ? "ok" : "no such object");
					break;
				case "touch":
					string[] point = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (point.Length == 4) Touch(float.Parse(point[1]), float.Parse(point[2]), int.Parse(point[3]));
					else Console.WriteLine("touch X Y N");
					break;
				case "key": Console.WriteLine(words.Length > 1 && Key(words[1]) ? "ok" : "no such key"); break;
				case "type": Console.WriteLine(words.Length > 2 && Type(words[1], words[2]) ? "ok" : "no such input"); break;
				case "wait": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
				case "show": Console.Write(Show()); break;
				case "quit": Stop(); return;
				default: Console.WriteLine("tap NAME [N] | touch X Y N | key NAME | type NAME TEXT | wait N | show | quit"); break;
			}
			if (PlayerLoopHost.QuitRequested) break;
		}
		Stop();
	}
}
