using UnityEngine;
using System;
using System.Collections;

public class CRecordSaveHelper : CGameSystem
{
    public bool mIsSaved;
    public bool mComplete;
    public int mScore;
    public int mGrade;
    public Song mSong;
    public AudioClip mclip;

    public delegate void SaveFinishedCallback(bool bSucess);
    private SaveFinishedCallback mSaveFinishCallback;

    public LocalSongInfo mLocalSong;
    public bool mIsSaving;

    public override void SysLeave()
    {
        this.mIsSaved = false;
        this.mLocalSong = null;
        this.mScore = 0;
        this.mGrade = 0;
        this.mSong = null;
        this.mComplete = false;
        this.mclip = null;
        this.mIsSaving = false;
    }

    public void Init(Song song, int nScore, int nGrade, AudioClip clip, bool bComplete)
    {
        this.mSong = song;
        this.mScore = nScore;
        this.mGrade = nGrade;
        this.mComplete = bComplete;
        this.mIsSaved = false;
        this.mclip = clip;
        this.mLocalSong = null;
        
    }

    public void Reset()
    {
        this.mSong = null;
        this.mScore = 0;
        this.mGrade = 0;
        this.mComplete = false;
        this.mIsSaved = false;
        this.mclip = null;
    }

    public void Save(SaveFinishedCallback callBack)
    {
        this.mIsSaving = true;
        this.mSaveFinishCallback = callBack;
        if (this.mIsSaved)
        {
            this.mIsSaving = false;
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "您这段录音已经保存过了！",null);
            return;
        }

        string date = System.DateTime.Now.Ticks.ToString();
        string fileName = System.IO.Path.Combine(CResPathMgr.GetLocalSongPath(), date);
        fileName += ".mp3";
    
        string filePath =string.Empty; 
        
#if UNITY_IPHONE
        filePath = CResPathMgr.GetTempRecordFilePath();
#elif UNITY_ANDROID			
		filePath = CResPathMgr.GetTempRecordFilePath();
#else
        filePath = CResPathMgr.GetTempRecordFilePath();
#endif

        Debug.Log(filePath);
        if (System.IO.File.Exists(filePath))
        {
            string dir = System.IO.Path.GetDirectoryName(fileName);
            if (!System.IO.Directory.Exists(dir))
                System.IO.Directory.CreateDirectory(dir);

            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallSaveRecord(fileName);
        }
        
        StartCoroutine(UpdateSaveProgress(fileName));

    }

    IEnumerator UpdateSaveProgress(string strFilePath)
    {
        CMaskSys maskSys = CGameRoot.GetGameSystem<CMaskSys>();
        maskSys.ShowMask(1);
        maskSys.SetDescribe("正在保存作品！");
        int nPer = 0;
        for (int i = 0; i < 600; i++)//等待5分钟，若还不成功就算保存失败吧
        {
            yield return new WaitForSeconds(0.5f);
            nPer = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke((int)CallPlatformMeaasge.UNITY_INVOKE_MSG_SAVERECORD_PER,0,0,null);
            maskSys.SetPercent(nPer);
            Debug.Log("Voc_Per" + nPer);
            if (nPer >= 100)
            {
                SaveFinished(strFilePath);
                break;
            }else if(nPer < 0)
            {
                break;
            }
        }
        if (nPer < 100)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "保存歌曲失败！",null);
            this.mIsSaving = false;
            if (mSaveFinishCallback != null)
            {
                mSaveFinishCallback(false);
            }
        }
        maskSys.HideMask();
    }

    private void SaveFinished(string FilePath)
    {
        MessageBoxSys msgSys = CGameRoot.GetGameSystem<MessageBoxSys>();
        bool bSucess = System.IO.File.Exists(FilePath) &&
                       CUtility.GetFileSize(FilePath) != 0;

        if (bSucess)
        {           
            LocalSongSys songSys = CGameRoot.GetGameSystem<LocalSongSys>();
            this.mLocalSong = songSys.AddLocalSong(this.mSong.id, 0, this.mScore, this.mGrade, FilePath, System.DateTime.Now.Ticks, this.mComplete);
            this.mIsSaved = true;
        }
        else
        {
            msgSys.Show("提示", "保存歌曲失败！！", null);
        }

        if (mSaveFinishCallback != null)
        {
            mSaveFinishCallback(bSucess);
        }

        this.mIsSaving = false;

    }	

}
