/*
 * Updates a single note's visuals as play time advances, applying alpha and shrinking or growing
 * its scale toward 1 as it approaches NoteTime.
 */
using UnityEngine;

public class CNoteSingleCtrl : CNoteCtrl
{
    public GameObject mHeadRoot;
    public GameObject mHead;
	public CNoteSingleCtrl()
	{
	}

    public CNoteSingle NoteData
    {
        get
        {
            return mNoteData as CNoteSingle;
        }
    }

    public override float CurTime
    {
        set
        {
            {
                base.CurTime = value;

                // 不是参考时间失败，跳过计算
                if ((NoteTime - NoteData.VaildTimeBegin) <= 0)
                    return;

                // Approach progress from VaildTimeBegin to NoteTime, e.g. 8 to 10 at value 9 gives
                // 0.5; Mathf.Lerp clamps it to 0..1, so with mStartScale 2 the scale is 1.5.
                float rate = (value - NoteData.VaildTimeBegin) / (NoteTime - NoteData.VaildTimeBegin);

                mNote.renderer.material.SetFloat("_Alpha", mAlpha);

                mHead.renderer.material.SetFloat("_Alpha", mAlpha);
                
                if(mText != null )
                    mText.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, mAlpha);

                CBrivoTixCore paGamingCore = CGameRoot.GetGameSystem<CBrivoTixCore>();

                // Scales are set only when the game core is found; the head root follows the
                // core's BPM scale instead of the approach rate.
                if (paGamingCore != null)
                {
                    float scale = Mathf.Lerp(NoteData.mStartScale, 1.0f, rate);
                    mHeadRoot.transform.localScale = new Vector3(paGamingCore.CurBpmScale, paGamingCore.CurBpmScale, 1.0f);
                    mNoteRoot.transform.localScale = new Vector3(scale, scale, 1.0f);
                }
            }
        }
    }
}
