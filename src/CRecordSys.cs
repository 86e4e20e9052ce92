/*
 * Wraps Everyplay screen recording behind checked calls. Each action first checks that recording
 * is supported, then checks the needed recording or paused state, and logs and returns instead of
 * calling Everyplay when a check fails. SysInitial subscribes to ReadyForRecording so that capture
 * settings are applied once Everyplay reports it is ready. The video cache calls are passed to the
 * platform layer through CPlatformSys.
 */
using UnityEngine;

public class CRecordSys : CGameSystem
{
    public override void SysInitial()
    {
        Everyplay.ReadyForRecording += OnReadyForRecording;
    }

    private void OnReadyForRecording(bool ready)
    {   
        // Settings are applied only when Everyplay reports ready; a false report changes nothing.
        if (ready)
        {
            Everyplay.SetMotionFactor(1);
			// Asks Everyplay to capture at 24 frames per second.
			Everyplay.SetTargetFPS(24);
        }
    }

    public bool IsSupported()
    {
        return Everyplay.IsRecordingSupported();
    }

    public bool IsRecording()
    {
        // Returns false when recording is unsupported, so callers get a plain answer without a
        // separate support check.
        if (!IsSupported())
        {
            Debug.Log("[CRecordSys::IsRecording] error: Everyplay not supported!");
            return false;
        }

        return Everyplay.IsRecording();
    }

    public void StartRecord()
    {
        if (!IsSupported())
        {
            Debug.Log("[CRecordSys::StartRecord] error: Everyplay not supported!");
            return;
        }

        // A recording that is already running is left alone instead of being started again.
        if (IsRecording())
        {
            Debug.Log("[CRecordSys::StartRecord] warning: Already recording!");
            return;
        }

        Debug.Log("[CRecordSys::StartRecord]: Start record success!");
        Everyplay.StartRecording();
    }

    public void StopRecord()
    {
        if (!IsSupported())
        {
            Debug.Log("[CRecordSys::StopRecord] error: Everyplay not supported!");
            return;
        }

        if (!IsRecording())
        {
            Debug.Log("[CRecordSys::StopRecord] warning: Not recording!");
            return;
        }

		Debug.Log("[CRecordSys::StopRecord]: Stop record success!");
		Everyplay.StopRecording();        
    }

    public void PauseRecord()
    {
        if (!IsSupported())
        {
            Debug.Log("[CRecordSys::PauseRecord] error: Everyplay not supported!");
            return;
        }

        // Pausing needs a running recording; otherwise the call only logs a warning.
        if (!IsRecording())
        {
            Debug.Log("[CRecordSys::PauseRecord] warning: Not recording!");
            return;
        }

        Debug.Log("[CRecordSys::PauseRecord]: Pause recording success!");
        Everyplay.PauseRecording();
    }

    public void ResumRecord()
    {
        if (!IsSupported())
        {
            Debug.Log("[CRecordSys::ResumRecord] error: Everyplay not supported!");
            return;
        }

        // Resume checks IsPaused, not IsRecording, so it acts only on a paused session.
        if (!Everyplay.IsPaused())
        {
            Debug.Log("[CRecordSys::ResumRecord] warning: Not pausing!");
            return;
        }

        Debug.Log("[CRecordSys::ResumRecord] Resume recording success!");
        Everyplay.ResumeRecording();
    }

    public string GetRecordVideoCache()
    {
        // Handled by the platform layer; the meaning of the returned string is defined there.
        return CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.GetRecordVideoCache();
    }

    public void ClearRecordVideoCache()
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.ClearRecordVideoCache();
    }
}
