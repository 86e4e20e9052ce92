/*
 * Collects per-round play statistics into a CPaPaLogData and writes them into the room game-end
 * message. BeginPaPa must run first, because every recording method returns without effect while
 * mData is null. Game code feeds in timing errors, HP changes, combos, score additions, clicks and
 * pauses. EndRoomPaPa copies these totals into stRoundFlow, together with hit-result counts and
 * final HP read from CBrivoTixCore.
 */
using UnityEngine;

public class CPaPaLog : CGameSystem {

	public CPaPaLogData mData;
	/// <summary>
	/// Wall-clock epoch second captured by Pause and compared against in Resume.
	/// </summary>
	int mPauseTime;
	float mGameStartTime;
	/// <summary>
	/// mPauseTimeF and mGameStartTime come from realtimeSinceStartup, so intervals derived from
	/// them ignore time scale.
	/// </summary>
	float mPauseTimeF;

	public CPaPaLog() {
	}

	public void BeginPaPa() {
		// Creating a fresh data object discards any previous round.
		mData = new CPaPaLogData();	
		mData.mStartTime = GetEpochTime();
		mGameStartTime = Time.realtimeSinceStartup;
	}

	public void EndRoomPaPa(csproto.CSMsgReqBody msg) {
		if (mData == null) {
			return;	
		}

		CBrivoTixCore aBrivoTix = CGameRoot.GetGameSystem<CBrivoTixCore>();
		// Marks the round-flow block of the message as filled in.
		msg.stRoomGameEndScore.chHasRoundFlow = 1;
		msg.stRoomGameEndScore.stRoundFlow.iGameStartTime = mData.mStartTime;
		msg.stRoomGameEndScore.stRoundFlow.iGameEndTime = GetEpochTime();
		msg.stRoomGameEndScore.stRoundFlow.nInitialCombo = mData.mInitialCombo;
		msg.stRoomGameEndScore.stRoundFlow.nTotalCombo = mData.mComboTotal;
		msg.stRoomGameEndScore.stRoundFlow.nMaxCombo = mData.mMaxCombo;
		msg.stRoomGameEndScore.stRoundFlow.iInitialScore = mData.mIntialScore;
		msg.stRoomGameEndScore.stRoundFlow.nScoreAddCount = mData.mScoreAddCount;
		msg.stRoomGameEndScore.stRoundFlow.nScoreAddMax = mData.mScoreAddMax;
		msg.stRoomGameEndScore.stRoundFlow.nScoreAddMin = mData.mScoreAddMin;
		// Each list is copied into its message array, with its count sent alongside so the
		// receiver knows how many entries are valid.
		mData.mScoreAddDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.ScoreAddDetail);
		msg.stRoomGameEndScore.stRoundFlow.nScoreAddDetailCount = (short)mData.mScoreAddDetail.Count;
		msg.stRoomGameEndScore.stRoundFlow.nPauseTime1 = mData.mSecPauseTime1;
		msg.stRoomGameEndScore.stRoundFlow.nPauseTime2 = mData.mSecPauseTime2;
		mData.mPauseTimeDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.PauseTimeDetail);
		msg.stRoomGameEndScore.stRoundFlow.nPauseCount = (short)mData.mPauseTimeDetail.Count;
		mData.mPauseTimeIntervalDetail.CopyTo(msg.stRoomGameEndScore.stRoundFlow.PauseTimeIntervalDetail);
		msg.stRoomGameEndScore.stRoundFlow.nPauseTimeIntervalCount = (short)mData.mPauseTimeIntervalDetail.Count;
		// Hit-result counts and final HP come from CBrivoTixCore rather than from this log.
		msg.stRoomGameEndScore.stRoundFlow.nAmazing = (short)aBrivoTix.GetHitResultCnt(EPaPaHitResult.Amazing);
		msg.stRoomGameEndScore.stRoundFlow.nPerfect = (short)aBrivoTix.GetHitResultCnt(EPaPaHitResult.Prefect);
		msg.stRoomGameEndScore.stRoundFlow.nGreat = (short)aBrivoTix.GetHitResultCnt(EPaPaHitResult.Great);
		msg.stRoomGameEndScore.stRoundFlow.nMiss = (short)aBrivoTix.GetHitResultCnt(EPaPaHitResult.Miss);
		msg.stRoomGameEndScore.stRoundFlow.nUserClickCount1 = mData.mUserClickCount1;
		msg.stRoomGameEndScore.stRoundFlow.nUserClickCount2 = mData.mUserClickCount2;
		msg.stRoomGameEndScore.stRoundFlow.nStartHealthPoint = mData.mStartHealthPoint;
		msg.stRoomGameEndScore.stRoundFlow.nEndHealthPoint = (short)aBrivoTix.HP;
		msg.stRoomGameEndScore.stRoundFlow.nAllHurtCount = mData.mAllHurtCount;
		msg.stRoomGameEndScore.stRoundFlow.nSuccessHurtCount = mData.mSuccessHurtCount;
		msg.stRoomGameEndScore.stRoundFlow.nSuccessHurtTotal = mData.mSuccessHurtTotal;
		msg.stRoomGameEndScore.stRoundFlow.nMaxHurt = mData.mMaxHurt;
		msg.stRoomGameEndScore.stRoundFlow.nMinHurt = mData.mMinHurt;
		msg.stRoomGameEndScore.stRoundFlow.nAllHealthCount = mData.mAllHealthCount;
		msg.stRoomGameEndScore.stRoundFlow.nSuccessHealthCount = mData.mSuccessHealthCount;
		msg.stRoomGameEndScore.stRoundFlow.nSuccessHealthTotal = mData.mSuccessHealthTotal;
		msg.stRoomGameEndScore.stRoundFlow.chMaxHealth = (sbyte)mData.mMaxHealth;
		msg.stRoomGameEndScore.stRoundFlow.chMinHealth = (sbyte)mData.mMinHealth;
		// The twenty entries line up one-to-one with AddCountTime's bucket indexes 0 to 19.
		msg.stRoomGameEndScore.stRoundFlow.nCountTime0 = mData.mCountTime[0];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime1 = mData.mCountTime[1];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime2 = mData.mCountTime[2];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime3 = mData.mCountTime[3];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime4 = mData.mCountTime[4];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime5 = mData.mCountTime[5];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime6 = mData.mCountTime[6];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime7 = mData.mCountTime[7];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime8 = mData.mCountTime[8];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime9 = mData.mCountTime[9];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime10 = mData.mCountTime[10];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime11 = mData.mCountTime[11];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime12 = mData.mCountTime[12];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime13 = mData.mCountTime[13];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime14 = mData.mCountTime[14];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime15 = mData.mCountTime[15];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime16 = mData.mCountTime[16];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime17 = mData.mCountTime[17];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime18 = mData.mCountTime[18];
		msg.stRoomGameEndScore.stRoundFlow.nCountTime19 = mData.mCountTime[19];
	}

	public void Pause() {
		if (mData == null) {
			return;	
		}
		// Stores both epoch seconds and real time, because Resume needs each of them.
		mPauseTime = GetEpochTime();
		mPauseTimeF = Time.realtimeSinceStartup;
	}

	public void Resume() {
		if (mData == null) {
			return;	
		}
		int aResumeTime = GetEpochTime();
		// A forward wall-clock gap is added to mSecPauseTime1. A negative gap, from UtcNow moving
		// backwards, is added to mSecPauseTime2 as a positive amount.
		int aDelta = aResumeTime - mPauseTime;
		if (aDelta >= 0) {
			mData.mSecPauseTime1 += (short)aDelta;	
		}
		else {
			mData.mSecPauseTime2 += (short)(-aDelta);
		}
		// Logs the pause moment in milliseconds since BeginPaPa and the pause length in
		// milliseconds, clamped at zero. A pause 12.5 s into the round lasting 3.2 s adds 12500
		// and 3200.
		mData.mPauseTimeDetail.Add((int)((mPauseTimeF - mGameStartTime) * 1000));
		mData.mPauseTimeIntervalDetail.Add((int)Mathf.Max(0, (Time.realtimeSinceStartup - mPauseTimeF) * 1000));
	}

	int GetEpochTime() {
		// Whole seconds since the Unix epoch in UTC, truncated to int.
		return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;	
	}

	public void AddCountTime(float deltaTime) {
		if (mData == null) {
			return;	
		}
		// Uses the absolute error in whole milliseconds, so early and late hits share a bucket.
		// For example, -0.0345 s becomes 34.
		int aDeltaTime = (int)Mathf.Abs(deltaTime * 1000);
		int aIndex = 0;
		// Upper bounds are inclusive: 10 goes to bucket 0 and 11 to bucket 1. Buckets are 10 ms
		// wide up to 100, 25 ms up to 200, and 50 ms up to 450. Anything larger lands in bucket
		// 19.
		if (aDeltaTime <= 10) {
			aIndex = 0;	
		}
		else if (aDeltaTime <= 20) {
			aIndex = 1;	
		}
		else if (aDeltaTime <= 30) {
		    aIndex = 2;	
		}
		else if (aDeltaTime <= 40) {
			aIndex = 3;	
		}
		else if (aDeltaTime <= 50) {
			aIndex = 4;	
		}
		else if (aDeltaTime <= 60) {
			aIndex = 5;	
		}
		else if (aDeltaTime <= 70) {
			aIndex = 6;	
		}
		else if (aDeltaTime <= 80) {
			aIndex = 7;	
		}
		else if (aDeltaTime <= 90) {
			aIndex = 8;	
		}
		else if (aDeltaTime <= 100) {
			aIndex = 9;	
		}
		else if (aDeltaTime <= 125) {
			aIndex = 10;	
		}
		else if (aDeltaTime <= 150) {
			aIndex = 11;	
		}
		else if (aDeltaTime <= 175) {
			aIndex = 12;	
		}
		else if (aDeltaTime <= 200) {
			aIndex = 13;	
		}
		else if (aDeltaTime <= 250) {
			aIndex = 14;	
		}
		else if (aDeltaTime <= 300) {
			aIndex = 15;	
		}
		else if (aDeltaTime <= 350) {
			aIndex = 16;	
		}
		else if (aDeltaTime <= 400) {
			aIndex = 17;	
		}
		else if (aDeltaTime <= 450) {
			aIndex = 18;	
		}
		else {
			aIndex = 19;	
		}
		mData.mCountTime[aIndex]++;
	}

	public void AddLive(int hp, int delta) {
		if (mData == null) {
			return;	
		}
		// The hp passed with the first negative delta is stored as the start HP.
		if (mData.mAllHurtCount <= 0 && delta < 0) {
			mData.mStartHealthPoint = (short)hp;	
		}
		if (delta < 0) {
			mData.mAllHurtCount++;
			// A hurt counts as successful only while hp > 0, and the amount counted is capped at
			// hp. With hp 300 and delta -500, 300 is added.
			if (hp > 0) {
				mData.mSuccessHurtCount++;
				mData.mSuccessHurtTotal += (short)Mathf.Min(hp, -delta);
			}
			mData.mMaxHurt = (short)Mathf.Max(mData.mMaxHurt, -delta);
			mData.mMinHurt = (short)Mathf.Min(mData.mMinHurt, -delta);
		}
		else {
			mData.mAllHealthCount++;
			// A delta of zero also takes this branch. A heal counts only below 10000 and is capped
			// at the remaining room, so hp 9800 with delta 500 adds 200.
			if (hp < 10000) {
				mData.mSuccessHealthCount++;
				mData.mSuccessHealthTotal += (short)Mathf.Min(10000-hp, delta);
			}
			mData.mMaxHealth = (short)Mathf.Max(mData.mMaxHealth, delta);
			mData.mMinHealth = (short)Mathf.Min(mData.mMinHealth, delta);
		}
	}

	public void AddCombo(int combo) {
		if (mData == null) {
			return;	
		}
		// The combo passed on the first call becomes the initial combo.
		if (mData.mComboTotal <= 0) {
			mData.mInitialCombo = (short)combo;	
		}
		mData.mComboTotal++;
		// The maximum is stored as combo+1, so a call with combo 4 records at least 5.
		mData.mMaxCombo = (short)Mathf.Max(combo + 1, mData.mMaxCombo);
	}

	public void LoseCombo(int combo) {
	}

	public void AddScore(int score, int scoreAdd) {
		if (mData == null) {
			return;	
		}
		// Zero or negative additions are ignored entirely, including for choosing the initial
		// score.
		if (scoreAdd <= 0) {
			return;	
		}
		if (mData.mScoreAddCount <= 0) {
			mData.mIntialScore = score;	
		}
		mData.mScoreAddCount++;
		mData.mScoreAddMax = (short)Mathf.Max(mData.mScoreAddMax, scoreAdd);
		mData.mScoreAddMin = (short)Mathf.Min(mData.mScoreAddMin, scoreAdd);
		// Every tenth positive addition records the score after adding: on the 10th, 20th call,
		// and so on.
		if (mData.mScoreAddCount%10 == 0) {
			mData.mScoreAddDetail.Add(score + scoreAdd);	
		}
	}

	public void AddShortCnt() {
		if (mData == null) {
			return;	
		}
		mData.mUserClickCount1++;
	}

	public void AddLongCnt() {
		if (mData == null) {
			return;	
		}
		mData.mUserClickCount2++;
	}
}
