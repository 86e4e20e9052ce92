/*
 * Blinks the assigned label between fully hidden and fully shown every 0.4 seconds, timed with
 * realtimeSinceStartup so it keeps blinking while timeScale is zero.
 */
using UnityEngine;

/// <summary>
/// 录音状态提示
/// </summary>
public class RecordLabelCtrl : MonoBehaviour {
    protected float mLastFlash = 0;
    protected float mFlashDura = 0.4f;
    public UILabel mLabel = null;
    void Start () {
        mLastFlash = 0;
        mLabel.alpha = 0;
    }

    void Update () {
        float fTime = Time.realtimeSinceStartup;
        if (fTime - mLastFlash >= mFlashDura) {
            mLastFlash = fTime;
            mLabel.alpha = (mLabel.alpha == 0) ? 1 : 0;
        }
    }
}
