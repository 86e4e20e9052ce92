/*
 * Holds the song rank screen's labels, world and friend tab toggles, two rank lists and back
 * button; SongRankSys wires their events and fills them.
 */
using UnityEngine;

public class SongRankController : CBaseUICtrl {

    public UILabel label_SongName;
    public UILabel label_Rank;
    public UILabel label_Score;
    public UIToggle toggle_World;
    public UIToggle toggle_Friend;
    public SongRankListController listController_World;
    public SongRankListController listController_Friend;
    public UIButton button_Back;

    public SongRankController ()
    {
    }

    void Start ()
    {
    }

    void Update ()
    {
    }
}
