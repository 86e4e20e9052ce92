using UnityEngine;
using System.Collections;
using System.IO;

public class StreamMediaDownload : MonoBehaviour
{
    protected bool m_bDownloading;
    protected string str_DownloadUrl;
    public void DownloadFile(string strUrl)
    {
        // Only one download runs at a time; the flag is cleared once the request completes.
        if (!m_bDownloading)
        {
            m_bDownloading = true;
            str_DownloadUrl = strUrl;
            StartCoroutine(StartDownloadFileCo());
        }
        else
        {
            Debug.Log("Is Downloading, please Waiting");
        }
    }

    IEnumerator StartDownloadFileCo()
    {
        // Polls each frame until the request finishes rather than yielding the request itself.
        using (WWW m_www = new WWW(str_DownloadUrl))
        {
            while (m_www.isDone == false)
            {
                yield return null;
            }
            m_bDownloading = false;
            if (m_www.error == null)
            {
                // Writes the whole response to the local song folder under the URL's file name.
                using (FileStream fs = File.Create(string.Format("{0}/{1}", CResPathMgr.GetLocalSongPath(), Path.GetFileName(new System.Uri(str_DownloadUrl).LocalPath))))
                {
                    fs.Write(m_www.bytes, 0, m_www.bytes.Length);
                    fs.Close();
                }
                Debug.Log("Download sucess");             
            }
            else
            {
                Debug.Log(m_www.error);
            }
        }
    }
}
