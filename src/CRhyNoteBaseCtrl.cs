/*
 * Drives one note's scene object from the playback clock. Each time CurTime is set, the value in
 * seconds becomes a millisecond tick, and any key sound whose tick was crossed since the previous
 * update is played through CRhythmGamingCore. mLastTick remembers the last tick handled, so each
 * sound fires once as time moves forward. UpdateObjByData names the object and places it from the
 * game system's x position, and subclasses extend both CurTime and UpdateObjByData. mNoteData must
 * be assigned before either is used.
 */
using UnityEngine;

public class CRhyNoteBaseCtrl : MonoBehaviour
{
    [System.NonSerialized]
    public CRhyNoteBase mNoteData;

    /// <summary>
    /// Starts at -1 so a sound at tick 0 counts as crossed on the first update (-1 &lt; 0 &lt;=
    /// curTick).
    /// </summary>
    private float mLastTick = -1;

    public virtual float CurTime
    {
        set
        {
            // Seconds to whole milliseconds with truncation, so 1.2345 s gives tick 1234.
            int curTick = (int)(value * 1000f);

            // With this flag false, the setter takes the UpdateKeySound path below.
            bool useNewVersion = false;

            CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();

            if (useNewVersion)
            {
                if (mNoteData.mKeySounds != null && mNoteData.mKeySounds.Length > 0)
                {
                    foreach (SKeySound sound in mNoteData.mKeySounds)
                    {
                        if (mLastTick < sound.mTick && curTick >= sound.mTick)
                        {
                            gameSystem.PlayKeySound(sound.mKeyValue);
                        }
                    }

                    mLastTick = curTick;
                }
                else
                {
                    if (mLastTick < mNoteData.mTick && curTick >= mNoteData.mTick)
                        gameSystem.PlayNoteSound(mNoteData.NoteType, mNoteData.mKeyType);

                    if (mNoteData.NoteType == ERhyNoteType.Long && mLastTick < (mNoteData.EndTime * 1000) && 	curTick >= (mNoteData.EndTime * 1000) )
                        gameSystem.StopLongNoteSound();

                    mLastTick = curTick;
                }
            }
            else
            {
                UpdateKeySound(curTick);
            }
        }
    }

    /// <summary>
    /// Plays every key sound that lies exactly on the note's own tick, then sets mLastTick to that
    /// tick. Because UpdateKeySound only fires when mLastTick &lt; tick, those sounds are not
    /// played again. A note without key sounds does nothing here.
    /// </summary>
    public void PlayFirstKeySound()
    {
        if (mNoteData.mKeySounds != null && mNoteData.mKeySounds.Length > 0)
        {
            foreach (SKeySound sound in mNoteData.mKeySounds)
            {
                if (sound.mTick == mNoteData.mTick)
                {
                    CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();

                    gameSystem.PlayKeySound(sound.mKeyValue);
                }
            }

            mLastTick = mNoteData.mTick;
        }
    }

    private void UpdateKeySound(int curTick)
    {
        if (mNoteData.mKeySounds == null || mNoteData.mKeySounds.Length == 0)
            return;


        // Sounds play only while the note is judged Hit or LongStartHit; in any other state
        // mLastTick is left unchanged.
        if (mNoteData.mJudeState == ERhyNoteJudeState.Hit || mNoteData.mJudeState == ERhyNoteJudeState.LongStartHit)
        {
            foreach (SKeySound sound in mNoteData.mKeySounds)
            {
                // Crossing test: a sound at tick 500 fires when the previous tick was 480 and the
                // current one is 510, and it does not fire on later updates.
                if (mLastTick < sound.mTick && curTick >= sound.mTick)
                {
                    CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();

                    gameSystem.PlayKeySound(sound.mKeyValue);
                }
            }

            // Max keeps mLastTick from moving backwards when time is set earlier, so sounds
            // already played do not replay on a rewind.
            mLastTick = Mathf.Max(mLastTick, curTick);
        }
    }

    private void UpdatePos()
    {
        CRhythmGamingCore gameSystem = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        // x comes from the game system for this note; y is the track height, which GetTrackY
        // returns as 0.
        this.transform.localPosition = new Vector3(gameSystem.GetNotePosX(mNoteData), GetTrackY(), 0f);
    }

    protected float GetTrackY()
    {
        return 0;
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void UpdateObjByData()
    {
        // The object name is built from the note type and index by CRhythmGamingCore.
        name = CRhythmGamingCore.GetNoteObjName(mNoteData.NoteType, mNoteData.mIdx);

        UpdatePos();
    }
}
