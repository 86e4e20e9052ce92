/*
 * Holds references to one song entry's widgets: cover, name, BPM, star level, selection highlight,
 * click listener, and the hot and new markers, plus the song's resource ID. Start and Update are
 * empty, so other code fills and reads these fields.
 */
using UnityEngine;

public class SongSelectCtrl : CBaseUICtrl
{
    public UITexture        m_coverTexture;                              //歌曲封面贴图
    public UILabel          m_songName;                                  //歌曲名称
    public UILabel          m_bpmNumber;                                 //歌曲BPM
    public UILabel          m_level;                                     //星级
    public UISprite         m_selectSptite;                              //选中贴图

    public UIEventListener  m_selectSongClickEL;                         //选歌按键委托

    public GameObject       m_Hot;                                       //歌曲热门标记
    public GameObject       m_New;                                       //新歌标记

    /// <summary>
    /// HideInInspector hides the ID in the editor, while it stays public and serialized.
    /// </summary>
    [HideInInspector]
    public  int             m_SongResId;                                      //歌曲的id

    void Start()
    {
    }

    void Update()
    {
    }

};
