// Stands in for the Java side of the Android bridge (com.unity3d.player.UnityPlayer and its activity):
// sign-in answers the login call with the login result the native side would send, for the test account
// that the host's setting names; billing prints what it is asked and answers every payment as not paid (no
// purchase goes through); the installed version is the one the shipped root config names; video ends at
// once; every other call answers as a device without that service (the bridge's defaults).
using System.IO;
using System.Xml;
using UnityEngine;

public class UnityPlayerActivity
{
	readonly string mGameObject;
	readonly string mOpenId;
	readonly string mToken;
	string mPayZoneId;

	public UnityPlayerActivity(string gameObject, string openId, string token)
	{
		mGameObject = gameObject;
		mOpenId = openId;
		mToken = token;
	}

	public static void Register(string gameObject, string openId, string token)
	{
		AndroidJavaRegistry.Register("com.unity3d.player.UnityPlayer", new UnityPlayer { currentActivity = new UnityPlayerActivity(gameObject, openId, token) });
		AndroidJavaRegistry.Register("com.voc.HWInfo.MemoryInfo", typeof(MemoryInfo));
	}

	public void MsdkLogin(int platform)
	{
		AndroidJavaRegistry.UnitySendMessage(mGameObject, "OnLoginNotify", "Flag=0;OpenId=" + mOpenId + ";Token=" + mToken + ";Platform=" + platform);
	}

	public void PayInit(string sandbox, bool debug, string zoneId, string yuekaCode, string yuekaName)
	{
		mPayZoneId = zoneId;
	}

	public void PayMoney(int moneyType, int level)
	{
		Debug.Log("billing: asked to pay kind " + moneyType + " at level " + level + " in zone " + mPayZoneId + ": not paid");
	}

	public string _GetVersion()
	{
		XmlDocument rootCfg = new XmlDocument();
		rootCfg.Load(Path.Combine(Application.AssetsPath, "Web", "RootCfg.xml"));
		return rootCfg.DocumentElement["mVersion"].InnerText;
	}

	public void PlayVideo(string path)
	{
		AndroidJavaRegistry.UnitySendMessage(mGameObject, "OnFinishVideo", "");
	}
}

public class UnityPlayer
{
	public UnityPlayerActivity currentActivity;
}
