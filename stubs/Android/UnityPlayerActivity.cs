// Stands in for the Java side of the Android bridge (com.unity3d.player.UnityPlayer and its activity):
// sign-in answers the login call with the login result the native side would send, for the test account
// that the host's setting names; billing prints what it is asked and answers every payment as not paid (no
// purchase goes through); the installed version is the one the shipped root config names; video ends at
// once; share prints what it was given and answers as shared (only the signed-in platform counts as
// installed), a message to a game friend is printed; every other call answers as a device without that
// service (the bridge's defaults).
using System.IO;
using System.Xml;
using UnityEngine;

public class UnityPlayerActivity
{
	readonly string mGameObject;
	readonly string mOpenId;
	readonly string mToken;
	string mPayZoneId;
	int mPlatform;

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
		mPlatform = platform;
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

	public bool IsPlatformInstalled(int platform)
	{
		return platform == mPlatform;
	}

	public void SharePhoto(string file, int scene, string desc)
	{
		Debug.Log("SharePhoto file=" + file + " scene=" + scene + " desc=" + desc);
		AndroidJavaRegistry.UnitySendMessage(mGameObject, "OnShareNotify", "0");
	}

	public void ShareMusic(int scene, string title, string url, string dataUrl, string desc, string imgUrl)
	{
		Debug.Log("ShareMusic scene=" + scene + " title=" + title + " url=" + url + " dataUrl=" + dataUrl + " desc=" + desc + " imgUrl=" + imgUrl);
		AndroidJavaRegistry.UnitySendMessage(mGameObject, "OnShareNotify", "0");
	}

	public void SendToGameFriend(string openId, string desc, string gameTag, string img)
	{
		Debug.Log("SendToGameFriend openId=" + openId + " desc=" + desc + " gameTag=" + gameTag + " img=" + img);
	}
}

public class UnityPlayer
{
	public UnityPlayerActivity currentActivity;
}
