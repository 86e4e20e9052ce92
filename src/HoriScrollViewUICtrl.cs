/*
 * Scrolls a horizontal list of mRealCnt data items with a fixed pool of widgets, moving each
 * widget that leaves the view to the opposite end so the list can be longer than the pool. Widget
 * i only ever shows data indices whose remainder modulo the pool length N is i. mMultiNum counts
 * how many blocks of N widget 0 has advanced, and mObjStates says whether each other widget
 * belongs to the block before (Left) or the same block as (Right) widget 0, so GetRealIdxByObjIdx
 * can recover every index. Init lays the pool out from the region's left edge using states
 * allocated in Awake, and SetRealCnt or UpdateItems then fills content through mOnItemUpdate.
 * OnDrag shifts every widget, lets AdjustPosition recycle those fully outside the region, and
 * starts a glide that LateUpdate continues through SpringLerp until 0.25 s pass without a drag or
 * bounce.
 */
using UnityEngine;
using System;

public class HoriScrollViewUICtrl : MonoBehaviour {

    //描述每个可滚动对象的状态
    //None代表暂时不显示只对mScorllObjs[0]有效
    //Left代表可滚动对象跑到区域左边
    //Right代表可滚动对象跑到区域右边
    private enum EScorllObjState
    {
        None = 0,
        Left = 1,
        Right = 2,
    }
    /// <summary>
    /// Its width sets the region used by AdjustPosition and Init; when null, Screen.width is used
    /// instead.
    /// </summary>
    public UIWidget mViewWidget = null;
    /// <summary>
    /// The widget pool; its length N is the step between data indices that share a widget, and
    /// every loop dereferences each element.
    /// </summary>
    public UIWidget[] mScorllObjs = null;
    /// <summary>
    /// Parallel to mScorllObjs and allocated in Awake, so Init and the index mapping need Awake to
    /// have run.
    /// </summary>
    private EScorllObjState[] mObjStates = null;
    //因滚动导致的copy倍数,因为创建对象列表不可能无限大，
    //所以只有在滚动对象移向区域左右时采用复制最外边的对象来做到无限滚动
    private int mMultiNum = 0;

    /// <summary>
    /// Gap in local units between neighbours, used by Init's layout and when a recycled widget is
    /// placed past the current end.
    /// </summary>
    public int mSeparationDistance;
    //数据实际总数
    public int mRealCnt = 1;


    /// <summary>
    /// Receives a widget and the data index it now shows; recycling calls it only when
    /// AdjustPosition is asked for callbacks.
    /// </summary>
    public DItemUpdate mOnItemUpdate;
    /// <summary>
    /// mDelta is the last drag step that LateUpdate keeps applying as a glide; mTime is when the
    /// last drag or edge bounce happened.
    /// </summary>
    protected float mDelta = 0, mTime = 0;
    /// <summary>
    /// True while the glide runs: set by OnDrag, possibly overridden by mCheckDragVaild, cleared by
    /// LateUpdate.
    /// </summary>
    protected bool mIsUpdate = false;


    /// <summary>
    /// When set, gets each proposed step and this control, returns the step actually applied, and
    /// sets mIsUpdate through its out parameter.
    /// </summary>
    public DCheckDragVaild mCheckDragVaild = null;

    //获取realIdx对应的Obj
    public UIWidget GetObjByRealIdx(int realIdx)
    {
        // Any index in range maps to a widget even if that widget shows another block now; with
        // N=5, indices 2 and 12 both give widget 2.
        int objIdx = GetObjIdxByRealIdx(realIdx);
        if (objIdx >= 0)
        {
            return mScorllObjs[objIdx];
        }
        return null;
    }

    //设置数据实际总数
    //会调整滚动对象的状态已经相应的位置
    //并且刷新显示
    public void SetRealCnt(int realCnt)
    {
        mRealCnt = realCnt;
        // A negative delta makes AdjustPosition only send widgets fully left of the region to the
        // right end, without callbacks, since UpdateItems below refreshes every shown widget.
        AdjustPosition(-1,false);
        // Must come before UpdateItems so widgets past the new count get hidden; UpdateItems skips
        // them but does not hide them.
        UpdateItemActive();
        UpdateItems();
    }

    public void SetItemToHead(int realIdx)
    {

    }

    public void SetItemToEnd(int readIdx)
    {

    }

    //将当前realIdx对应的object设置到中间
    public void SetItemToMid(int realIdx)
    {
        int objIdx = GetObjIdxByRealIdx(realIdx);
        if (objIdx == -1)
        {
            return;
        }

        float midPos = GetViewMidPos();
        // How far the whole strip shifts so the target's x lands on the midpoint.
        float deltaPos = midPos - mScorllObjs[objIdx].transform.localPosition.x;
        //所有对象移过去
        for(int i=0;i<mScorllObjs.Length;++i)
        {
            Vector3 og = mScorllObjs[i].transform.localPosition;
            og.x += deltaPos;
            mScorllObjs[i].transform.localPosition = og;
        }
        //刷新MuliNum
        if(objIdx == 0)
        {
            // Widget 0 shows multiples of N, so this is the block number; N=5 and realIdx=10 give
            // 2.
            mMultiNum = realIdx / mScorllObjs.Length;
        }else if(mScorllObjs[objIdx].transform.localPosition.x < mScorllObjs[0].transform.localPosition.x)
        {
            // A target left of widget 0 is in the block before it, so widget 0 is one block
            // further on: N=5, realIdx=12 gives 12/5+1 = 3, and widget 2 in Left state maps to
            // 15+2-5 = 12.
            mMultiNum = realIdx / mScorllObjs.Length + 1;
        }else
        {
            mMultiNum = realIdx / mScorllObjs.Length ;
        }
        //刷新
        AdjustPosition(deltaPos, false);
        UpdateItemActive();
        UpdateItems();
    }

    private float GetViewMidPos()
    {
        // The region is centred on the local x origin, as the ±regionWidth/2 bounds in
        // AdjustPosition also assume.
        return 0;
    }

    //刷新所有显示的对象
    public void UpdateItems()
    {
        for(int i=0;i<mScorllObjs.Length;++i)
        {
            int realIdx = GetRealIdxByObjIdx(i);
            if(realIdx < 0 || realIdx >= mRealCnt)
            {
                continue;
            }
            if (mOnItemUpdate != null)
            {
                mOnItemUpdate(mScorllObjs[i], GetRealIdxByObjIdx(i));
            }
        }
    }

    //依据数据的实际索引获取可滚动对象的索引
    public int GetObjIdxByRealIdx(int realIdx)
    {
        if(realIdx < 0 || realIdx >= mRealCnt)
        {
            return -1;
        }
        // N=5 and realIdx=13 give widget 3.
        return realIdx % mScorllObjs.Length;
    }

    //依据可滚动对象的索引获取数据的实际索引
    public int GetRealIdxByObjIdx(int objIdx)
    {
        if(objIdx < 0 || objIdx >= mScorllObjs.Length)
        {
            return -1;
        }
        if(objIdx == 0)
        {
            // With N=5 and mMultiNum=2, widget 0 shows 10.
            return mMultiNum * mScorllObjs.Length;
        }else if(mObjStates[objIdx] == EScorllObjState.Left)
        {
            // Previous block: widget 3 then shows 10+3-5 = 8.
            return mMultiNum * mScorllObjs.Length + objIdx - mScorllObjs.Length;
        }else if(mObjStates[objIdx] == EScorllObjState.Right)
        {
            // Same block as widget 0: widget 3 shows 13.
            return mMultiNum * mScorllObjs.Length + objIdx;
        }

        // Reached when a widget other than 0 has state None; Awake and Init give every widget but
        // widget 0 Left or Right.
        throw new System.Exception();
    }

    //当delta<0时，处理完全跑到左边的对象到右边来
    //当delta>0时，使完全跑到右边的对象到左边来
    protected void AdjustPosition(float delta, bool callback)
    {
        int regionWidth = Screen.width;
        if(null != mViewWidget)
        {
            regionWidth = mViewWidget.width;
        }
        //判定哪些对象左移到完全看不到
        if (delta < 0)
        {
            //以探针方式先获取最左边的对象
            int idx = GetMinLeftIndex();
            //出视口校正后要返回一个标记来记录操作是否完成
            UIWidget obj = mScorllObjs[idx];
            bool isOk = true;
            // True when the widget's right edge is left of the region's left edge: region 800,
            // width 100, x=-460 gives -460+50+400 = -10 < 0, so it is moved.
            while (obj.transform.localPosition.x + obj.width / 2.0f + regionWidth / 2.0f < 0 && isOk)
            {
                // False means no data past the right end, which ends the loop and leaves the
                // widget in place.
                isOk = LeftMoveToRight(idx, callback);
                // The next candidate is the next pool index, wrapping to 0, which follows the
                // cyclic left-to-right order Init and recycling produce.
                idx = idx + 1;
                if(idx >= mScorllObjs.Length)
                {
                    idx = 0;
                }
                obj = mScorllObjs[idx];
            }
        }

        //判定哪些对象右移到完全看不到
        if (delta > 0)
        {
            //以探针方式先获取最右边的对象
            int idx = GetMaxRightIndex();
            //出视口校正后要返回一个标记来记录操作是否完成
            UIWidget obj = mScorllObjs[idx];
            bool isOk = true;
            // True when the widget's left edge is right of the region's right edge.
            while (obj.transform.localPosition.x - obj.width / 2.0f - regionWidth / 2.0f > 0 && isOk)
            {
                isOk = RightMoveToLeft(idx, callback);
                // Steps to the previous pool index, wrapping to the last one.
                idx = idx - 1;
                if(idx < 0)
                {
                    idx = mScorllObjs.Length - 1;
                }
                obj = mScorllObjs[idx];
            }

        }
    }

    //根据RealCnt刷新Item激活状态
    private void UpdateItemActive()
    {
        for(int i=0;i<mScorllObjs.Length;++i)
        {
            int realIdx = GetRealIdxByObjIdx(i);
            if(realIdx < 0 || realIdx >= mRealCnt)
            {
                mScorllObjs[i].gameObject.SetActive(false);
            }else
            {
                mScorllObjs[i].gameObject.SetActive(true);
            }
        }
    }

	void Awake()
    {
        // Matches Init's layout: widget 0 None, every other widget Right, so widget i shows index
        // i while mMultiNum is 0.
        mObjStates = new EScorllObjState[mScorllObjs.Length];
        for (int i = 0; i < mObjStates.Length; ++i )
        {
            mObjStates[i] = EScorllObjState.Right;
        }
        if (mObjStates.Length > 0)
        {
            mObjStates[0] = EScorllObjState.None;
        }
    }

	// Use this for initialization
	void Start () {
        mIsUpdate = false;
	}
	
    //初始化
    public void Init(int realCnt)
    {
        // mMultiNum, mObjStates, positions and active flags are all reset here.
        mRealCnt = realCnt;
        mMultiNum = 0;
        int regionWidth = Screen.width;
        if(null != mViewWidget)
        {
            regionWidth = mViewWidget.width;
        }
        // No mOnItemUpdate call happens here; content comes from a later UpdateItems or
        // SetRealCnt.
        for (int i = 0; i < mScorllObjs.Length; ++i )
        {
            //从区域最左边依次排列
            Vector3 objPos = mScorllObjs[i].transform.localPosition;
            // Integer layout: region 800, width 100, gap 10 puts widget 0 at -350, its left edge
            // at -400, and widget 1 at -240.
            objPos.x = (-regionWidth / 2) + mScorllObjs[i].width / 2 + (mScorllObjs[i].width + mSeparationDistance) * i;
            mScorllObjs[i].transform.localPosition = objPos;
            mObjStates[i] = i == 0 ? EScorllObjState.None : EScorllObjState.Right;
            //激活
            mScorllObjs[i].gameObject.SetActive(i < mRealCnt);
        }
    }

    //最右边的对象下标
    public int GetMaxRightIndex()
    {
        // Strict comparison keeps the lowest index on ties, and 0 for an empty pool;
        // GetMinLeftIndex uses the same rule.
        int idx = 0;
        for (int i = 0; i < mScorllObjs.Length; ++i)
        {
            if (mScorllObjs[i].transform.localPosition.x > mScorllObjs[idx].transform.localPosition.x)
            {
                idx = i;
            }
        }
        return idx;
    }

    //最右边的对象坐标
    public float GetMaxRight()
    {
        float maxPos = mScorllObjs[0].transform.localPosition.x;
        for (int i = 0; i < mScorllObjs.Length; ++i)
        {
            if (mScorllObjs[i].transform.localPosition.x > maxPos)
            {
                maxPos = mScorllObjs[i].transform.localPosition.x;
            }
        }
        return maxPos;
    }

    //最左边的对象下标
    public int GetMinLeftIndex()
    {
        int idx = 0;
        for (int i = 0; i < mScorllObjs.Length; ++i)
        {
            if (mScorllObjs[i].transform.localPosition.x < mScorllObjs[idx].transform.localPosition.x)
            {
                idx = i;
            }
        }
        return idx;
    }

    //最左边的对象坐标
    public float GetMinLeft()
    {
        float maxPos = mScorllObjs[0].transform.localPosition.x;
        for (int i = 0; i < mScorllObjs.Length; ++i )
        {
            if (mScorllObjs[i].transform.localPosition.x < maxPos)
            {
                maxPos = mScorllObjs[i].transform.localPosition.x;
            }
        }
        return maxPos;
    }

    //只有当该对象位置不对时会处理
    //处理正确返回真
    //处理不正确返回假
    public bool LeftMoveToRight(int objIdx,bool callback)
    {
        //1.判定是否已经排到最右方
        //2.更新回调函数以致内部能够更新数据
        //3.设置该对象
        if (objIdx < 0 || objIdx >= mScorllObjs.Length)
        {
            //非法
            return false;
        }
        // Read before the state changes below, since the mapping depends on the old state.
        int realIdx = GetRealIdxByObjIdx(objIdx);
        // The next block: with N=5, index 3 becomes 8; at or past mRealCnt the widget stays where
        // it is.
        int testRealIdx = realIdx + mScorllObjs.Length;
        //无效索引
        if(testRealIdx >= mRealCnt)
        {
            return false;
        }
         //激活
        mScorllObjs[objIdx].gameObject.SetActive(true);

        // One width plus gap past the rightmost centre: rightmost at 300, width 100, gap 10 gives
        // 410.
        float maxPos = GetMaxRight() + mScorllObjs[objIdx].width + mSeparationDistance;
        //放到右边
        Vector3 og = mScorllObjs[objIdx].transform.localPosition;
        og.x = maxPos;
        mScorllObjs[objIdx].transform.localPosition = og;

        mObjStates[objIdx] = EScorllObjState.Right;

        //刷新mMultiNum以及对应显示
        if(objIdx == 0)
        {
            // Widget 0 entering a new block puts the others in the block before it, so their
            // indices stay: N=5, widget 3 Right showed 3, and after the increment Left gives 5+3-5
            // = 3.
            ++mMultiNum;
            for (int i = 1; i < mObjStates.Length; ++i )
            {
                mObjStates[i] = EScorllObjState.Left;
            }
        }

        if (mOnItemUpdate != null && callback)
        {
            // Gets the new index, after position and state are updated.
            mOnItemUpdate(mScorllObjs[objIdx], testRealIdx);
        }
        return true;
    }

    //只有当该对象位置不对时会处理
    //处理正确返回真
    //处理不正确返回假
    public bool RightMoveToLeft(int objIdx,bool callback)
    {
        //1.判定是否已经排到最左方
        //2.更新回调函数以致内部能够更新数据
        //3.设置该对象
        if (objIdx < 0 || objIdx >= mScorllObjs.Length)
        {
            //非法
            return false;
        }
        int realIdx = GetRealIdxByObjIdx(objIdx);
        // The previous block: with N=5, index 8 becomes 3; below 0 the widget stays.
        int testRealIdx = realIdx - mScorllObjs.Length;
        //无效索引
        if (testRealIdx < 0)
        {
            return false;
        }
        //激活
        mScorllObjs[objIdx].gameObject.SetActive(true);
       

        // One width plus gap before the leftmost centre.
        float minPos = GetMinLeft() - mScorllObjs[objIdx].width - mSeparationDistance;
        //放到左边
        Vector3 og = mScorllObjs[objIdx].transform.localPosition;
        og.x = minPos;
        mScorllObjs[objIdx].transform.localPosition = og;

        mObjStates[objIdx] = EScorllObjState.Left;

        //刷新mMultiNum以及对应显示
        if (objIdx == 0)
        {
            // N=5, mMultiNum 1: widget 3 Left showed 5+3-5 = 3, and after the decrement Right
            // gives 0+3 = 3.
            --mMultiNum;
            for (int i = 1; i < mObjStates.Length; ++i)
            {
                mObjStates[i] = EScorllObjState.Right;
            }
        }

        if (mOnItemUpdate != null && callback)
        {
            mOnItemUpdate(mScorllObjs[objIdx], testRealIdx);
        }
        return true;

    }

    //mScorllObjs整体向mdelta方向做弹性移动
    public void SpringLerp(float mdelta)
    {
        float deltaTime = RealTime.deltaTime;       //帧间隔时间
        float strength = 10f;                       //弹性强度
        Vector3 vTargetPos = Vector3.zero;            // 移动目标
        Vector3 vBeginPos = Vector3.zero;

        // The target is rebuilt from widget 0's current position on each call, so during the glide
        // the strip keeps easing toward a point mdelta ahead.
        vTargetPos = mScorllObjs[0].transform.localPosition;
        vTargetPos.x += mdelta;

        vBeginPos = NGUIMath.SpringLerp(mScorllObjs[0].transform.localPosition, vTargetPos, strength, deltaTime);
        // Only widget 0 is lerped; its step is applied to every widget so spacing is kept.
        float delta = vBeginPos.x - mScorllObjs[0].transform.localPosition.x;

        if (mCheckDragVaild != null)
        {
            delta = mCheckDragVaild(delta, this, out mIsUpdate);
        }

        //所有移动同样位置
        for (int i = 0; i < mScorllObjs.Length; ++i)
        {
            Vector3 og = mScorllObjs[i].transform.localPosition;
            og.x += delta;
            mScorllObjs[i].transform.localPosition = og;
        }
    }

    //拖动响应，该事件为scrollview控件所带回调
    public void OnDrag(Vector2 delta)
    {
        float mdelta = delta.x;

        // A drag starts the glide unless the validator turns it off.
        mIsUpdate = true;
        if (mCheckDragVaild != null)
        {
            mdelta = mCheckDragVaild(mdelta, this, out mIsUpdate);
        }

        //所有移动同样位置
        for (int i = 0; i < mScorllObjs.Length; ++i )
        {
            Vector3 og = mScorllObjs[i].transform.localPosition;
            og.x += mdelta;
            mScorllObjs[i].transform.localPosition = og;
        }

        // Kept so LateUpdate glides on in the last drag's direction.
        mDelta = mdelta;
        //移动超出范围处理
        AdjustPosition(mdelta, true);
        mTime = Time.time;
    }

    public void LateUpdate()
    {
        if(!mIsUpdate)
        {
            return;    
        }
        //释放的动画
        SpringLerp(mDelta);
        AdjustPosition(mDelta, true);

        // If the whole strip is past the screen's right edge, mDelta becomes -200 so the glide
        // pulls it back; this test uses Screen.width even when mViewWidget is set.
        if (GetMinLeft() > Screen.width / 2)
        {
            mDelta = -200;
            mTime = Time.time;
        }
        // Same pull-back for a strip entirely past the left screen edge.
        if (GetMaxRight() < -Screen.width / 2)
        {
            mDelta = 200;
            mTime = Time.time;
        }
        // A drag at t=1.0 with no bounce ends the glide at the first LateUpdate after t=1.25.
        if (Time.time - mTime > 0.25f)
        {
            mIsUpdate = false;
            mTime = Time.time;
        }
    }
}
