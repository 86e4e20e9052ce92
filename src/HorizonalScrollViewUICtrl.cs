/*
 * Drives a horizontally dragged strip made of one or more DragObjectsUICtrl groups that all move
 * together. OnDrag passes each drag delta to every group, then AdjustPosition recycles widgets
 * that have fully left one side by calling LeftMoveToRight or RightMoveToLeft on all groups with
 * an index taken from group 0. LateUpdate keeps calling SpringLerp and AdjustPosition with the
 * last delta until 0.25 s pass with no new drag or push, and replaces the delta with ±200 when all
 * content has moved past half the screen width. Init must run before dragging, and dragsObjects
 * must hold at least one group.
 */
using UnityEngine;


/* 需要在此组件的同级目录下，挂DragObjectsUICtrl组件 */
public class HorizonalScrollViewUICtrl : MonoBehaviour
{
    /* 以这个为屏幕宽 */
    public UIWidget target;
    /* 拖动物体的数组 */
    public DragObjectsUICtrl[] dragsObjects;
    /// <summary>
    /// Last horizontal drag delta. LateUpdate reuses it for SpringLerp and to pick AdjustPosition's
    /// direction, and overwrites it with ±200 when the content leaves the screen.
    /// </summary>
    protected float mdelta;
    // 速度时间        
    protected float time;
    /// <summary>
    /// True while LateUpdate should keep animating; OnDrag sets it, and LateUpdate clears it 0.25 s
    /// after the last stamp of time.
    /// </summary>
    protected bool bUpdate;
    /* 以target物体为屏幕宽的情况下，左右两侧空白处，可拖动长度，键值越高，代表能拖动的距离越长 */
    public int separationDistance = (int)30;
    void Start()
    {
        // Nothing animates until the first drag.
        bUpdate = false;
    }
    public virtual void Init(int maxCnt)
    {
        // Falls back to the screen width when no target widget is set.
        int wH = Screen.width;
        if (null != target)
        {
            wH = target.width;
        }
        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            dragsObjects[i].DragObjectsInit(wH, separationDistance, maxCnt);
            // Each later group gets a smaller count: with 2 groups and maxCnt 10, group 0 gets 10
            // and group 1 gets 8.
            maxCnt -= dragsObjects.Length;
        }
    }

    /// <summary>
    /// 获取最右侧的物品位置的右边缘X值
    /// </summary>
    /// <returns></returns>
    protected float GetMaxRight()
    {
        // Seeding from group 0 requires a non-empty array; the loop then compares group 0 with
        // itself, which doesn't change the result.
        float maxRight = dragsObjects[0].GetMaxRight();

        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            if (dragsObjects[i].GetMaxRight() > maxRight)
            {
                maxRight = dragsObjects[i].GetMaxRight();
            }
        }

        return maxRight;
    }

    /// <summary>
    /// 获取最左侧的物品位置的左边缘X值
    /// </summary>
    /// <returns></returns>
    protected float GetMinLeft()
    {
        float minLeft = dragsObjects[0].GetMinLeft();

        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            if (dragsObjects[i].GetMinLeft() < minLeft)
            {
                minLeft = dragsObjects[i].GetMinLeft();
            }
        }

        return minLeft;
    }
    /// <summary>
    /// 左侧已经移出屏幕的物体，在向右侧移动
    /// </summary>
    /// <param name="index">最左侧的物体的索引</param>
    /// <returns>true:移动成功;false:移动失败</returns>
    public virtual bool LeftMoveToRight(int index)
    {
        bool res = true;
        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            // The call comes before "&& res" so every group still moves after one fails; the
            // result is true only if all succeed.
            res = dragsObjects[i].LeftMoveToRight(index) && res;
        }
        return res;
    }

    /// <summary>
    /// 右侧已经移出屏幕的物体，在向左侧移动
    /// </summary>
    /// <param name="index">最右侧的物体的索引</param>
    /// <returns>true:移动成功;false:移动失败</returns>
    public virtual bool RightMoveToLeft(int index)
    {
        bool res = true;
        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            res = dragsObjects[i].RightMoveToLeft(index) && res;
        }
        return res;
    }

    public void OnDrag(Vector2 delta)
    {
        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            dragsObjects[i].OnDrag(delta.x);
        }
        mdelta = delta.x;
        AdjustPosition(mdelta);
        bUpdate = true;
        // Stamps the drag so LateUpdate keeps running for 0.25 s after it.
        time = Time.time;
    }

    public void LateUpdate()
    {
        if (!bUpdate)
        {
            return;
        }
        for (int i = 0; i < dragsObjects.Length; ++i)
        {
            dragsObjects[i].SpringLerp(mdelta);
        }
        AdjustPosition(mdelta);
        // The bounds use Screen.width with integer division, not target.width.
        if (GetMinLeft() > Screen.width / 2)
        {
            mdelta = -200;
            time = Time.time;
        }
        if (GetMaxRight() < -Screen.width / 2)
        {
            mdelta = 200;
            time = Time.time;
        }
        if (Time.time - time > 0.25f)
        {
            bUpdate = false;
            time = Time.time;
        }
    }

    protected void AdjustPosition(float delta)
    {
        int wH = Screen.width;
        if (null != target)
        {
            wH = target.width;
        }
        if (delta < 0) 
        {
            // Only group 0's leftmost widget is tested; its index is applied to every group.
            int index = dragsObjects[0].GetMinLeftIndex();
            UIWidget leftWidget = dragsObjects[0].objects[index];
            bool result = true;
            // Loops while the widget's right edge is left of -wH/2. With wH 720, width 100 and x
            // -420: -420+50+360 = -10 < 0, so it moves. The loop stops when a move fails or the
            // next widget is still visible.
            while (leftWidget.transform.localPosition.x + leftWidget.width / 2f + wH / 2f < 0 && result)
            {
                result = LeftMoveToRight(index);
                
                index++;
                if (index >= dragsObjects[0].objects.Length)
                    index = 0;
                leftWidget = dragsObjects[0].objects[index];
            }
        }

        if (delta > 0) 
        {
            int index = dragsObjects[0].GetMaxRightIndex();
            UIWidget rightWidget = dragsObjects[0].objects[index];
            bool result = true;
            // Mirror test: the widget's left edge is right of +wH/2.
            while (rightWidget.transform.localPosition.x - rightWidget.width / 2f - wH / 2f > 0 && result)
            {
                result = RightMoveToLeft(index);
                index--;
                if (index < 0)
                    index = dragsObjects[0].objects.Length - 1;
                rightWidget = dragsObjects[0].objects[index];
            }
        }
        
    }
}
