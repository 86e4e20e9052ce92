/*
 * Represents one recorded or downloaded song file: the serialized fields persist in the song
 * lists, while the XmlIgnore fields hold upload state only in memory. Upload hashes the file and
 * asks StreamMediaSys for upload info, NotifyUploadInfo then starts a StreamMediaUpload and
 * registers the task, and Update forwards the uploader's state to NotifyUploadState. A static
 * counter kept by the IsUploading setter stops a second upload from starting while one is running.
 */
using UnityEngine;
using System.Xml;

public class LocalSongInfo
{
	public uint SongId;

	public ulong SongGID;

	public long SongSingTime;

	public string SongFileName;

	public ulong[] FriendGIDList;

	public bool IsComplete;

	public int nScore;

	public int nGrade;

	[System.Xml.Serialization.XmlIgnore()]
	public bool IsLocalFile;

	/// <summary>
	/// The counter changes only when the value flips, so setting true twice counts once; Upload
	/// refuses to start while it is above zero.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore()]
	public bool IsUploading
	{
		set
		{
			if (mIsUploading != value)
			{
				mIsUploading = value;
				if (mIsUploading)
					s_UploadingSongCount++;
				else
					s_UploadingSongCount--;
			}
		}
		get
		{
			return mIsUploading;
		}
	}

	[System.Xml.Serialization.XmlIgnore()]
	private bool mIsUploading;

	[System.Xml.Serialization.XmlIgnore()]
	public float UploadProgress;

	/// <summary>
	/// 用来记录正在上传的歌曲gid
	/// </summary>
	[System.Xml.Serialization.XmlIgnore()]
	public ulong UploadingGID;

	[System.Xml.Serialization.XmlIgnore()]
	public bool mbSucess;

	[System.Xml.Serialization.XmlIgnore()]
	private StreamMediaUpload mStreamMediaUpload;

	[System.Xml.Serialization.XmlIgnore()]
	public bool IsCancleByUser;

	[System.Xml.Serialization.XmlIgnore()]
	public static int s_UploadingSongCount = 0;

	/// <summary>
	/// Only the file name is serialized; the full path is rebuilt from the local song folder on
	/// every read.
	/// </summary>
	public string FilePath
	{
		get
		{
			return string.Format("{0}/{1}", CResPathMgr.GetLocalSongPath(), this.SongFileName);
		}
	}


	/// <summary>
	/// Progress uses a 0–100 scale and is capped at 99 while uploading, so 100 appears only on
	/// success. Failure and user cancel clear SongGID, so the next Upload starts a fresh transfer;
	/// a check timeout also clears it but keeps the last progress.
	/// </summary>
	public void NotifyUploadState(EUploadState eUploadState, float fProgress)
	{
		switch (eUploadState)
		{
			case EUploadState.EStateUploadIng:
				if (fProgress >= 100.0f)
					fProgress = 99.0f;
				UploadProgress = fProgress;
				break;
			case EUploadState.EStateFailed:
			case EUploadState.EStateUseCancled:
				mbSucess = false;
				IsUploading = false;
				SongGID = 0;
				UploadProgress = 0;
				break;
			case EUploadState.EStateCheckOutOfTime:
				mbSucess = false;
				IsUploading = false;
				SongGID = 0;
				break;
			// On success the song is added to the player's own list, stamped with the current time
			// converted to server time.
			case EUploadState.EStateSucess:
				mbSucess = true;
				IsUploading = false;
				//记录更改到本地
				CGameRoot.GetGameSystem<LocalSongSys>().Save();

				csproto.CSSongList song = new csproto.CSSongList();
				song.ullSongGID = SongGID;
				song.dwTime = CUtility.LocalTimeToServerTime(System.DateTime.Now);

				CGameRoot.GetGameSystem<PlayerSys>().self.SelfSongList.Add(song);
				fProgress = 100.0f;
				UploadProgress = fProgress;
				break;
			case EUploadState.EStateUploadedNotCheck:
				UploadProgress = 99.0f;
				CGameRoot.GetGameSystem<StreamMediaSys>().ReqCheckComplete(this);
				break;
		}
	}


	public bool Upload()
	{
		if (s_UploadingSongCount > 0)
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "对不起，已经有作品在上传中！");
			return false;
		}
		//续传
		if (SongGID != 0)
		{
			// A nonzero SongGID means an earlier transfer already got an id, so the file transfer
			// is skipped and only the completion check runs.
			IsUploading = true;
			NotifyUploadState(EUploadState.EStateUploadedNotCheck, 99.0f);
			return IsUploading;
		}

		// The stream is hashed twice, MD5 first and SHA1 after rewinding to position 0; both
		// hashes, the size and the local IPv4 address packed into an int go with the request.
		using (System.IO.FileStream stream = new System.IO.FileStream(FilePath, System.IO.FileMode.Open))
		{
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			var filemd5 = md5.ComputeHash(stream);
			stream.Position = 0;
			var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			var data = sha1.ComputeHash(stream);

			string strIp = Network.player.ipAddress;
			byte[] rr = System.Net.IPAddress.Parse(strIp).GetAddressBytes();
			System.Int32 ipaddr = System.BitConverter.ToInt32(rr, 0);
			int size = (int)stream.Length;
			StreamMediaSys streamMediaSys = CGameRoot.GetGameSystem<StreamMediaSys>();
			streamMediaSys.ReqMediaUploadInfo(SongId, ipaddr, size, data, filemd5, FriendGIDList, this);
			IsUploading = true;
			IsCancleByUser = false;
		}
		return IsUploading;
	}

	/// <summary>
	/// Failed or transferred-but-unchecked states are forwarded and the uploader stopped; an
	/// ongoing upload only refreshes progress.
	/// </summary>
	public void Update()
	{
		if(mStreamMediaUpload!= null)
		{
			switch (mStreamMediaUpload.CurState)
			{
				case EUploadState.EStateUploadedNotCheck:
				case EUploadState.EStateFailed:
						NotifyUploadState(mStreamMediaUpload.CurState, mStreamMediaUpload.GetUploadProgress());
						mStreamMediaUpload.StopUpload();
						break;
				case EUploadState.EStateUploadIng:
					NotifyUploadState(mStreamMediaUpload.CurState, mStreamMediaUpload.GetUploadProgress());
					break;
			}
		}
	}

	public void NotifyUploadInfo(string sHttpSvrIp, int port, byte[] sCheckKey)
	{
		if (mStreamMediaUpload == null)
			mStreamMediaUpload = new StreamMediaUpload();
		mStreamMediaUpload.UploadFileToHttpSvr(sHttpSvrIp, port, sCheckKey, FilePath);
		//开始上传
		CGameRoot.GetGameSystem<StreamMediaSys>().AddUploadTask(this);
	}

	public void Clear()
	{
		StopUpload(false);
	}

	public void Pause()
	{
		if (mStreamMediaUpload != null)
			mStreamMediaUpload.Pause();
	}
	public void Resume()
	{
		if (mStreamMediaUpload != null && mStreamMediaUpload.IsPaused())
			mStreamMediaUpload.Resume();
	}
	public bool IsPaused()
	{
		if (mStreamMediaUpload != null)
			return mStreamMediaUpload.IsPaused();
		return false;
	}

	/// <summary>
	/// Does nothing before a transfer has started; otherwise reports a user cancel or a failure,
	/// both clearing SongGID and progress.
	/// </summary>
	public void StopUpload(bool IsByUser = false)
	{
		if (mStreamMediaUpload != null)
		{
			IsCancleByUser = IsByUser;
			mStreamMediaUpload.StopUpload();
			if (IsByUser)
				NotifyUploadState(EUploadState.EStateUseCancled, 0.0f);
			else
				NotifyUploadState(EUploadState.EStateFailed, 0.0f);
		}
	}


	/// <summary>
	/// Deletion errors are only logged; the result is false in every case.
	/// </summary>
	public bool DeleteFile()
	{
		if (mIsUploading)
			StopUpload();

		try
		{
			System.IO.File.Delete(FilePath);
		}
		catch(System.Exception e)
		{
			Debug.Log("delete erro" + e.ToString());
		}
		return false; 
	}
}
