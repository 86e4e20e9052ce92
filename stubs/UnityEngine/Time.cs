// Stands in for the Unity engine: Time, advanced by a fixed step each frame so runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		static double s_Time, s_Real;
		static float s_Delta, s_Unscaled;
		static int s_Frame;
		static float s_Scale = 1f;

		internal static void Advance(float step)
		{
			s_Frame++;
			s_Unscaled = step;
			s_Delta = step * s_Scale;
			s_Time += s_Delta;
			s_Real += step;
		}
		// A timer is due once the clock reaches it, give or take float rounding of the frame steps.
		internal static bool Reached(float due) => s_Time + 1e-4 >= due;
		internal static void Reset() { s_Time = s_Real = s_Delta = s_Unscaled = 0; s_Frame = 0; s_Scale = 1f; }

		public static float time => (float)s_Time;
		public static float deltaTime => s_Delta;
		public static float smoothDeltaTime => s_Delta;
		public static float unscaledDeltaTime => s_Unscaled;
		public static float realtimeSinceStartup => (float)s_Real;
		public static float fixedDeltaTime { get => PlayerLoopHost.FrameTime; set { } }
		public static float timeScale { get => s_Scale; set => s_Scale = value; }
		public static int frameCount => s_Frame;
	}
}
