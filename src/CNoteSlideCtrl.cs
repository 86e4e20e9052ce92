/*
 * Shows a directional slide note: UpdateObjByData turns mHead and mNote to match the note's slide
 * direction, and the CurTime setter keeps their materials and the label at the current alpha.
 */
using UnityEngine;

public class CNoteSlideCtrl : CNoteCtrl
{
    public GameObject mHead;

	public CNoteSlideCtrl()
	{
	}

    public CNoteSlide NoteData
    {
        get
        {
            return mNoteData as CNoteSlide;
        }
    }

    public override void UpdateObjByData()
    {
        base.UpdateObjByData();

        // Rotation about z, counterclockwise for positive angles: Up is 0, Left 90, Down 180,
        // Right -90, and each diagonal lies halfway between its neighbours, such as UpLeft at 45.
        // A direction not listed keeps the previous rotation.
        switch (NoteData.mSlideDirection )
        {
            case EDirection.Down:
                // Both objects get the same angle in every case, so the head and the body point
                // the same way.
                mHead.transform.rotation = Quaternion.Euler(0, 0, 180f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, 180f);
                break;
            case EDirection.Up:
                mHead.transform.rotation = Quaternion.Euler(0, 0, 0);
                mNote.transform.rotation = Quaternion.Euler(0, 0, 0);
                break;
            case EDirection.Left:
                mHead.transform.rotation = Quaternion.Euler(0, 0, 90f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, 90f);
                break;
            case EDirection.Right:
                mHead.transform.rotation = Quaternion.Euler(0, 0, -90f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, -90f);
                break;

            case EDirection.DownLeft:
                mHead.transform.rotation = Quaternion.Euler(0, 0, 135f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, 135f);
                break;
            case EDirection.DownRight:
                mHead.transform.rotation = Quaternion.Euler(0, 0, -135f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, -135f);
                break;

            case EDirection.UpLeft:
                mHead.transform.rotation = Quaternion.Euler(0, 0, 45f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, 45f);
                break;
            case EDirection.UpRight:
                mHead.transform.rotation = Quaternion.Euler(0, 0, -45f);
                mNote.transform.rotation = Quaternion.Euler(0, 0, -45f);
                break;
                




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


                // Only alpha is refreshed here; unlike the single note, there is no approach
                // scaling.
                mNote.renderer.material.SetFloat("_Alpha", mAlpha);

                mHead.renderer.material.SetFloat("_Alpha", mAlpha);

                mText.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, mAlpha);
            }
        }
    }
}
