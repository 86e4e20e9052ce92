// Stands in for the Unity engine: Application (paths from settings, platform Android, levels that load their
// placeholder Assets/Scenes/<level>.prefab where one exists, else empty).
// Settings: GAME_ASSETS = the Assets folder (or the folder holding it); default: the first folder holding
// Assets/ found walking up from the current directory. GAME_PERSISTENT_PATH = persistentDataPath; default: a
// folder under the system temp folder.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum NetworkReachability { ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static string s_Assets, s_Persistent;
		internal static string s_LoadedLevelName = "";

		internal static void Reset() { s_Assets = null; s_Persistent = null; s_LoadedLevelName = ""; }

		internal static string AssetsPath
		{
			get
			{
				if (s_Assets != null) return s_Assets;
				string env = Environment.GetEnvironmentVariable("GAME_ASSETS");
				if (!string.IsNullOrEmpty(env))
					s_Assets = Directory.Exists(Path.Combine(env, "Assets")) ? Path.Combine(env, "Assets") : env;
				else
				{
					for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) { s_Assets = Path.Combine(d.FullName, "Assets"); break; }
					if (s_Assets == null) s_Assets = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
				}
				s_Assets = Path.GetFullPath(s_Assets).Replace('\\', '/');
				return s_Assets;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				if (s_Persistent != null) return s_Persistent;
				string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
				string p = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "game-persistent");
				Directory.CreateDirectory(p);
				s_Persistent = Path.GetFullPath(p).Replace('\\', '/').TrimEnd('/');
				return s_Persistent;
			}
		}
		public static string temporaryCachePath
		{
			get { string p = persistentDataPath + "/cache"; Directory.CreateDirectory(p); return p; }
		}

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string loadedLevelName => s_LoadedLevelName;
		public static void LoadLevel(string name) => Scene.LoadLevel(name);
		public static void LoadLevel(int index) => Scene.LoadLevel(index.ToString());
		public static AsyncOperation LoadLevelAsync(string levelName) => Scene.LoadLevel(levelName);

		public static void Quit() => PlayerLoopHost.Quit();
		// Nothing is rendered: the capture is a blank image of the screen's size, written where the engine puts it
		// on Android (under persistentDataPath).
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
	}
}
