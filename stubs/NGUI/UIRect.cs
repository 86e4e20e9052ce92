// Stands in for NGUI's UIRect: the base of widgets and panels, with its four anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public UIRect rect;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }
	public abstract Vector3[] localCorners { get; }
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public Transform cachedTransform { get { return transform; } }

	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			return t != null ? NGUITools.FindInParents<UIRect>(t.gameObject) : null;
		}
	}

	public bool isAnchored
	{
		get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; }
	}

	public void SetAnchor(GameObject go)
	{
		SetAnchor(go, 0, 0, 0, 0);
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
		ResetAnchors();
	}

	public void ResetAnchors()
	{
		leftAnchor.rect = leftAnchor.target ? leftAnchor.target.GetComponent<UIRect>() : null;
		rightAnchor.rect = rightAnchor.target ? rightAnchor.target.GetComponent<UIRect>() : null;
		bottomAnchor.rect = bottomAnchor.target ? bottomAnchor.target.GetComponent<UIRect>() : null;
		topAnchor.rect = topAnchor.target ? topAnchor.target.GetComponent<UIRect>() : null;
		UpdateAnchors();
	}

	public void UpdateAnchors()
	{
		if (isAnchored) OnAnchor();
	}

	/// <summary>
	/// Empty here, so anchors move nothing unless a subclass overrides it; in NGUI's UIRect it is
	/// abstract.
	/// </summary>
	protected virtual void OnAnchor() { }

	// The anchored edge in the parent's space: the target's edge (by relative) plus the absolute offset.
	protected float GetAnchorEdge(AnchorPoint ap, bool horizontal, float current)
	{
		if (ap.target == null) return current;
		Vector3[] c = ap.rect != null ? ap.rect.worldCorners : null;
		Transform p = transform.parent;
		Vector3 lo, hi;
		if (c != null)
		{
			lo = c[0];
			hi = c[2];
		}
		else
		{
			lo = hi = ap.target.position;
		}
		if (p != null)
		{
			lo = p.InverseTransformPoint(lo);
			hi = p.InverseTransformPoint(hi);
		}
		float a = horizontal ? lo.x : lo.y;
		float b = horizontal ? hi.x : hi.y;
		return Mathf.Lerp(a, b, ap.relative) + ap.absolute;
	}

	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable) ResetAnchors();
	}

	protected virtual void Start()
	{
		// OnUpdate anchors are set only once here, as there is no Update; NGUI's UIRect
		// recalculates them every frame.
		if (updateAnchors != AnchorUpdate.OnEnable) ResetAnchors();
	}
}
