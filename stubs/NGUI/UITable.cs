// Stands in for NGUI's UITable and UIGrid: containers that place their active children in rows and columns.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction { Down, Up }

	public int columns;
	public Direction direction = Direction.Down;
	public bool hideInactive = true;
	public bool keepWithinPanel;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	protected UIPanel mPanel;
	protected bool mInitDone;
	protected bool mReposition;
	protected List<Transform> mChildren = new List<Transform>();

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	// The children to place, gathered (and sorted) again only after the list was emptied.
	public List<Transform> children
	{
		get
		{
			if (mChildren.Count == 0)
			{
				mChildren.AddRange(GetChildren(transform, hideInactive));
				Sort(mChildren);
			}
			return mChildren;
		}
	}

	// The children of parent in order (only the active ones when hideInactive); shared with UIGrid.
	internal static List<Transform> GetChildren(Transform parent, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || NGUITools.GetActive(t.gameObject)) list.Add(t);
		}
		return list;
	}

	/// <summary>
	/// Empty here, so children keep their sibling order; NGUI's UITable sorts them according to its
	/// sorting setting.
	/// </summary>
	protected virtual void Sort(List<Transform> list) { }

	protected virtual void Start()
	{
		Init();
		Reposition();
		enabled = false;
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	public virtual void Reposition()
	{
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		if (!mInitDone) Init();

		mReposition = false;
		mChildren.Clear();
		List<Transform> list = children;
		if (list.Count > 0) PlaceChildren(list);

		if (keepWithinPanel && mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(transform, true);
			UIScrollView sv = mPanel.GetComponent<UIScrollView>();
			if (sv != null) sv.UpdateScrollbars(true);
		}
		if (onReposition != null) onReposition();
	}

	// Each column is as wide as its widest cell and each row as tall as its tallest, plus padding on both sides.
	void PlaceChildren(List<Transform> list)
	{
		int cols = columns > 0 ? columns : list.Count;
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] cell = new Bounds[list.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];

		for (int i = 0; i < list.Count; ++i)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], !hideInactive);
			cell[i] = b;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
		}

		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
			{
				int i = r * cols + c;
				Bounds b = cell[i];
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x = x + padding.x + b.extents.x - b.center.x;
				if (direction == Direction.Down) pos.y = -(y + padding.y + b.extents.y) - b.center.y;
				else pos.y = y + padding.y + b.extents.y - b.center.y;
				t.localPosition = pos;
				x += colWidth[c] + padding.x * 2f;
			}
			y += rowHeight[r] + padding.y * 2f;
		}
	}
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool mReposition;
	bool mStarted;

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		mStarted = true;
		Reposition();
		enabled = false;
	}

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// Active children in order, one cell apart; a new line after maxPerLine cells.
	public void Reposition()
	{
		if (Application.isPlaying && !mStarted && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		mReposition = false;

		List<Transform> list = UITable.GetChildren(transform, hideInactive);

		for (int i = 0; i < list.Count; ++i)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int pos = maxPerLine > 0 ? i % maxPerLine : i;
			Transform t = list[i];
			float z = t.localPosition.z;
			// Cells always grow from the top-left here; NGUI's UIGrid also offsets them by its
			// pivot, which is top-left by default.
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * pos, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * pos, z);
		}
	}
}
