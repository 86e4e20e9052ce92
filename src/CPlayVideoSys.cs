/*
 * Copies a video packed as a Resources text asset into persistent storage and plays it through
 * MSDK. A missing asset or failed playback switches to role selection at once; otherwise
 * OnFinishVideo switches when the video ends.
 */
using UnityEngine;
using System.IO;

public class CPlayVideoSys : CGameSystem
{
    string VideoPath
    {
        get
        {
            return Application.persistentDataPath + "/Video/voice.mp4";
        }
    }

    public void OnFinishVideo()
    {
        Debug.Log("OnFinishVideo");
        CGameRoot.SwitchToState(EStateType.RoleSelect);
    }

    public override bool SysEnter()
    {
        // Binary data loaded as a TextAsset; its bytes property gives the raw file content written
        // below.
        TextAsset text = Resources.Load("Video/voice.mp4") as TextAsset;
        if (text == null)
        {
            Debug.LogError("text is null");
            CGameRoot.SwitchToState(EStateType.RoleSelect);
            return false;
        }

        if (!Directory.Exists(Application.persistentDataPath + "/Video"))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(VideoPath));
        }
        using (FileStream fs = new FileStream(VideoPath, FileMode.OpenOrCreate))
        {
            fs.Write(text.bytes, 0, text.bytes.Length);
            fs.Flush();
        }

        // The asset is released once its bytes are on disk, since playback reads the file.
        Resources.UnloadAsset(text);
        bool result = MSDK.Instance.PlayVideo(VideoPath);
        if (!result)
        {
            CGameRoot.SwitchToState(EStateType.RoleSelect);
        }
        return false;
    }
}
