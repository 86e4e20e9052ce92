using UnityEngine;

public class AudioMicrophoneFactory
{
    public static AudioMicrophone CreateAudioMicrophoneFactory(GameObject go)
    {
        AudioMicrophone aus = null;
#if UNITY_ANDROID
        aus = new AudioMicrophonePhone(go);
#else
        aus = new AudioMicrophonePhone(go);
#endif

        return aus;
    }
}
