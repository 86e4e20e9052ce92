/*
 * Caches each song's best score and grade separately for the rhythm and voice game types, each
 * with its own cache and its own map of pending callbacks. GetSongHighScore answers from the
 * cache, or queues its callback behind a request already in flight, or sends one request and
 * queues. OnSongHighScore stores the reply, runs the queued callbacks and drops them.
 * FloorUpdateScore and SoundUpdateScore merge local results into the caches by keeping the larger
 * values. A login flagged as a role change clears all four maps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using csproto;

public class CHistoryScoreSys : CGameSystem
{
	public const SByte cErrorGradeFromFloorUpdateScore = 20;
	public const SByte cErrorGradeFromSongHighScore = 21;

	private Dictionary<int, CSResGetSongHighScore> mRhySongHighScores = new Dictionary<int, CSResGetSongHighScore>();
	/// <summary>
	/// A key here means a request for that song is in flight; its list holds the callbacks to run
	/// on reply and may be empty.
	/// </summary>
	private Dictionary<int, List<DHistoryScore>> mRhyCallBacks = new Dictionary<int, List<DHistoryScore>>();
	
	private Dictionary<int, CSResGetSongHighScore> mSouSongHighScores = new Dictionary<int, CSResGetSongHighScore>();
	private Dictionary<int, List<DHistoryScore>> mSouCallBacks = new Dictionary<int, List<DHistoryScore>>();

	public override SEventData[] GetEventMap()
	{
		return new SEventData[] 
        {
			new SEventData(csprotoMacros.CS_RES_GET_SONG_HIGH_SCORE, (DGameEventHandle)OnSongHighScore),
			new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, (DGameEventHandle)OnLogin),	
        };
	}

	private bool OnLogin(IEvent evt)
	{
		var loginSys = CGameRoot.GetGameSystem<CLoginSys>();
		// Only a role-change login clears the data; other logins keep the cached scores.
		if (loginSys.CurLoginMsgType == ELoginMsgType.RoleChange)
		{
			mRhySongHighScores.Clear();
			mRhyCallBacks.Clear();

			mSouSongHighScores.Clear();
			mSouCallBacks.Clear();

			CGameSystem.Log(ELogLevel.Verbose, ELogTag.HistoryScore, "Clear All Data at RoleChange Login");
		}

		return false;
	}

	private bool OnSongHighScore(IEvent evt)
	{
        Debug.Log("OnSongHighScore");
		var cmdEvent = (CNetSysEvent)evt;
        var result = cmdEvent.mMsg.stBody.stSongHighScore;

        // When RemindNetResult returns true for the result code, the pending entry is dropped
        // without running its callbacks and nothing is cached, so a later GetSongHighScore sends a
        // new request.
        if(RemindNetResult(result.iResult)) 
	    {
	        if (result.chGameType == (SByte)csproto.csprotoMacros.CS_STAGE_GAME_RHYTHM)
	        {
	            mRhyCallBacks.Remove(result.iSongResID);
	        }
	        else if (result.chGameType == (SByte)csproto.csprotoMacros.CS_STAGE_GAME_VOICE)
	        {
	            mSouCallBacks.Remove(result.iSongResID);
	        }
	        return true;
	    }

	    var songId = result.iSongResID;

        if (result.chGameType == (SByte)csproto.csprotoMacros.CS_STAGE_GAME_RHYTHM)
        {
            if (mRhySongHighScores.ContainsKey(songId))
            {
                // Rhythm replies are merged field by field, keeping the larger value: a cache of
                // 900 points, grade 3 and a reply of 850, grade 4 gives 900 and 4. The callbacks
                // below still receive the raw reply, not the merged entry.
                mRhySongHighScores[songId].wGrade = (UInt16)Mathf.Max(mRhySongHighScores[songId].wGrade, result.wGrade);
                mRhySongHighScores[songId].iHighScore = Mathf.Max(mRhySongHighScores[songId].iHighScore, result.iHighScore);
            }
            else
            {
                // The reply object itself becomes the cache entry, so later merges change this
                // object.
                mRhySongHighScores.Add(songId, result);
            }

            if(mRhyCallBacks.ContainsKey(songId))
        	{
                foreach (var callback in mRhyCallBacks[songId])
                {
                    callback(songId, result);
                }
        	    
                // Removing the entry marks that no request is in flight for this song.
                mRhyCallBacks.Remove(songId);
        	}

            return true;
        }
        else if (result.chGameType == (SByte)csproto.csprotoMacros.CS_STAGE_GAME_VOICE)
        {
            if (mSouSongHighScores.ContainsKey(songId))
            {
                // Voice replies replace the cached entry outright, unlike the rhythm branch, so a
                // higher score set by SoundUpdateScore can be replaced by a lower reply.
                mSouSongHighScores[songId] = result;
            }
            else
            {
                mSouSongHighScores.Add(songId, result);
            }

            if (mSouCallBacks.ContainsKey(songId))
            {
                foreach (var callback in mSouCallBacks[songId])
                {
                    callback(songId, result);
                }

                mSouCallBacks.Remove(songId);
            }

            return true;
        }

        // For an unknown game type nothing is cached and the pending maps are left unchanged.
        Debug.LogError("OnSongHighScore unknow gameType: " + result.chGameType);
        return true;
	}
   
	/// <summary>
	/// Calls the callback at once when the score is cached. Otherwise it joins a pending request or
	/// starts a new one, so at most one request per song and game type is in flight. A null
	/// callback still starts the request, which works as a prefetch.
	/// </summary>
	public void GetSongHighScore(int songId, int gameType, DHistoryScore callback)
	{
        if (gameType == csproto.csprotoMacros.CS_STAGE_GAME_RHYTHM)
        {
            if (mRhySongHighScores.ContainsKey(songId))
            {
                if (callback != null)
                {
                    callback(songId, mRhySongHighScores[songId]);
                }
            }
            else if (mRhyCallBacks.ContainsKey(songId))
            {
                if (callback != null)
                {
                    mRhyCallBacks[songId].Add(callback);
                }
            }
            else
            {
                // The pending list is created even for a null callback, so the entry marks the
                // request as in flight and later calls do not send it again.
                var callbacks = new List<DHistoryScore>();
                if (callback != null)
                {
                    callbacks.Add(callback);
                }

                mRhyCallBacks.Add(songId, callbacks);

                var pkg = new CSMsgReqBody();
                pkg.construct(csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE);
                pkg.stGetSongScore.iSongResID = (int)songId;
                pkg.stGetSongScore.chGameType = (SByte)gameType;

                // Sent on the ConnectTypeStart connection; the reply arrives later through
                // OnSongHighScore.
                NetSys.SendMsg(ENetConnectType.ConnectTypeStart, pkg, csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE);
            }
        }
        else if (gameType == csproto.csprotoMacros.CS_STAGE_GAME_VOICE)
        {
            if (mSouSongHighScores.ContainsKey(songId))
            {
                if (callback != null)
                {
                    callback(songId, mSouSongHighScores[songId]);
                }
            }
            else if (mSouCallBacks.ContainsKey(songId))
            {
                if (callback != null)
                {
                    mSouCallBacks[songId].Add(callback);
                }
            }
            else
            {
                var callbacks = new List<DHistoryScore>();
                if (callback != null)
                {
                    callbacks.Add(callback);
                }

                mSouCallBacks.Add(songId, callbacks);

                var pkg = new CSMsgReqBody();
                pkg.construct(csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE);
                pkg.stGetSongScore.iSongResID = (int)songId;
                pkg.stGetSongScore.chGameType = (SByte)gameType;

                NetSys.SendMsg(ENetConnectType.ConnectTypeStart, pkg, csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE);

                Debug.Log("CS_REQ_GET_SONG_HIGH_SCORE SOUND: " + songId);
            }
        }
        else
        {
            // Any game type other than rhythm or voice throws.
            throw new Exception();
        }
	}

    public void FloorUpdateScore(int songId, int score, int grade)
    {
        // A zero grade is logged but still merged below.
        if(grade == 0)
        {
            Debug.LogError("FloorUpdateScore grade == 0");
        }

        if (!mRhySongHighScores.ContainsKey(songId))
        {
            // A locally created entry makes later GetSongHighScore calls answer from the cache
            // without asking the server.
            mRhySongHighScores.Add(songId, new CSResGetSongHighScore());
        }

        mRhySongHighScores[songId].iHighScore = Mathf.Max(mRhySongHighScores[songId].iHighScore, score);
        mRhySongHighScores[songId].wGrade = (UInt16)Mathf.Max(mRhySongHighScores[songId].wGrade, grade);
    }

    public void SoundUpdateScore(int songId, int score, int grade)
    {
        if (!mSouSongHighScores.ContainsKey(songId))
        {
            mSouSongHighScores.Add(songId, new CSResGetSongHighScore());
        }

        // Only raises the stored values: a stored 700 points with a new score of 650 keeps 700.
        mSouSongHighScores[songId].iHighScore = Mathf.Max(mSouSongHighScores[songId].iHighScore, score);
        mSouSongHighScores[songId].wGrade = (UInt16)Mathf.Max(mSouSongHighScores[songId].wGrade, grade);
    }
}
