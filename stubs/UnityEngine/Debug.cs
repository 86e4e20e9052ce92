// Stands in for the Unity engine: Debug, writing to standard error.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's LogType also has Assert = 1, which is left out here.
	/// </summary>
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		static readonly object s_Lock = new object();

		static void Write(LogType type, string msg, string stack)
		{
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ";
			lock (s_Lock) Console.Error.WriteLine(type == LogType.Exception ? prefix + msg + "\n" + stack : prefix + msg);
			PlayerLoopHost.OnLog(msg, stack ?? "", type);
		}

		public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null", null);
		public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null", null);
		public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null", null);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
	}
}
