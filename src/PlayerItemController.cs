using UnityEngine;

/// <summary>
/// The item representing a player in the top list.
/// </summary>
public class PlayerItemController : MonoBehaviour
{
    /// <summary>
    /// The player ID.
    /// </summary>
    public ulong id;

    /// <summary>
    /// The ranking.
    /// </summary>
    public UILabel label_Rank;

    /// <summary>
    /// The rank sprite.
    /// </summary>
    public UISprite sprite_Rank;

    /// <summary>
    /// The score label.
    /// </summary>
    public UILabel label_Score;

    /// <summary>
    /// The profile instance.
    /// </summary>
    public PrefabUICreator profile;

    public UITexture texture_Profile;

    public HeadCtrl headCtrl;

    /// <summary>
    /// Looks up the HeadCtrl that PrefabUICreator adds, so PrefabUICreator's Awake must run first.
    /// </summary>
    void Awake()
    {
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile.gameObject);
        texture_Profile = headCtrl.m_Txt_Icon;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
