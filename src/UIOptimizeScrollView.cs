/*
 * Computes the scroll view's content bounds once and reuses them until the base class clears
 * mCalculatedBounds.
 */
using UnityEngine;

public class UIOptimizeScrollView : UIScrollView
{
    public override Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mTrans = transform;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans, true);
            }

            return mBounds;
        }
    }
}
