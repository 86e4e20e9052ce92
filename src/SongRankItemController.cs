/*
 * One row of a song rank list, holding the row's player id and UI parts; it can also show a
 * player's world score for a chosen rank type.
 */
using UnityEngine;

public class SongRankItemController : MonoBehaviour {

    // Public member variables
    public ulong id;
    // UI
    public UILabel label_Name;
    public UILabel label_Score;
    public UILabel label_Rank;
    public UISprite sprite_Rank;
    public UIButton button_Background;
    public UITexture texture_Profile;
	public HeadCtrl headCtrl;
	public GameObject profile;

	/// <summary>
	/// Replaces any inspector-assigned texture_Profile with the icon texture of the HeadCtrl found
	/// under profile, so profile must be set before Awake.
	/// </summary>
	void Awake(){
		headCtrl = PrefabHelper.Find<HeadCtrl> (profile);
		texture_Profile = headCtrl.m_Txt_Icon;
	}

    public void SetScore(Player player, RankController.Type type) {
        // Types the switch does not match leave the score at 0; the chosen value is truncated to
        // int.
        int s = 0;
        switch (type) {
            case RankController.Type.Sing:
                s = (int)player.worldRank.singScore.score;
                break;
            case RankController.Type.Note:
                s = (int)player.worldRank.noteScore.score;
                break;
            case RankController.Type.Pop:
                s = (int)player.worldRank.pop.value;
                break;
            default:
                break;
        }
        label_Score.text = s.ToString();
    }
}
