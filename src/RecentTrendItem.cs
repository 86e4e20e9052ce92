/*
 * Holds icon and label widgets for one recent trend entry; UpdateRecentTrend stores the given song
 * info in m_SongInfo.
 */
using UnityEngine;
using csproto;

public class RecentTrendItem : MonoBehaviour {

    public UITexture texIcon;
    public UILabel lblSongName;
    public UILabel lblFans;
    public UILabel lblGift;
    public UILabel SingTime;

    public UILabel Singer;
    CSSongInfo m_SongInfo;

	public void UpdateRecentTrend(CSSongInfo songInfo)
    {
        m_SongInfo = songInfo;
    }
}
