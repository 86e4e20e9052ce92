/*
 * Arranges the children of a horizontal loop table as a carousel. Each time the panel clip moves,
 * UpdateList gives every child a widget depth and a scale based on its horizontal distance from
 * the view centre. The nearest item therefore draws on top and at full size. Center is recomputed
 * on each read by scanning all children for the smallest distance.
 */
using UnityEngine;

public class CoolEffectList : MonoBehaviour {
    public const int BaseDepth = 10;
    public const int ViewableCount = 1;
    private const int ScaleBaseNum = 1000;

    public UIPanel panel;
    public UIScrollView scrollview;
    public UILoopTable table;

    public UICenterOnChild centerOnChild;

    private int Center
    {
        get
        {
            // Returns -1 when the table has no children. Otherwise it returns the index of the
            // child whose x plus the scroll view's x is closest to zero, with the earlier index
            // winning ties.
            int center = -1;
            float cloesetDistance = int.MaxValue;

            for (int i = 0; i < table.children.Count; i++)
            {
                float distance = Mathf.Abs(table.children[i].transform.localPosition.x + scrollview.transform.localPosition.x);

                if (distance < cloesetDistance)
                {
                    cloesetDistance = distance;
                    center = i;
                }
            }
            return center;
        }
    }

	// Use this for initialization
	void Start () {

        panel.onClipMove += CoolEffectList_Panel_onClipMove;

        UpdateList();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void UpdateList()
    {
        // 强制先reposition 下
        if (table.children.Count >= 4)
        {
            // With four or more children, when the centred item is within one slot of the start or
            // two of the end, the centre index goes to the loop table and it repositions. Center
            // is re-scanned for each use here.
            if (Center <= ViewableCount || Center >= table.children.Count - 2)
            {
                table.center = Center;
                table.Reposition();
            }
        }

        // 修改深度
        for (int i = 0; i < table.children.Count; i++)
        {
            // The centred item gets depth 10. An item two slots away gets 8, so depth falls with
            // distance.
            table.children[i].GetComponent<UIWidget>().depth = BaseDepth - Mathf.Abs(Center - i);

            // 缩放
            Transform t = table.children[i].transform;

            float distance = Mathf.Abs(t.localPosition.x + scrollview.transform.localPosition.x);
            

            // Scale shrinks linearly, reaching zero at 1000 units off centre. An item 250 units
            // away is drawn at 0.75.
            t.localScale = Vector3.one * (1.0f - distance / ScaleBaseNum);
        }

    }

    private void CoolEffectList_Panel_onClipMove(UIPanel panel)
    {
        UpdateList();
    }
}
