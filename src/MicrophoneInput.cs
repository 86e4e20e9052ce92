/*
 * Records the microphone into a looping clip played through a muted AudioSource, and while
 * recording, Update estimates the dominant frequency of that source's spectrum each frame.
 * StartRecord clears any earlier recording, then starts the microphone and playback; StopRecord
 * ends both and destroys the clip. Start must have run first, since it adds the AudioSource that
 * the recording and analysis methods use.
 */
using UnityEngine;



/// <summary>
/// 麦克风处理。
/// </summary>
public class MicrophoneInput : MonoBehaviour
{

    private const int NUMSAMPLE = 8192; //2的n次方
   
    public float sensitivity = 100f;

    public int samplerate = 11024;

    public float frequency = 0f;

    public float db = 0f;

    private float fbegintime = 0;

    private float fdeltatime = 0.03f;

    private AudioSource recAudio;
    private int mRecordTotalTime = 0;

    public int TotalTime
    {
        get { return mRecordTotalTime; }
    }

    public AudioClip Clip
    {
        get 
        {
            if (recAudio != null)
                return recAudio.clip;
            return null;
        }
    }

    public void StartRecord(int nSec)
    {   
        StopRecord();

        Debug.Log("startrecord");
            
        Debug.Log("startrecordPC");
        // Recording uses the output sample rate, which the frequency conversions below also read.
        samplerate = AudioSettings.outputSampleRate;

        Debug.Log("record");
        
        recAudio.clip = Microphone.Start(null, true, nSec, samplerate);
        iPhoneSpeaker.ForceToSpeaker();
        recAudio.loop = false;

        fbegintime = Time.realtimeSinceStartup;

        // Busy-waits on the main thread until the microphone has written samples, giving up after
        // 2 seconds of real time.
        while (Microphone.GetPosition(null) <= 0)
        {
            if (Time.realtimeSinceStartup - fbegintime > 2.0f)
                break;
        }

        fbegintime = Time.time;

        recAudio.Play();
  
        // Playback is muted so that the live input is not heard back.
        recAudio.mute = true;

        //初始化频谱数据
        for (int i = 0; i < NUMSAMPLE; i++) 
        {
            fspectrum[i] = 0.0f;
        }

        fbegintime = Time.time;

        mRecordTotalTime = nSec;

    }

    public void PausePlayBack()
    {
        if (recAudio.isPlaying)
            recAudio.Pause();
    }

    public void ContinuePlay()
    {
        if (!recAudio.isPlaying)
            recAudio.Play();
    }

    public void StopRecord()
    {
        Debug.Log("StopRecord");
        
        if(Microphone.IsRecording(null))
        {
            Microphone.End(null);
        }

        if (recAudio != null)
        {
            if (recAudio.isPlaying)
                recAudio.Stop();
            // The clip created by Microphone.Start is destroyed here, so Clip returns null after
            // StopRecord.
            if (recAudio.clip != null)
                Destroy(recAudio.clip);
            recAudio.clip = null;
        }
    }

    public void Save(string str)
    {

    }



    void Start()
    {


        recAudio = gameObject.AddComponent<AudioSource>();

    }

    void Update()
    {
        if (Microphone.IsRecording(null))
        {

            if (recAudio != null && recAudio.isPlaying)
            {
                frequency = GetFundamentalFrequency3();
                fbegintime = Time.time;
            }
        }     
    }
    

    private int nPitch = 0;

    public int GetPitch()
    {
        return nPitch;
    }

    
    
    public float GetFrequency()
    {
        return frequency;
    }

    /// <summary>
    /// 获得当前Db。
    /// </summary>
    /// <returns></returns>

    private float GetDB()
    {
        float[] samples = new float[NUMSAMPLE];
        float refvalue = 0.1f;
        float rmsValue;
        
        recAudio.GetOutputData(samples, 0);
        float sum = 0;
        for (int i = 0; i < NUMSAMPLE; ++i)
        {
            sum += samples[i] * samples[i];
        }

        rmsValue = Mathf.Sqrt(sum / NUMSAMPLE);

        // Gives the level in decibels relative to an RMS of 0.1: an RMS of 0.1 gives 0 dB, 0.01
        // gives -20 dB, and silence gives negative infinity.
        db = 20 * Mathf.Log10(rmsValue / refvalue);

        return db;
    }



    /// <summary>
    /// 获得当前音量。
    /// </summary>
    /// <returns></returns>

    public float GetAveragedVolume()
    {
        float[] samples = new float[NUMSAMPLE];

        recAudio.GetOutputData(samples, 0);
        float sum = 0;
        foreach (float s in samples)
        {
            sum += Mathf.Abs(s);
        }

        // Mean absolute amplitude over the last 8192 output samples.
        return sum / NUMSAMPLE;




    }

    float[] fspectrum = new float[NUMSAMPLE];
    float fthreshold = 0.02f;

    private float GetFundamentalFrequency()
    {
        float fFrequency = 0.0f;
        float[] fspectalData = new float[NUMSAMPLE];

        recAudio.GetSpectrumData(fspectalData, 0, FFTWindow.Rectangular);
        float spectalMax = 0.0f;
        int nMax = 0;

        for (int i = 1; i < NUMSAMPLE; i++)
        {
            if (spectalMax < fspectalData[i])
            {
                spectalMax = fspectalData[i];
                nMax = i;
            }
        }
     
        // This is integer arithmetic, so bin 100 at 48000 Hz gives 4800000 / 8192 = 585 Hz with
        // the fraction dropped; bin 0 is skipped by the search.
        fFrequency = nMax * samplerate / NUMSAMPLE;

        return fFrequency;
    }

    private float GetFundamentalFrequency3()
    {
        float fFrequency = 0.0f;
        recAudio.GetSpectrumData(fspectrum, 0, FFTWindow.Rectangular);
        float spectalMax = 0;
        int nMax = 0;

        //检索最大值以及对应的下标；
       
        for (int i = 0; i < NUMSAMPLE; i++)
        {
            // Only bins above the 0.02 threshold count; if none qualify, nMax stays 0 and the
            // result is 0 Hz.
            if (fspectrum[i] > spectalMax && fspectrum[i] > fthreshold)
            {
                spectalMax = fspectrum[i];
                nMax = i;
            }
        }

        //抛物线插值
        float fIndex = 0;
        fIndex = nMax;

        if (nMax > 0 && nMax < NUMSAMPLE - 1)
        {
            float it = fspectrum[nMax - 1] / fspectrum[nMax];
            float itt = fspectrum[nMax + 1] / fspectrum[nMax];
            // Shifts the peak toward the larger neighbour using squared ratios, by at most half a
            // bin; equal neighbours leave it unchanged.
            fIndex = fIndex + 0.5f * (itt * itt - it * it);
        }

        // The bins are treated as spanning 0 to half the sample rate, with samplerate / 2 done as
        // integer division. At 48000 Hz, fIndex 100.3 gives 100.3 * 24000 / 8192, about 293.9 Hz.
        fFrequency = fIndex * (samplerate / 2) / NUMSAMPLE;

        return fFrequency;
    }

}
