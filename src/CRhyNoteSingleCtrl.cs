/*
 * Controls a single tap note. After the base sound logic, in game configuration it keeps the note
 * at full board scale until 0.2 s after its time. Over the next 0.5 s it shrinks the note to zero
 * and eases its y toward 0, and after that it stays at scale 0. UpdateObjByData resets the scale
 * to the board scale after placement.
 */
using UnityEngine;

public class CRhyNoteSingleCtrl : CRhyNoteBaseCtrl
{
    public override float CurTime
    {
        set
        {
            base.CurTime = value;

            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                float curY = GetTrackY();
                float goalTime = mNoteData.Time + 0.2f;
                float scale = 1f;

                if (value > goalTime + 0.5f)
                {
                    scale = 0f;
                }
                else if (value > goalTime)
                {
                    // With Time = 2, goalTime is 2.2; at value 2.45 the factor is 0.5 and the
                    // scale 0.5, and past 2.7 the scale is 0.
                    float factor = (value - goalTime) / 0.5f;
                    scale = Mathf.Lerp(1f, 0f, factor);

                    Vector3 pos = transform.localPosition;
                    pos.y = Mathf.Lerp(curY, 0, factor);
                    transform.localPosition = pos;
                }
                else
                {
                    scale = 1f;
                }

                float ajustScale = CRhyBoardCtrl.AjustScale;

                gameObject.transform.localScale = new Vector3(scale * ajustScale, scale * ajustScale, 1f);
            }
        }
    }

    public override void UpdateObjByData()
    {
        base.UpdateObjByData();

        float ajustScale = CRhyBoardCtrl.AjustScale;

        gameObject.transform.localScale = new Vector3(ajustScale, ajustScale, 1f);
    }
}
