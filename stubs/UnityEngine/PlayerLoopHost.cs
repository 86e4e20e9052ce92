// Stands in for the Unity engine: the player's frame loop. PlayerLoopHost is not a Unity API: it is the
// handle by which the host (stubs/Player, tests) drives frames and resets the engine between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoopHost
	{
		public const float FrameTime = 1f / 30f;
		static readonly Queue<Action> s_NextFrame = new Queue<Action>();

		public static event Action<string, string, LogType> LogMessage;
		internal static void OnLog(string condition, string stackTrace, LogType type) => LogMessage?.Invoke(condition, stackTrace, type);

		// Field types that instantiating a prefab leaves null where the prefab doesn't set them (the host names the
		// game's own kinds that no prefab holds); other unset object fields get blank children (Instantiate.cs).
		public static Type[] UnfilledTypes = new Type[0];

		// Queues an action to run at the start of the next frame (any thread may call it).
		public static void Post(Action action) { lock (s_NextFrame) s_NextFrame.Enqueue(action); }

		public static void RunFrame()
		{
			Time.Advance(FrameTime);
			for (;;)
			{
				Action a;
				lock (s_NextFrame) { if (s_NextFrame.Count == 0) break; a = s_NextFrame.Dequeue(); }
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
			Scene.RunStarts();
			Scene.RunUpdate("FixedUpdate");
			Scene.RunUpdate("Update");
			Invokes.Run();
			Coroutines.Run(false);
			Scene.RunUpdate("LateUpdate");
			Coroutines.Run(true);
			Scene.EndOfFrame();
			Input.EndFrame();
		}

		// Every object of the scene, active or not, parents before children, roots in creation order.
		public static GameObject[] AllGameObjects() => Scene.AllGameObjects(true).ToArray();

		// Sends OnApplicationPause(paused) to every awake script, as the player does when the app goes to/from background.
		public static void ApplicationPause(bool paused) => Scene.SendToAll("OnApplicationPause", paused);

		// Sends OnApplicationQuit to every awake script, as the player does when the app quits; Application.Quit
		// calls it too and sets QuitRequested, on which the host ends the run.
		public static bool QuitRequested { get; private set; }
		public static void Quit() { QuitRequested = true; Scene.SendToAll("OnApplicationQuit", null); }

		public static void Reset()
		{
			Scene.Reset();
			QuitRequested = false;
			Coroutines.Reset();
			Invokes.Reset();
			lock (s_NextFrame) s_NextFrame.Clear();
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Resources.Reset();
			Application.Reset();
			AndroidJavaRegistry.Reset();
		}
	}
}
