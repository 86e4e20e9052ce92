/*
 * Wraps an NGUI scroll view and table. When optimize is set, each clip move activates only the
 * children near the visible window. The window is worked out from the panel clip offset and the
 * prefab item size plus twice the table padding. Awake caches the panel and the table transform
 * before Start subscribes to clip moves. ResetPosition runs the scroll reset coroutine at once. If
 * the view is inactive, it sets a flag that OnEnable consumes.
 */
using UnityEngine;

public class ListController : MonoBehaviour
{
    public UIScrollView scrollView;
    public UITable table;
    public UIScrollBar scrollBar;

    public GameObject prefab_Item;
    private UIPanel panel;

    public bool optimize = false;

    //是否打开缓冲高度
    bool needResetPosition = false;

    /// <summary>
    /// Visible items plus one spare row, times the column count, with 0 columns counted as 1. A
    /// view 600 high, items 100 high and padding 10 give a 120 stride, so ceil(5) + 1 = 6 rows, or
    /// 12 items with 2 columns.
    /// </summary>
    public int ViewItemNum { get { return 

                ((int)scrollView.movement == (int)UIScrollView.Movement.Horizontal ? 
                (Mathf.FloorToInt(Mathf.Ceil(panel.GetViewSize().x / ((prefab_Item.GetComponent<UIWidget>().localSize.x + table.padding.x * 2f)))) + 1) * (table.columns == 0 ? 1 : table.columns)
                : (Mathf.FloorToInt(Mathf.Ceil(panel.GetViewSize().y / ((prefab_Item.GetComponent<UIWidget>().localSize.y + table.padding.y * 2f)))) + 1) * (table.columns == 0 ? 1 : table.columns)); } }
    
    
    public int ItemCount { get { return table.transform.childCount; } }
    //开始的位置
    private int FirstItemIndex
    {
        get
        {
            if ((int)scrollView.movement == (int)UIScrollView.Movement.Horizontal)
            {
                // Whole rows scrolled past, times columns. With a 250 offset, a 120 stride and 2
                // columns the result is 2 * 2 = 4.
                return Mathf.FloorToInt(Mathf.Abs(panel.clipOffset.x) / (prefab_Item.GetComponent<UIWidget>().localSize.x + table.padding.x * 2f)) * (table.columns == 0 ? 1 : table.columns);
            }
            else
            {
                return Mathf.FloorToInt(Mathf.Abs(panel.clipOffset.y) / (prefab_Item.GetComponent<UIWidget>().localSize.y + table.padding.y * 2f)) * (table.columns == 0 ? 1 : table.columns);
            }
        }
    }

    protected virtual void Start()
    {
        if (optimize)
        {
            // Keeping hideInactive off makes the table still lay out the children this class
            // deactivates, so item positions do not shift while scrolling.
            table.hideInactive = false;
            panel.onClipMove += ListController_Panel_OnClipMove;
        }
    }



    protected virtual void Awake()
    {
        panel = scrollView.GetComponent<UIPanel>();
        trans = table.transform;
    }

    void OnEnable()
    {
        //如果打开了缓冲高度
        if (needResetPosition)
        {
            needResetPosition = false;
            StartCoroutine(UIListAssist.ResetPosition(scrollView));
        }
    }


    public void ResetPosition()
    {
        if (!NGUITools.GetActive(scrollView))
        {
            needResetPosition = true;
        }
        else
        {
            StartCoroutine(UIListAssist.ResetPosition(scrollView));
        }
    }

    Transform trans;


    private void ListController_Panel_OnClipMove(UIPanel panel)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            // Keeps items from one window before the first visible index up to two windows after
            // it. With first 4 and window 12, indices 0 to 27 stay active.
            bool isActive = i >= FirstItemIndex - ViewItemNum && i < FirstItemIndex + ViewItemNum * 2;
            NGUITools.SetActive(trans.GetChild(i).gameObject, isActive);
        }
    }

}
