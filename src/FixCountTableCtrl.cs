/*
 * Arranges the transform's children row by row into a fixed columnCnt by rowCnt grid that fills
 * the widget, centring each child in its cell. Layout runs once on the first Update after
 * enabling.
 */
using UnityEngine;

public class FixCountTableCtrl : MonoBehaviour
{
	public UIWidget widget;
	public float itemWidth;
	public float itemHeight;
	public int columnCnt;
	public int rowCnt;
	public float itemAjustX;
	public float itemAjustY;
	private float spaceWidth;
	private float spaceHeight;
	bool mNeedUpdate = false;

	void OnEnable()
	{
		mNeedUpdate = true;
	}

	void Update()
	{
		if (mNeedUpdate)
		{
			UpdateLayout();
			mNeedUpdate = false;
		}
	}

	[ContextMenu("Execute")]
	public void UpdateLayout()
	{
		// Leftover width is split evenly per column; e.g. width 400, itemWidth 80, 4 columns gives
		// 20.
		spaceWidth = (widget.width - itemWidth * columnCnt) / columnCnt;
		spaceHeight = (widget.height - itemHeight * rowCnt) / rowCnt;
		int curRow = 0;//当前行
		int curColumn = 0;//当前列
		for (int i = 0; i < transform.childCount; i++)
		{
			Vector2 pos = GetPos(curColumn, curRow);
			Transform t = transform.GetChild(i);
			t.localPosition = new Vector3(pos.x, pos.y, t.localPosition.z);

			curColumn++;
			// Children beyond rowCnt rows are still placed, below the widget.
			if (curColumn >= columnCnt)
			{
				curRow++;
				curColumn = 0;
			}
		}
	}

	private Vector2 GetPos(int column, int row)
	{
		// Cell centre is (column+0.5) times (itemWidth+spaceWidth) from the widget's left corner.
		float x = widget.localCorners[0].x + (column + 0.5f) * itemWidth + (column + 0.5f) * spaceWidth;
		float y = widget.localCorners[1].y - (row + 0.5f) * itemHeight - (row + 0.5f) * spaceHeight;
		return new Vector2(x + itemAjustX, y + itemAjustY);
	}
}
