// Stands in for the Java side of the Android bridge (com.unity3d.player.UnityPlayer and its activity):
// sign-in answers the login call with the login result the native side would send, for the test account
// that the host's setting names; billing prints what it is asked and answers every payment as not paid (no
// purchase goes through); the installed version is the one the shipped root config names; video ends at
// once; audio plays silently and a recording is a silent take (below); share prints what it was given and
// answers as shared (only the signed-in platform counts as installed), a message to a game friend is
// printed; every other call answers as a device without that service (the bridge's defaults).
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

	// Audio and recording, as a device whose speaker plays silently and that has no microphone: an opened file's
	// length comes from its headers, play time advances with frames from _PlayAudio, pitch is -1 (no voice),
	// a recording is a silent MP3 take as long as the recording, written at the path _SetRealMp3Path gave, and
	// _SaveRecord copies the take; _Invoke answers the play offset (3002), no headset (3004) and the save
	// progress (3005).
	string mRecordPath;
	float mRecordBegin = -1f;
	int mSavePercent;
	float mPlayBegin = -1f;

	public void _SetRealMp3Path(string path)
	{
		mRecordPath = path;
	}

	public int _OpenAudio(int channel, string path)
	{
		if (path.StartsWith("http://")) return OpenStream(path);
		return File.Exists(path) ? (int)System.Math.Round(AudioClip.LengthOf(File.ReadAllBytes(path))) : 0;
	}

	public int _OpenAacStream(byte[] data, int length)
	{
		// ADTS frames of 1024 samples each; the sample rate from the first frame's header.
		int[] rates = { 96000, 88200, 64000, 48000, 44100, 32000, 24000, 22050, 16000, 12000, 11025, 8000, 7350 };
		int frames = 0, rate = 44100;
		for (int i = 0; i + 7 <= length && data[i] == 0xFF && (data[i + 1] & 0xF0) == 0xF0; frames++)
		{
			rate = rates[(data[i + 2] >> 2) & 0x0F];
			i += (data[i + 3] & 0x03) << 11 | data[i + 4] << 3 | data[i + 5] >> 5;
		}
		return (int)System.Math.Round(frames * 1024.0 / rate);
	}

	public void _PlayAudio(int channel)
	{
		mPlayBegin = Time.realtimeSinceStartup;
	}

	public void _PauseAudio(int channel)
	{
		mPlayBegin = -1f;
	}

	public void _StopAudio(int channel)
	{
		mPlayBegin = -1f;
	}

	public bool _IsBeginPlay()
	{
		return mPlayBegin >= 0f;
	}

	public void _BeginRecord()
	{
		mRecordBegin = Time.realtimeSinceStartup;
		WriteTake();
	}

	public void _StopRecord()
	{
		if (mRecordBegin < 0f) return;
		WriteTake();
		mRecordBegin = -1f;
	}

	// The take so far: the recorder's file exists from the start of a recording and grows with it.
	void WriteTake()
	{
		if (mRecordPath == null) return;
		// MPEG-1 layer III frames, 32 kbit/s mono 44.1 kHz (104 bytes, 1152 samples each), all-zero data: silence.
		int frames = System.Math.Max(1, (int)((Time.realtimeSinceStartup - mRecordBegin) * 44100 / 1152));
		byte[] take = new byte[frames * 104];
		for (int i = 0; i < take.Length; i += 104)
		{
			take[i] = 0xFF; take[i + 1] = 0xFB; take[i + 2] = 0x10; take[i + 3] = 0xC4;
		}
		Directory.CreateDirectory(Path.GetDirectoryName(mRecordPath));
		File.WriteAllBytes(mRecordPath, take);
	}

	public int _GetPitch()
	{
		return -1;
	}

	public void _SaveRecord(string file)
	{
		mSavePercent = 0;
		if (mRecordBegin >= 0f) WriteTake();
		File.Copy(mRecordPath, file, true);
		mSavePercent = 100;
	}

	public int _Invoke(int cmd, int param1, int param2, int[] output)
	{
		switch (cmd)
		{
			case 3002: return mPlayBegin >= 0f ? (int)((Time.realtimeSinceStartup - mPlayBegin) * 1000) : -1;
			case 3005: return mSavePercent;
			case 4001: return mStreamStatus;
			case 4002: return mStreamLength;
			default: return 0;
		}
	}

	// An HTTP stream (a song on the media server) is fetched whole from its URL when opened; _Invoke answers
	// its state (4001: 4 once fetched, -1 when the fetch failed) and its length in seconds (4002).
	int mStreamStatus;
	int mStreamLength;

	int OpenStream(string url)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
		{
			try
			{
				mStreamLength = (int)System.Math.Round(AudioClip.LengthOf(client.GetByteArrayAsync(url).Result));
				mStreamStatus = 4;
			}
			catch (System.AggregateException)
			{
				mStreamLength = 0;
				mStreamStatus = -1;
			}
		}
		return mStreamLength;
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
