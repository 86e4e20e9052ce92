using UnityEngine;

public class AudioSoundFactory
{
    public static AudioSound CreateAudioSound(GameObject go,VOC_SongType etype,bool isStream = false)
    {
        AudioSound aus = null;
#if UNITY_ANDROID
        aus = new AudioSoundPhone(go,etype, isStream);
#else
        aus = new AudioSoundPhone(go,etype, isStream);
#endif

        return aus;
    }
}
