/*
 * Drives one floor entry in a rhythm mode floor list. Setter-only properties switch child objects
 * and labels on and off to show a closed, current or passed floor, along with its grade, play
 * mode, difficulty, score, condition, reward chest and song icon. The Type setter decides which
 * sections are visible and records the state that SetEval checks, so a grade can appear only after
 * Type has been set to 0. Drag events on the item are forwarded to the shared horizontal scroll
 * view.
 */
using UnityEngine;
using ResTable;

public class CRhyFloorSongItemUICtrl : CBaseUICtrl
{	
	public GameObject TypeClose;
	public UILabel Label_Wait;
	public UILabel Label_NotOpen;
	
	public GameObject TypeCurOrPassed;
	
	// 挑战按钮开闭.
	public UISprite Button_Challenge;
	public UIEventListener Button_Challenge_Listener;
    public UILabel Label_Condi;
    public UILabel Label_Score;
    public UILabel Label_SongName;
    public UITexture Tex_SongIcon;
	
	public UISprite Sprite_CurCondiBG;
	public UISprite Sprite_CurFloor;
	public UISprite Sprite_Passed;
	public UISprite Sprite_PreCondiBG;
	public UISprite Sprite_Reward;
	
	public UILabel Label_CurFloor;
	
	public UISprite Sprite_A;
	public UISprite Sprite_B;
	public UISprite Sprite_C;
	public UISprite Sprite_D;
    public UISprite Sprite_S;
    public UISprite Sprite_SS;
    public UISprite Sprite_SSS;
	
	public UISprite Sprite_JiGu;
	public UISprite Sprite_LinWu;

	public UISprite Sprite_FrameLight;

    public GameObject Sprite_Easy;
    public GameObject Sprite_Normal;
    public GameObject Sprite_Hard;

    public HoriScrollViewUICtrl mScrollView;
    /// <summary>
    /// Forwards drag deltas that reach this item to the scroll view, so dragging over an item still
    /// scrolls the list.
    /// </summary>
    private void OnDrag( Vector2 delta )
    {
        mScrollView.OnDrag( delta );
    }

	private int mType = 0;
	/// <summary>
	/// Accepts 3 (closed, waiting label), 2 (closed, not-open label), 1 (current floor with
	/// challenge button and no score) and 0 (passed, with score and passed mark). Any other value
	/// is stored but changes nothing on screen. States 3 and 2 leave the challenge button, score
	/// and condition backgrounds as they were.
	/// </summary>
	public int Type 
	{
		set
		{
			mType = value;
			if (value == 3)
			{
				TypeCurOrPassed.SetActive(false);
				TypeClose.SetActive(true);
				
				Label_Wait.gameObject.SetActive(true);
				Label_NotOpen.gameObject.SetActive(false);
				
				Sprite_Passed.gameObject.SetActive(false);
				Sprite_CurFloor.gameObject.SetActive(false);
			}
			else if (value == 2)
			{
				TypeCurOrPassed.SetActive(false);
				TypeClose.SetActive(true);
			
				Label_Wait.gameObject.SetActive(false);
				Label_NotOpen.gameObject.SetActive(true);
				
				Sprite_Passed.gameObject.SetActive(false);
				Sprite_CurFloor.gameObject.SetActive(false);
			}
			else if (value == 1)
			{
				TypeCurOrPassed.SetActive(true);
				TypeClose.SetActive(false);
				
				Sprite_Passed.gameObject.SetActive(false);
				Sprite_CurFloor.gameObject.SetActive(true);
				Button_Challenge.gameObject.SetActive(true);
				Label_Score.gameObject.SetActive(false);
				Sprite_PreCondiBG.gameObject.SetActive(false);
				Sprite_CurCondiBG.gameObject.SetActive(true);

				// mType is already updated at this point, so for 0 and 1 this clears every grade
				// sprite; a grade has to be set by a later SetEval call.
				SetEval(-1);
			}
			else if (value == 0)
			{
				TypeCurOrPassed.SetActive(true);
				TypeClose.SetActive(false);

				Sprite_Passed.gameObject.SetActive(true);
				Sprite_CurFloor.gameObject.SetActive(false);
				Button_Challenge.gameObject.SetActive(false);
				Label_Score.gameObject.SetActive(true);
				Sprite_PreCondiBG.gameObject.SetActive(true);
				Sprite_CurCondiBG.gameObject.SetActive(false);

				SetEval(-1);
			}
		}
	}

	/// <summary>
	/// Hides all seven grade sprites, then shows the one matching the code: 37000 shows SSS, and so
	/// on down to 31000 for D. Unless the current type is 0, the code is forced to -1. For example,
	/// SetEval(35000) on a current floor hides every grade. Unmatched codes also leave all grade
	/// sprites hidden.
	/// </summary>
	public void SetEval(int eval)
	{
		if (mType != 0)
		{
			eval = -1;
		}

		Sprite_A.gameObject.SetActive(false);
		Sprite_B.gameObject.SetActive(false);
		Sprite_C.gameObject.SetActive(false);
		Sprite_D.gameObject.SetActive(false);
        Sprite_S.gameObject.SetActive(false);
        Sprite_SS.gameObject.SetActive(false);
        Sprite_SSS.gameObject.SetActive(false);
		
		switch (eval)
		{
            case 37000:
                Sprite_SSS.gameObject.SetActive(true);
                break;
            case 36000:
                Sprite_SS.gameObject.SetActive(true);
                break;
            case 35000:
                Sprite_S.gameObject.SetActive(true);
                break;
            case 34000:
                Sprite_A.gameObject.SetActive(true);
                break;
            case 33000:
                Sprite_B.gameObject.SetActive(true);
                break;
            case 32000:
                Sprite_C.gameObject.SetActive(true);
                break;
            case 31000:
                Sprite_D.gameObject.SetActive(true);
                break;
            case -1:
                break;
		}
	}

	public int SetMode
	{
		set
		{
			// 0 and 1 each show one mode sprite; any other value hides both.
			Sprite_LinWu.gameObject.SetActive(value == 0);
			Sprite_JiGu.gameObject.SetActive(value == 1);
		}
	}
    public int FloorId
    {
        set
        {
            // Wraps the number in colour tags so it is drawn in a different colour from the
            // surrounding text.
            Label_CurFloor.text = "[ffffff]第[ffb618]" + value + "[ffffff]关";
        }
    }
    public string SongName
    {
        set
        {
            Label_SongName.text = value;
        }
    }
    public ResTable.EResSongDiffType Diff
    {
        set
        {
            Sprite_Easy.SetActive(false);
            Sprite_Normal.SetActive(false);
            Sprite_Hard.SetActive(false);

            // Any value other than easy or normal, not only hard, shows the hard sprite.
            if (value == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY)
            {
                Sprite_Easy.SetActive(true);
            }
			else if (value == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL)
            {
                Sprite_Normal.SetActive(true);
            }
            else
            {
                Sprite_Hard.SetActive(true);
            }
        }
    }
	public int Score
	{ 
		set
		{
            Label_Score.text = value + "[ffdf2c]分";
		}
	}
	public string Condition
	{
		set
		{
			Label_Condi.text = value;
		}
	}
	public bool HaveChest
	{
		set
		{
			Sprite_Reward.gameObject.SetActive(value);
		}
	}

    public Texture SongIcon
	{
		set
		{
			Tex_SongIcon.mainTexture = value;
			// Toggling the object off and on after swapping the texture makes its disable and
			// enable handling run again with the new texture.
			Tex_SongIcon.gameObject.SetActive(false);
			Tex_SongIcon.gameObject.SetActive(true);
		}
	}
}
