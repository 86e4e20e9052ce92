// Stands in for NGUI's UIWidget: colour, alpha, depth, size, pivot and corners of a UI element.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Material mMat;
	protected bool mChanged = true;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { if (mColor.a != value) { mColor.a = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; mChanged = true; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; mChanged = true; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
			mChanged = true;
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
			mChanged = true;
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	protected Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; mChanged = true; }
	}

	/// <summary>
	/// Setting mainTexture does nothing in this stub; NGUI's UIWidget throws
	/// NotImplementedException from that setter.
	/// </summary>
	public virtual Texture mainTexture
	{
		get { return mMat != null ? mMat.mainTexture : null; }
		set { }
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public void SetDirty() { mChanged = true; }

	/// <summary>
	/// Only the position is rounded here; NGUI's MakePixelPerfect also resets the local scale to 1
	/// on each axis, keeping its sign.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		transform.localPosition = pos;
	}

	protected override void OnAnchor()
	{
		Vector3[] c = localCorners;
		Vector3 pos = transform.localPosition;
		float lt = pos.x + c[0].x, rt = pos.x + c[2].x, bt = pos.y + c[0].y, tp = pos.y + c[2].y;
		lt = GetAnchorEdge(leftAnchor, true, lt);
		rt = GetAnchorEdge(rightAnchor, true, rt);
		bt = GetAnchorEdge(bottomAnchor, false, bt);
		tp = GetAnchorEdge(topAnchor, false, tp);
		Vector2 po = pivotOffset;
		mWidth = Mathf.Max(Mathf.RoundToInt(rt - lt), 2);
		mHeight = Mathf.Max(Mathf.RoundToInt(tp - bt), 2);
		transform.localPosition = new Vector3(Mathf.Lerp(lt, rt, po.x), Mathf.Lerp(bt, tp, po.y), pos.z);
		mChanged = true;
	}
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; mChanged = true; } }
	}
}
