using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using csproto;
using UnityEngine;
using Xunit;

// Recordings: the player's songs page, upload and download through the media stand-in, a song's page,
// play back and share.
public class RecordingTests
{
	/// <summary>
	/// List rows are children named by their index, so a path is this prefix plus an index and a
	/// child name, e.g. Rows + "1/lblSongName" for the second row's song name.
	/// </summary>
	const string Rows = "SongListPagePrefab(Clone)/m_songListScrollView/m_songTable/";

	// From the main page to the own page's works tab, once the rows of the folder's songs are there.
	static void OpenMySongs(string firstRowLabel)
	{
		// firstRowLabel is the child of row 0 that marks the list as filled: "lblLikes" for an
		// uploaded song, "uploadEventListener" for a local take. The works tab is retried with Tap
		// until the profile page lets it be tapped.
		GameRun.ToMainPage();
		Assert.True(PlayerHost.Tap("profile/button_Profile"));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_productionEL"), 300));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive(Rows + "0/" + firstRowLabel) != null, 300));
	}

	[Fact]
	public void MySongsListsTheUploadedSongsAndDeletingOneSendsItsFileAndDropsTheCount()
	{
		using (new GameRun("mysongs"))
		{
			OpenMySongs("lblLikes");
			Assert.Equal(EStateType.PlayerInfo, CGameRoot.CurState);
			Assert.Equal("小星星", GameRun.Label(Rows + "0/lblSongName"));
			Assert.Equal("测试歌手", GameRun.Label(Rows + "0/lblSinger"));
			Assert.Equal("12", GameRun.Label(Rows + "0/lblLikes"));
			// The expected text is built with the game's own server-to-local time conversion, so
			// the check holds in any time zone of the test machine.
			Assert.Equal(CUtility.ServerTimeToLocalTime(1500000000).ToString("yyyy-MM-dd HH:mm"), GameRun.Label(Rows + "0/lblDateTime"));
			Assert.Equal("晴天", GameRun.Label(Rows + "1/lblSongName"));
			// The upload label counts uploaded rows over all rows: "2/2" here, "1/1" after one
			// upload is deleted, "1/2" after one is saved locally.
			Assert.Equal("上传2/2", GameRun.Label("m_uploadAllLabel"));

			Assert.True(PlayerHost.Tap(Rows + "0/SetTitleSongEventListener"));
			// Making a song the title song is refused by the reply with an error code, and the
			// notice must be dismissed before the next tap.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_Content") == "error:520330", 300));
			Assert.True(PlayerHost.Tap("button_Sure"));

			Assert.True(PlayerHost.Tap(Rows + "1/DeleteUploadSongEventListener"));
			Assert.Equal("删除已上传作品将无法恢复，是否改为保存本地？", GameRun.Label("label_Content"));
			// The dialog offers a local save, so Cancel here means delete without saving. That
			// sends the delete request and removes the row.
			Assert.True(PlayerHost.Tap("button_Cancel"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_uploadAllLabel") == "上传1/1", 300));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_DEL_FILE));
			Assert.Null(PlayerHost.FindActive(Rows + "1"));
		}
	}

	[Fact]
	public void SavingAnUploadedSongLocallyDownloadsItFromTheRepliedUrlThenDeletesTheUpload()
	{
		using (new GameRun("mysongs", "download"))
		{
			OpenMySongs("lblLikes");
			Assert.True(PlayerHost.Tap(Rows + "1/DeleteUploadSongEventListener"));
			// OK saves the upload on the device first: it asks for download info and fetches the
			// file from the URL in the reply. The upload is deleted only after the fetch, so the
			// label goes to "1/2" and not "1/1".
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_uploadAllLabel") == "上传1/2", 600));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_DEL_FILE));
			Assert.Equal("a take of song 2, uploaded by the server\n", File.ReadAllText(Application.persistentDataPath + "/LocalSong/9002.mp3"));
			// The saved song now sits in row 0 as a local row, found through its upload button's
			// parent.
			Transform localRow = PlayerHost.FindActive(Rows + "0/uploadEventListener").transform.parent;
			Assert.Equal("晴天", localRow.Find("lblSongName").GetComponent<UILabel>().text);
		}
	}

	// The download server of runs/download-cut and runs/download-queue (127.0.0.1:47003): it reads each request and
	// answers 10 bytes of a 100-byte file, then closes; with hold, it answers nothing and keeps the connection until stopped.
	sealed class CutMediaServer : GameServer
	{
		/// <summary>
		/// With mHold, Serve returns before closing, so the connection stays open until the server
		/// is stopped.
		/// </summary>
		readonly bool mHold;
		/// <summary>
		/// Counted with Interlocked so the count stays exact if several connections are served at
		/// once, while the test's polls read it.
		/// </summary>
		public int Requests;

		public CutMediaServer(bool hold) : base(47003, ".") { mHold = hold; }

		protected override void Serve(TcpClient client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				// The count rises only after a full request head has been read, so it counts
				// requests that reached the server, not bare connections.
				MediaServer.ReadHead(stream);
				Interlocked.Increment(ref Requests);
				if (mHold) return;
				// The header promises 100 bytes but only 10 follow before the close. The client
				// therefore sees the body end short of its length.
				byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\n0123456789");
				stream.Write(answer, 0, answer.Length);
			}
			catch (IOException) { }
			client.Close();
		}
	}

	[Fact]
	public void ADownloadThatTheServerCutsShortEndsAndTheRowOffersTheDownloadAgain()
	{
		CutMediaServer media = new CutMediaServer(false);
		media.Start();
		try
		{
			using (new GameRun("mysongs", "download-cut"))
			{
				OpenMySongs("lblLikes");
				Assert.True(PlayerHost.Tap(Rows + "1/DeleteUploadSongEventListener"));
				Assert.True(PlayerHost.Tap("button_OK"));
				// After the cut download ends, the row offers the download again with no progress
				// shown. The label stays "2/2" because the upload is deleted only after a complete
				// download.
				Assert.True(PlayerHost.FramesUntil(() => media.Requests == 1, 300));
				Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive(Rows + "1/goDownload") != null, 300));
				Assert.Null(PlayerHost.FindActive(Rows + "1/goProgressCnt"));
				Assert.Equal("上传2/2", GameRun.Label("m_uploadAllLabel"));
			}
		}
		finally { media.Stop(); }
	}

	[Fact]
	public void ASixthDownloadWhileFiveRunIsRefusedAndTheFiveEndWhenTheServerCloses()
	{
		CutMediaServer media = new CutMediaServer(true);
		media.Start();
		try
		{
			using (new GameRun("download-queue"))
			{
				OpenMySongs("lblLikes");
				// Six rows are saved one after another. Each wait expects min(i + 1, 5) requests:
				// for i = 0 to 4 the count climbs from 1 to 5, and for i = 5 Min(6, 5) = 5 holds
				// at once. So the sixth download never reaches the server. The lambda reads i
				// within its own iteration, as FramesUntil runs before the loop moves on.
				for (int i = 0; i < 6; i++)
				{
					Assert.True(PlayerHost.Tap(Rows + i + "/DeleteUploadSongEventListener"));
					Assert.True(PlayerHost.Tap("button_OK"));
					Assert.True(PlayerHost.FramesUntil(() => media.Requests == Math.Min(i + 1, 5), 300));
				}
				Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelContent") == "对不起，下载队列已经达到上限！", 100));
				Assert.Equal(5, media.Requests);
				// Stopping the server ends the five held connections. Then the fifth row, index 4,
				// offers its download again like a cut one.
				media.Stop();
				Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive(Rows + "4/goDownload") != null, 300));
			}
		}
		finally { media.Stop(); }
	}

	[Fact]
	public void UploadingALocalTakeSendsItToTheRepliedMediaServerAndTheRowBecomesAnUploadedOne()
	{
		using (new GameRun("upload"))
		{
			// A fixed seed gives the same 300000 bytes on every run, and they are checked byte for
			// byte after the upload.
			byte[] take = new byte[300000];
			new System.Random(20).NextBytes(take);
			Directory.CreateDirectory(Application.persistentDataPath + "/LocalSong/7001");
			File.WriteAllBytes(Application.persistentDataPath + "/LocalSong/take.mp3", take);
			LocalSongInfo saved = new LocalSongInfo { SongId = 2, SongFileName = "take.mp3", SongSingTime = DateTime.Now.Ticks, IsComplete = true, FriendGIDList = new ulong[0] };
			// The take is put on the device as the game's saved local song list: a directory with
			// a SongInfo.xml whose entry names take.mp3 as a complete take of song 2. The list
			// then shows it as a local row with an upload button.
			XMLHelper.SerializerObject(Application.persistentDataPath + "/LocalSong/7001/SongInfo.xml", new List<LocalSongInfo> { saved });

			OpenMySongs("uploadEventListener");
			Assert.Equal("晴天", GameRun.Label(Rows + "0/lblSongName"));
			Assert.Equal("上传0/1", GameRun.Label("m_uploadAllLabel"));
			Assert.True(PlayerHost.Tap(Rows + "0/uploadEventListener"));
			// The row turns into an uploaded one when its delete button appears. The upload goes
			// through the upload-info and check-complete requests, and up to 900 frames are
			// allowed.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive(Rows + "0/DeleteUploadSongEventListener") != null, 900));
			Assert.Equal("上传1/1", GameRun.Label("m_uploadAllLabel"));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_UPLOAD_INFO));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_CHECK_COMPLETE));
			string fileKey = Convert.ToHexString(SHA1.HashData(take)).ToLowerInvariant();
			Assert.Equal(take, new HttpClient().GetByteArrayAsync("http://127.0.0.1:47002/" + fileKey).Result);
		}
	}

	// From the main page through the top fan's page and works tab to the song page of that player's first song.
	static void OpenSongPage()
	{
		GameRun.ToMainPage();
		Assert.True(PlayerHost.Tap("profile/button_Profile"));
		// m_head_small_1 shows the fans are listed. The first fan's page then opens, and its works
		// tab and first song are retried until they can be tapped.
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("m_head_small_1") != null, 300));
		Assert.True(PlayerHost.Tap("m_fansEL1"));
		PlayerHost.Frames(1);
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_productionEL"), 300));
		Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap(Rows + "0/DownloadEventListener"), 300));
		// The comment count appears only once the song page's data has arrived, so it is the wait
		// that the page is filled.
		Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_Comment") == "评论(2)", 300));
		Assert.Equal(EStateType.CompositionInfo, CGameRoot.CurState);
	}

	[Fact]
	public void ASongPageShowsTheSongsCountsAndLikeRankAndACommentRaisesTheCount()
	{
		using (new GameRun("songpage"))
		{
			OpenSongPage();
			Assert.Equal("小星星", GameRun.Label("m_Lab_SongName"));
			Assert.Equal("30", GameRun.Label("m_Lab_Hot"));
			Assert.Equal("45", GameRun.Label("m_Lab_Listen"));
			// The like rank arrives after the song's own counts, so only its first number is
			// waited for.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_Num1") == "5", 100));
			Assert.Equal("9", GameRun.Label("m_Lab_Num0"));

			Assert.True(PlayerHost.Tap("m_EL_Btn_Comment"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("Item1/m_Lab_Visitor_Words") == "好听", 300));
			Assert.Equal("谢谢", GameRun.Label("Item0/m_Lab_Owner_Words"));
			Assert.True(PlayerHost.Type("m_Inp_Com_Input", "唱得真好"));
			Assert.True(PlayerHost.Tap("m_EL_Com_Send"));
			// Sending adds the comment and raises the count from 2 to 3. The new comment goes into
			// Item0, above the older ones, and is numbered as the third floor.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_Lab_Comment") == "评论(3)", 300));
			Assert.Equal("唱得真好", GameRun.Label("Item0/m_Lab_Visitor_Words"));
			Assert.Equal("3楼", GameRun.Label("Item0/m_Lab_Visitor_Floor"));
		}
	}

	[Fact]
	public void AnEmptyCommentIsRefusedAndNotSent()
	{
		using (new GameRun("songpage"))
		{
			OpenSongPage();
			Assert.True(PlayerHost.Tap("m_EL_Btn_Comment"));
			// Waiting for the comment request ensures the panel has loaded before Send is tapped.
			// The refusal notice then shows in the same frame, and 30 more frames give any write
			// request time to reach the server.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT), 300));
			Assert.True(PlayerHost.Tap("m_EL_Com_Send"));
			Assert.Equal("发言内容不可为空", GameRun.Label("label_Content"));
			PlayerHost.Frames(30);
			Assert.False(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_WRITE_SONG_COMMENT));
			Assert.Equal("评论(2)", GameRun.Label("m_Lab_Comment"));
		}
	}

	[Fact]
	public void SharingASongToAFriendGivesTheJavaSideItsTitleAndTheRepliedDataUrlAndCountsTheShare()
	{
		using (new GameRun("mysongs", "download"))
		{
			// Logged collects lines starting "ShareMusic " while the steps run and until the first
			// one arrives. The spaces around each expected field stop a match on a longer value.
			string share = GameRun.Logged("ShareMusic ", () =>
			{
				OpenMySongs("lblLikes");
				Assert.True(PlayerHost.Tap(Rows + "0/ShareEventListener"));
				Assert.Equal("小星星", GameRun.Label("label_Title"));
				Assert.Equal("分享给好友", GameRun.Label("label_OK"));
				Assert.True(PlayerHost.Tap("button_OK"));
			});
			Assert.Contains(" title=小星星 ", share);
			Assert.Contains(" dataUrl=http://127.0.0.1:47002/ftn/take9002.mp3?vkey=k1&sha=s1 ", share);
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO));
			// The share is counted with CS_REQ_SHARE_SONG after the Java call, so it gets up to 30
			// more frames.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_SHARE_SONG), 30));
		}
	}

	[Fact]
	public void PlayingASongStreamsItFromTheRepliedUrlAndTheEggAndFollowReachTheServer()
	{
		using (new GameRun("songpage"))
		{
			OpenSongPage();
			Assert.True(PlayerHost.Tap("m_EL_Btn_Play"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("PlayBackUI(Clone)/lblSongName") == "小星星", 600));
			Assert.Equal(EStateType.SoundPlayBack, CGameRoot.CurState);
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO));

			Assert.True(PlayerHost.Tap("m_evtListenerEgg"));
			// The egg sends a dislike request and starts the cooldown label. The follow request is
			// answered by the label turning to the friend state.
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("label_CoolDownTimes") == "60min", 60));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_DISLIKE_SONG));
			Assert.True(PlayerHost.Tap("m_eventFollows"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("m_labelAttention") == "已是好友", 60));
			Assert.True(PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER));

			// The take on the media server is 3 s long: the playback ends with it and returns to the song page.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.CurState == EStateType.CompositionInfo, 200));
		}
	}

	[Fact]
	public void PlayingASongAfterSharingItStreamsItFromTheUrlTheShareFetched()
	{
		using (new GameRun("songpage"))
		{
			OpenSongPage();
			// Sharing first fetches the song's URL through download info, and the later play then
			// streams from that URL.
			Assert.True(PlayerHost.Tap("m_EL_Btn_Share"));
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_SHARE_SONG), 300));
			Assert.True(PlayerHost.Tap("m_EL_Btn_Play"));
			Assert.True(PlayerHost.FramesUntil(() => GameRun.Label("PlayBackUI(Clone)/lblSongName") == "小星星", 600));
			Assert.Equal(EStateType.SoundPlayBack, CGameRoot.CurState);
		}
	}

	[Fact]
	public void AScoreNoticeBeforeThePlaybacksCommentsArriveLeavesThePlaybackRunning()
	{
		using (new GameRun("songpage", "playback-score"))
		{
			OpenSongPage();
			Assert.True(PlayerHost.Tap("m_EL_Btn_Play"));
			// With "playback-score" copied over "songpage", a score notice comes before the
			// playback's comments. The playback must still be in SoundPlayBack ten frames after
			// the comments were requested.
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Server.Received(csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT), 600));
			PlayerHost.Frames(10);
			Assert.Equal(EStateType.SoundPlayBack, CGameRoot.CurState);
		}
	}

	[Fact]
	public void SavingAtTheEarlyEndKeepsTheTakeOnTheDeviceAndShowsItAsALocalRow()
	{
		using (new GameRun("sing"))
		{
			GameRun.SingSong1();
			// Sixty frames of singing leave a take to save before ending early. The save dialog's
			// OK label is checked before it is tapped.
			PlayerHost.Frames(60);
			Assert.True(PlayerHost.Tap("Sprite_End"));
			Assert.Equal("保存并退出", GameRun.Label("label_OK"));
			PlayerHost.Frames(1);
			Assert.True(PlayerHost.Tap("button_OK"));
			Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive(Rows + "0/uploadEventListener") != null, 600));
			Assert.Equal(EStateType.PlayerInfo, CGameRoot.CurState);
			Assert.Equal("小星星", GameRun.Label(Rows + "0/lblSongName"));
			// The saved take is kept as exactly one non-empty mp3 under LocalSong and is listed in
			// row 0 as a local row.
			string[] takes = Directory.GetFiles(Application.persistentDataPath + "/LocalSong", "*.mp3");
			Assert.Single(takes);
			Assert.True(new FileInfo(takes[0]).Length > 0);
		}
	}

	[Fact]
	public void TheSummarysScoreScreenshotGoesToTheJavaSidesPhotoShare()
	{
		using (new GameRun("sing"))
		{
			// The screenshot share goes out as a "SharePhoto " log line. Its file field must be
			// ShareFilePath followed by a space, and the file must exist on the device.
			string share = GameRun.Logged("SharePhoto ", () =>
			{
				GameRun.SingSong1();
				Assert.True(PlayerHost.FramesUntil(() => PlayerHost.FindActive("Spritet_BtnXuanYao_Listener") != null, 900));
				Assert.Equal(EStateType.SoundSummarize, CGameRoot.CurState);
				Assert.True(PlayerHost.Tap("Spritet_BtnXuanYao_Listener"));
				Assert.True(PlayerHost.FramesUntil(() => PlayerHost.Tap("m_ShareToFriendEventListener"), 30));
			});
			Assert.Contains("file=" + CGameRoot.GetGameSystem<CShareSys>().ShareFilePath + " ", share);
			Assert.True(File.Exists(CGameRoot.GetGameSystem<CShareSys>().ShareFilePath));
			Assert.Contains(" desc=看看这首歌我唱的怎么样？你也来一首吧！", share);
			// ShareDone is set only after the Java side's share call, so it gets up to 30 more
			// frames.
			Assert.True(PlayerHost.FramesUntil(() => CGameRoot.GetGameSystem<CShareSys>().ShareDone, 30));
		}
	}
}
