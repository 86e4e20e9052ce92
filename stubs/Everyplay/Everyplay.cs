// Stand-in for the Everyplay screen recorder: recording is not supported on this device.
public static class Everyplay
{
    public delegate void ReadyForRecordingDelegate(bool enabled);

    /// <summary>
    /// Never raised by this stub, whereas Everyplay raises it when recording readiness changes.
    /// </summary>
    public static event ReadyForRecordingDelegate ReadyForRecording;

    public static void SetMotionFactor(int factor)
    {
    }

    public static void SetTargetFPS(int fps)
    {
    }

    public static bool IsRecordingSupported()
    {
        return false;
    }

    public static bool IsRecording()
    {
        return false;
    }

    public static bool IsPaused()
    {
        return false;
    }

    public static void StartRecording()
    {
    }

    public static void StopRecording()
    {
    }

    public static void PauseRecording()
    {
    }

    public static void ResumeRecording()
    {
    }
}
