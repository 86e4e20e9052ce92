/*
 * Sends log calls to the current Unity Android activity through JNI. The constructor looks the
 * activity up once, and each method calls the Java method of the same name on it. If either
 * reference is left null, an error is logged and every later call returns doing nothing.
 */
using UnityEngine;

public class CLogPlatformAndroid : ILogPlatform {
	private AndroidJavaClass mJavaClass = null;
	private AndroidJavaObject mJavaObj = null;

	public CLogPlatformAndroid() {
		//---- 获取java类引用 ----
		mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (mJavaClass != null) {
			//---- 获取java类里的static对象 ----
            mJavaObj = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		}

		//---- 如果获取出错，输出异常日志 ----
		if (mJavaClass == null || mJavaObj == null) {
			Debug.LogError("Unity Find Android Activity Failed");
		}
	}

	public void OpenLogFile(string path) {
		if(mJavaClass == null || mJavaObj == null) {
			return;
		}
		// Called by name, so the activity's Java method must match this name and take one string.
		mJavaObj.Call("_OpenLogFile", path);
	}

	public void CloseLogFile() {
		if(mJavaClass == null || mJavaObj == null) {
			return;
		}
		mJavaObj.Call("_CloseLogFile");
	}

	public void Log(string logStr) {
		if(mJavaClass == null || mJavaObj == null) {
			return;
		}
		mJavaObj.Call("_Log", logStr);
	}

	public void Flush() {
		if(mJavaClass == null || mJavaObj == null) {
			return;
		}
		mJavaObj.Call("_Flush");
	}
}
