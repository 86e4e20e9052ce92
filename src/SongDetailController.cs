/*
 * View for the song detail screen. Awake finds the HeadCtrl under profile, takes its icon texture
 * as the guide picture and hides the profile until rank data arrives. Start clears every anchor
 * target of the evaluation sprite, so only its transform places it. AddItem appends one row per
 * call to the rank grid, and SetTime formats a duration.
 */
using UnityEngine;


public class SongDetailController : CBaseUICtrl
{
    //Song info
    public UITexture texture_Cover;

    public UILabel label_SongName;   

    public UILabel label_Artist;

    public UILabel label_Time;

    public UILabel label_Duration;

    //Guider

    public UIWidget container_Guide;

    public UITexture texture_GuideProfile;

    public HeadCtrl headCtrl;

    public UILabel label_GuideName;

    public GameObject profile;

    //Rank

    public UISprite sprite_Evaluation;

    public UILabel label_Score;

    public UILabel label_WorldRank;

    public UILabel label_NoScoreTips;

    public UIGrid grid_Rank;

    public UIButton button_More;

    //Prefab  PlayerItem
    public GameObject prefab_Rank;

    public UILabel label_NoRankTips;

    //Button  
    public UIButton button_Back;

    public UIButton button_Start;

    // Use this for initialization
    void Start()
    {
        //Solve NGUI bug
        sprite_Evaluation.leftAnchor.target = null;

        sprite_Evaluation.rightAnchor.target = null;

        sprite_Evaluation.topAnchor.target = null;

        sprite_Evaluation.bottomAnchor.target = null;
    }
    void Awake()
    {
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
        texture_GuideProfile = headCtrl.m_Txt_Icon;
        NGUITools.SetActive(profile, false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Test()
    {
        //第一页
        for (int i = 0; i < 3; i++)
        {
            AddItem(new Player(), (ulong)i);
        }
    }

    public void AddItem(Player player, ulong score)
    {
        GameObject t_GameObject = NGUITools.AddChild(grid_Rank.gameObject, prefab_Rank);

        PlayerItemController t_PlayerItemController = t_GameObject.GetComponentInChildren<PlayerItemController>();

        t_PlayerItemController.label_Score.text = score.ToString();

        // The new row is already a child, so childCount is its 1-based position: the third row
        // added to an empty grid gets rank 3.
        UIListAssist.SetRank(t_PlayerItemController.sprite_Rank, t_PlayerItemController.label_Rank, grid_Rank.transform.childCount);

        PlayerPlatformInfo.Instance.Set(EIconPoolType.SongDetail, player, null, t_PlayerItemController.texture_Profile, t_PlayerItemController.headCtrl);

        // Asks the grid to lay out its children again instead of repositioning them right here.
        grid_Rank.repositionNow = true;
    }

    public void SetTime(int second)
    {
        // Minutes, an apostrophe, then seconds padded to two digits: 245 seconds gives "4'05".
        label_Duration.text = (second / 60).ToString() + "'" + (second % 60).ToString("D2");
    }
    
}
