// Stands in for NGUI's UIPanel, UIDrawCall and UIGeometry: clipping region, depth, and the geometry buffers.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public OnClippingMoved onClipMove;

	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] int mDepth;
	[SerializeField] float mAlpha = 1f;

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	public int depth
	{
		get { return mDepth; }
		// Only stores the value; NGUI's UIPanel also re-sorts its panel list when the depth
		// changes.
		set { mDepth = value; }
	}

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public float width { get { return GetViewSize().x; } }

	public float height { get { return GetViewSize().y; } }

	// The visible area in UI units: the clip region less its soft edges, or the whole screen.
	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None)
		{
			Vector2 size = new Vector2(mClipRange.z, mClipRange.w);
			if (mClipping == Clipping.SoftClip) size -= mClipSoftness * 2f;
			return size;
		}
		return new Vector2(UIRoot.GetAjustWidth(), UIRoot.GetActiveHeight());
	}

	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public bool IsVisible(Vector3 worldPos)
	{
		if (mAlpha < 0.001f) return false;
		if (mClipping == Clipping.None || mClipping == Clipping.ConstrainButDontClip) return true;
		Vector3 p = transform.InverseTransformPoint(worldPos);
		Vector4 r = finalClipRegion;
		return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
	}

	// How far the content box must move to sit inside the clip region (or to its top-left when larger).
	Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 r = finalClipRegion;
		float cx0 = r.x - r.z * 0.5f, cx1 = r.x + r.z * 0.5f;
		float cy0 = r.y - r.w * 0.5f, cy1 = r.y + r.w * 0.5f;
		Vector3 off = Vector3.zero;
		if (max.x - min.x > cx1 - cx0) off.x = cx0 - min.x;
		else if (min.x < cx0) off.x = cx0 - min.x;
		else if (max.x > cx1) off.x = cx1 - max.x;
		if (max.y - min.y > cy1 - cy0) off.y = cy1 - max.y;
		else if (max.y > cy1) off.y = cy1 - max.y;
		else if (min.y < cy0) off.y = cy0 - min.y;
		return off;
	}

	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target, false);
		Vector3 off = CalculateConstrainOffset(b.min, b.max);
		if (off.sqrMagnitude <= 0f) return false;
		// immediate is ignored and the target always moves at once; NGUI's UIPanel springs it
		// there when immediate is false.
		target.localPosition += off;
		return true;
	}
}

public class UIDrawCall : MonoBehaviour
{
	[SerializeField] int mRenderQueue = 3000;

	public int renderQueue
	{
		get { return mRenderQueue; }
		set { mRenderQueue = value; }
	}
}

public class UIGeometry
{
	public BetterList<Vector3> verts = new BetterList<Vector3>();
	public BetterList<Vector2> uvs = new BetterList<Vector2>();
	public BetterList<Color32> cols = new BetterList<Color32>();

	BetterList<Vector3> mRtpVerts = new BetterList<Vector3>();

	public bool hasVertices { get { return verts.size > 0; } }

	public void Clear()
	{
		verts.Clear();
		uvs.Clear();
		cols.Clear();
		mRtpVerts.Clear();
	}

	public void ApplyTransform(Matrix4x4 widgetToPanel)
	{
		mRtpVerts.Clear();
		for (int i = 0; i < verts.size; ++i) mRtpVerts.Add(widgetToPanel.MultiplyPoint3x4(verts[i]));
	}

	public void WriteToBuffers(BetterList<Vector3> v, BetterList<Vector2> u, BetterList<Color32> c, BetterList<Vector3> n, BetterList<Vector4> t)
	{
		// n and t are left untouched here; NGUI's UIGeometry also appends normals and tangents
		// when those lists are given.
		for (int i = 0; i < mRtpVerts.size; ++i)
		{
			v.Add(mRtpVerts[i]);
			u.Add(uvs[i]);
			c.Add(cols[i]);
		}
	}
}
