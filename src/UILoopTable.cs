/*
 * An NGUI table that rotates its children to form a looping strip. Each Reposition first runs
 * Sort, which moves one child from the end to the front or from the front to the end depending on
 * center, then updates center and dir. RepositionVariableSize lays the children out from the
 * current position of an existing child rather than from zero. As a result, rotated items continue
 * the strip from where it already sits.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILoopTable : UITable
{
	public Direction dir;
	/// <summary>
	/// Starting at -1 means the first Sort with four or more children takes the "begin" branch and
	/// raises center to 0.
	/// </summary>
	public int center = -1;
	
	protected override void Sort (List<Transform> list)
	{
		// With fewer than four children no rotation happens, and center and dir keep their values.
		if(list.Count < 4)
		{
			return;
		}
		
		//-- Shift items from begin to end --
		if(center <= 1)
		{
			// Example with 5 children and center 1: the last child moves to index 0, center
			// becomes 2 and dir becomes Down. With center 3, which is at least 5 - 2, the first
			// child moves to the end and center becomes 2.
			var tran = list[list.Count-1];
			list.Remove(tran);
			list.Insert(0, tran);
			
			center++;
			dir = Direction.Down;
		}
		
		//-- Shift items from end to begin --
		else if(center >= list.Count - 2)
		{
			var tran = list[0];
			list.Remove(tran);
			list.Insert(list.Count, tran);
			
			center--;
			dir = Direction.Up;
		}
	}
	
	
	[ContextMenu("Execute")]
	public override void Reposition ()
	{
		// While playing, before initialisation, an active table only flags a pending reposition
		// and returns.
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		
		if (!mInitDone) Init();
		
		mReposition = false;
		Transform myTrans = transform;
		
		Sort(mChildren);

		List<Transform> children = this.children;

		if (children.Count > 0) RepositionVariableSize(children);

		if (keepWithinPanel && mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(myTrans, true);
			var sv = mPanel.GetComponent<UIScrollView>();
			if (sv != null) sv.UpdateScrollbars(true);
		}

		if (onReposition != null) onReposition();
	}
	
	/// <summary>
	/// Recalculate the position of all elements within the table, sizing by their own bounds.
	/// </summary>
	
	protected void RepositionVariableSize (List<Transform> children)
	{
		float x = 0f;
		float y = 0f;

		// Despite the names, columnCount counts rows and rowCount counts items per row. With
		// columns 0 and 5 children this gives 1 and 5, so every bounds entry lies in row 0.
		int columnCount = columns > 0 ? children.Count / columns + 1 : 1;
		int rowCount = columns > 0 ? columns : children.Count;

		Bounds[,] bounds = new Bounds[columnCount, rowCount];
		Bounds[] boundsRow = new Bounds[rowCount];
		Bounds[] boundsCol = new Bounds[columnCount];

		int x0 = 0;
		int y0 = 0;
		
		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			Vector3 scale = Vector3.one;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);

			bounds[y0, x0] = b;
			boundsRow[x0].Encapsulate(b);
			boundsCol[y0].Encapsulate(b);

			if (++x0 >= columns && columns > 0)
			{
				x0 = 0;
				++y0;
			}
		}
		
		x0 = 0;
		y0 = 0;
		// After a Down shift the new first child still sits at its old far-end position, so the
		// start is computed back from the second child instead. Example: the second child at x
		// 300, both children with extents 50, padding 10: 300 - 50 - 10 = 240, then 240 - (100 +
		// 20) = 120.
		if(dir == Direction.Down && children.Count > 1 && rowCount > 1)
		{
			x = children[1].transform.localPosition.x - bounds[0,1].extents.x - padding.x;
			x -= bounds[0,0].extents.x*2 + padding.x*2;
		}
		else
		{
			// Otherwise the strip starts at the first child's left edge minus padding, keeping
			// that child where it is.
			x = children[0].transform.localPosition.x - bounds[0,0].extents.x - padding.x;
		}

		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Bounds b = bounds[y0, x0];
			Bounds br = boundsRow[x0];
			Bounds bc = boundsCol[y0];

			Vector3 pos = t.localPosition;

			pos.x = x + b.extents.x - b.center.x;
			pos.x += (b.min.x - br.min.x) + padding.x;

			// Vertical placement follows UITable's own direction field, not dir, which only
			// affects the start x above.
			if (direction == Direction.Down)
			{
				pos.y = -y - b.extents.y - b.center.y;
				pos.y += ((b.max.y - b.min.y) - (bc.max.y - bc.min.y)) * 0.5f - padding.y;
			}
			else
			{
				pos.y = y + (b.extents.y - b.center.y);
				pos.y -= ((b.max.y - b.min.y) - (bc.max.y - bc.min.y)) * 0.5f - padding.y;
			}
			
			// Each step advances x by the column's width plus twice the padding. In the example
			// above, the first child lands at 180, x moves to 240, and the second child lands back
			// at 300.
			x += br.max.x - br.min.x + padding.x* 2;

			t.localPosition = pos;

			// The x reset to 0 here applies only when columns is positive; a new row starts at 0,
			// not at the looped start offset.
			if (++x0 >= columns && columns > 0)
			{
				x0 = 0;
				++y0;
				x = 0f;
				y += bc.size.y + padding.y * 2;
			}
		}
	}
}
