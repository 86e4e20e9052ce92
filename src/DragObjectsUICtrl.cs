/*
 * Lays out a row of UI widgets, shifts them together while dragging, and wraps an end widget to
 * the other side so the row can scroll endlessly. DragObjectsInit must run first: it sets min, the
 * count of active widgets, and every other method only touches objects[0..min).
 */
using UnityEngine;

public class DragObjectsUICtrl : MonoBehaviour
{
    public UIWidget[] objects;
    protected int mSeparationDistance = 0;

    private int min = 0;

    /// <summary>
    /// Centres a row of total span width on the parent origin. With width 600, object width 100 and
    /// separation 20, x is -250 for i = 0 and -130 for i = 1. The halving uses integer division.
    /// </summary>
    public void DragObjectsInit(int width, int separationDistance, int maxCnt)
    {
        min = (maxCnt < objects.Length) ? maxCnt : objects.Length;
        mSeparationDistance = separationDistance;
        for (int i = 0; i < min; i++)
        {
            Vector3 pos = objects[i].transform.localPosition;
            pos.x = -width / 2 + objects[i].width / 2 + (objects[i].width + separationDistance) * i;
            objects[i].transform.localPosition = pos;
            objects[i].gameObject.SetActive(true);
        }
        for (int i = min; i < objects.Length; i++)
        {
            objects[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the index of the rightmost active widget; ties keep the earlier index.
    /// </summary>
    public int GetMaxRightIndex()
    {
        int index = 0;
        for (int i = 0; i < min; i++)
        {
            if ((objects[i].transform.localPosition.x > objects[index].transform.localPosition.x))
            {
                index = i;
            }
        }
        return index;
    }

    public float GetMaxRight()
    {
        // Seeded from objects[0], so the method expects at least one widget in the array.
        float x = objects[0].transform.localPosition.x;
        for (int i = 0; i < min; i++)
        {
            if (objects[i].transform.localPosition.x > x)
            {
                x = objects[i].transform.localPosition.x;
            }
        }
        return x;
    }

    public int GetMinLeftIndex()
    {
        int index = 0;
        for (int i = 0; i < min; i++)
        {
            if ((objects[i].transform.localPosition.x < objects[index].transform.localPosition.x))
            {
                index = i;
            }
        }
        return index;
    }

    public float GetMinLeft()
    {
        float x = objects[0].transform.localPosition.x;
        for (int i = 0; i < min; i++)
        {
            if (objects[i].transform.localPosition.x < x)
            {
                x = objects[i].transform.localPosition.x;
            }
        }
        return x;
    }

    /// <summary>
    /// Moves one widget to just past the current rightmost one, one width plus one gap away. It
    /// returns false for indexes outside the active range.
    /// </summary>
    public bool LeftMoveToRight(int index)
    {
        if (index < 0 || index >= min)
            return false;

        var x = GetMaxRight() + objects[index].width + mSeparationDistance;
        Vector3 pos = objects[index].transform.localPosition;
        pos.x = x;
        objects[index].transform.localPosition = pos;
        return true;
    }

    /// <summary>
    /// Mirror of LeftMoveToRight: moves the widget to one width plus one gap left of the current
    /// leftmost.
    /// </summary>
    public bool RightMoveToLeft(int index)
    {
        if (index < 0 || index >= min)
            return false;

        var x = GetMinLeft() - objects[index].width - mSeparationDistance;
        Vector3 pos = objects[index].transform.localPosition;
        pos.x = x;
        objects[index].transform.localPosition = pos;
        return true;
    }

    public void OnDrag(float delta)
    {
        for (int i = 0; i < min; i++)
        {
            Vector3 pos = objects[i].transform.localPosition;
            pos.x += delta;
            objects[i].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Eases every active widget toward its current x plus mdelta, with strength 10 over the
    /// frame's real delta time. Each call covers only part of the distance, so callers repeat it
    /// over several frames.
    /// </summary>
    public void SpringLerp(float mdelta)
    {
        float delta = RealTime.deltaTime;
        float strength = 10f;

        Vector3 curSituation = Vector3.zero;
        Vector3 nextSituation = Vector3.zero;

        for (int i = 0; i < min; i++)
        {
            curSituation = objects[i].transform.localPosition;
            curSituation.x += mdelta;

            nextSituation = NGUIMath.SpringLerp(objects[i].transform.localPosition, curSituation, strength, delta);
            objects[i].transform.localPosition = nextSituation;
        }
    }
}
