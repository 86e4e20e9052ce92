// Stands in for the NGUI infinite-list add-on's InfiniteListPopulator: a window of pooled rows over a data source.
using System.Collections.Generic;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
	public delegate void ItemDataHandler(Transform item, int dataIndex);
	public delegate void ItemDeleteHandler(int dataIndex);
	public delegate void ItemClickedHandler(int itemDataIndex);

	public event ItemClickedHandler InfiniteItemIsClickedEvent;

	public Transform itemPrefab;
	public UITable table;
	public UIScrollView draggablePanel;
	public float itemHeight = 100f;
	public int extraRows = 2;

	// Each row's position is its slot's top, moved down by half the row's height when m_bFirstItemBottom is set; row heights come from the rows themselves when m_bSelfCaculateItemHeight is set.
	public bool m_bFirstItemBottom;
	public bool m_bSelfCaculateItemHeight;
	public ItemDeleteHandler _ProcessDeleteItem;

	ItemDataHandler mFill;
	int mDataCount;
	int mFirst;
	readonly List<InfiniteItemBehavior> mPool = new List<InfiniteItemBehavior>();
	UIPanel mPanel;
	float mBaseOffset;

	Transform container { get { return table != null ? table.transform : transform; } }

	// How many rows the view shows at once: the clip height over the row height, plus a few spare.
	int windowSize
	{
		get
		{
			if (mPanel == null && draggablePanel != null) mPanel = draggablePanel.panel;
			float view = mPanel != null ? mPanel.GetViewSize().y : UIRoot.GetActiveHeight();
			return Mathf.Max(1, Mathf.CeilToInt(view / Mathf.Max(1f, itemHeight)) + extraRows);
		}
	}

	public void BindDataSource(int dataCount, ItemDataHandler fill)
	{
		mFill = fill;
		mDataCount = Mathf.Max(0, dataCount);
		mFirst = 0;
		if (draggablePanel != null)
		{
			mPanel = draggablePanel.panel;
			if (mPanel != null)
			{
				mBaseOffset = mPanel.clipOffset.y;
				mPanel.onClipMove -= OnClipMove;
				mPanel.onClipMove += OnClipMove;
			}
		}
		Refresh();
	}

	// Data was added (the count is the new total); the view goes back to the first row.
	public void AddItemData(int dataCount)
	{
		mDataCount = Mathf.Max(0, dataCount);
		mFirst = 0;
		Refresh();
	}

	// Data was appended (the count is the new total); the view moves to show the last rows.
	public void AddItemDataLast(int dataCount)
	{
		mDataCount = Mathf.Max(0, dataCount);
		mFirst = Mathf.Max(0, mDataCount - windowSize);
		Refresh();
	}

	public void DeleteItemByIdx(int dataIndex)
	{
		if (dataIndex < 0 || dataIndex >= mDataCount) return;
		if (_ProcessDeleteItem != null) _ProcessDeleteItem(dataIndex);
		--mDataCount;
		mFirst = Mathf.Clamp(mFirst, 0, Mathf.Max(0, mDataCount - windowSize));
		Refresh();
	}

	public Transform FindItemByDataIdx(int dataIndex)
	{
		foreach (InfiniteItemBehavior item in mPool)
			if (item != null && item.gameObject.activeSelf && item.itemDataIndex == dataIndex) return item.transform;
		return null;
	}

	public int GetCurViewFirstDataID()
	{
		return mDataCount > 0 ? mFirst : -1;
	}

	public int GetCurViewLastDataID()
	{
		return mDataCount > 0 ? Mathf.Min(mDataCount, mFirst + windowSize) - 1 : -1;
	}

	internal void itemIsClicked(int itemDataIndex)
	{
		if (InfiniteItemIsClickedEvent != null) InfiniteItemIsClickedEvent(itemDataIndex);
	}

	// Scrolling down lowers the clip offset; every row height scrolled moves the window by one row.
	void OnClipMove(UIPanel panel)
	{
		if (m_bSelfCaculateItemHeight) return;
		int first = Mathf.Clamp(Mathf.FloorToInt((mBaseOffset - panel.clipOffset.y) / Mathf.Max(1f, itemHeight)), 0, Mathf.Max(0, mDataCount - windowSize));
		if (first == mFirst) return;
		mFirst = first;
		Refresh();
	}

	// Binds rows mFirst.. of the data to the pool, top to bottom, and hides the rows left over.
	void Refresh()
	{
		int count = Mathf.Min(windowSize, mDataCount - mFirst);
		float y = 0f;
		for (int i = 0; i < Mathf.Max(count, mPool.Count); ++i)
		{
			if (i >= count)
			{
				if (mPool[i] != null) mPool[i].gameObject.SetActive(false);
				continue;
			}
			InfiniteItemBehavior item = i < mPool.Count ? mPool[i] : null;
			if (item == null)
			{
				item = CreateItem(i);
				if (item == null) return;
			}
			item.gameObject.SetActive(true);
			item.itemNumber = i;
			item.itemDataIndex = mFirst + i;
			if (mFill != null) mFill(item.transform, item.itemDataIndex);

			float h = m_bSelfCaculateItemHeight && item.m_ItemHeight > 0f ? item.m_ItemHeight : itemHeight;
			float top = -(mFirst * itemHeight) - y;
			item.transform.localPosition = new Vector3(0f, m_bFirstItemBottom ? top - h * 0.5f : top, 0f);
			y += h;
		}
	}

	InfiniteItemBehavior CreateItem(int number)
	{
		if (itemPrefab == null) return null;
		GameObject go = NGUITools.AddChild(container.gameObject, itemPrefab.gameObject);
		go.name = "Item" + number;
		InfiniteItemBehavior item = go.GetComponent<InfiniteItemBehavior>();
		if (item == null) item = go.AddComponent<InfiniteItemBehavior>();
		item.listPopulator = this;
		if (number < mPool.Count) mPool[number] = item;
		else mPool.Add(item);
		return item;
	}
}
