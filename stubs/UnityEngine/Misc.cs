// Stands in for the Unity engine: Screen, device and quality settings, immediate-mode GUI and Gizmos (drawing nothing).
namespace UnityEngine
{
	/// <summary>
	/// Screen, device, quality, GUI and Gizmos members keep values but act on nothing; GUI.Button
	/// always returns false, unlike Unity, which returns true on a click, and SystemInfo gives
	/// fixed answers.
	/// </summary>
	public enum QualityLevel { Simple = 2 }
	public enum BlendWeights { FourBones = 4 }

	public static class Screen
	{
		static int s_Width = 1280, s_Height = 720;
		public static int width => s_Width;
		public static int height => s_Height;
		public static int sleepTimeout { get; set; } = -2;
		// The host sets the screen size (1280x720 by default).
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
	}

	public static class Network
	{
		public static NetworkPlayer player => new NetworkPlayer();
	}

	public struct NetworkPlayer
	{
		public string ipAddress => "127.0.0.1";
	}

	public static class Handheld
	{
		public static void Vibrate() { }
		public static void StopActivityIndicator() { }
	}

	public static class iPhoneSpeaker
	{
		public static void ForceToSpeaker() { }
	}

	public sealed class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard();
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; }
		public static int antiAliasing { get; set; }
		public static BlendWeights blendWeights { get; set; }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceName => "Stand-in GPU";
		public static bool supportsRenderTextures => true;
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.white;
	}

	[System.Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) => false;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
