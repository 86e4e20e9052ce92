using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 拍拍游戏 记录日志类
/// </summary>
public class CPaPaLogData
{
    public int mStartTime;              //开始时间
    public short mInitialCombo;         //初始COMBO时间
    public short mComboTotal;            //一共COMBO的数目
    public short mMaxCombo;             //最大COMBO
    public int mIntialScore;            //初始分数
    public short mScoreAddCount;         //每次加分的数目
    /// <summary>
    /// Minimum trackers start at short.MaxValue so that the first real value always replaces them.
    /// </summary>
    public short mScoreAddMin = 32767;          //单次加分最小值
    public short mScoreAddMax;              //单次加分最大值
    public List<Int32> mScoreAddDetail = new List<Int32>();//加分详
    public short mSecPauseTime1;            // 第一次暂停时间
    public short mSecPauseTime2;            // 第二次暂停时间
    public List<Int32> mPauseTimeDetail = new List<Int32>();//具体暂停时间
    public List<Int32> mPauseTimeIntervalDetail = new List<Int32>(); //具体进入暂停状态的时间间隔
    public short mUserClickCount1;          // 捏捏操作次数 暂停前
    public short mUserClickCount2;          // 捏捏操作次数 暂停后
    public short mStartHealthPoint;         // 开始血数目
    public short mAllHurtCount;             // 触发减血总数目
    public short mSuccessHurtCount;         //通过点击触发减血总数
    public short mSuccessHurtTotal;         // 通过点击触发减血次数
    public short mMinHurt = 32767;          // 单次减血最小值
    public short mMaxHurt;                  // 单次减血最大值
    public short mAllHealthCount;           //触发增加血的总数
    public short mSuccessHealthCount;       //通过点击触发加血的总数
    public short mSuccessHealthTotal;       //通过玩家点击触发加血次数
    public short mMinHealth = 32767;        //单次加血最小值
    public short mMaxHealth;                //单次加血最大值
    /// <summary>
    /// Fixed 20 entries, one per second of the rest period.
    /// </summary>
    public short[] mCountTime = new short[20];             // 捏捏玩法的休息时间 20秒
}
