// Stand-in for the voice SDK's engine (QAVEngine): no voice service on this device, so the engine is never created.
public static class QAVEngine
{
    public static bool CreateEngine(string path)
    {
        return false;
    }

    public static bool SetTeminalType(int terminalType, bool value)
    {
        return false;
    }

    public static bool SetMicMute(bool mute)
    {
        return false;
    }

    public static bool SetSpeakerMute(bool mute)
    {
        return false;
    }

    public static bool SetConfigs(int key, int value, bool enable)
    {
        return false;
    }

    public static bool InitAudioCtrl()
    {
        return false;
    }

    public static void Loop()
    {
    }
}
