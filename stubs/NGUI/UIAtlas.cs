// Stands in for NGUI's UIAtlas, UISpriteData, UIRoot, UIAnchor and UITextList.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x;
	public int y;
	public int width;
	public int height;
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;
	public int paddingLeft;
	public int paddingRight;
	public int paddingTop;
	public int paddingBottom;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] float mPixelSize = 1f;

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public float pixelSize
	{
		get { return mPixelSize; }
		set { mPixelSize = Mathf.Clamp(value, 0.25f, 4f); }
	}

	public bool premultipliedAlpha
	{
		get { return material != null && material.shader != null && material.shader.name.Contains("Premultiplied"); }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || mSprites == null) return null;
		foreach (UISpriteData sp in mSprites)
			if (sp != null && sp.name == name) return sp;
		return null;
	}
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	bool fixedSize { get { return scalingStyle != Scaling.PixelPerfect; } }

	public int activeHeight
	{
		get
		{
			if (fixedSize) return manualHeight;
			return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
		}
	}

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		if (fixedSize) return (float)manualHeight / height;
		if (height < minimumHeight) return (float)minimumHeight / height;
		if (height > maximumHeight) return (float)maximumHeight / height;
		return 1f;
	}

	// The height of the UI in its own units: the first root's, or the screen's when there is no root.
	internal static float GetActiveHeight()
	{
		return list.Count > 0 ? list[0].activeHeight : Screen.height;
	}

	// The width of the screen in UI units, at the root's height and the screen's aspect.
	public static float GetAjustWidth()
	{
		return GetActiveHeight() * Screen.width / Mathf.Max(1, Screen.height);
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public GameObject container;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	static readonly Vector2[] mSideRel =
	{
		new Vector2(0f, 0f), new Vector2(0f, 0.5f), new Vector2(0f, 1f), new Vector2(0.5f, 1f), new Vector2(1f, 1f),
		new Vector2(1f, 0.5f), new Vector2(1f, 0f), new Vector2(0.5f, 0f), new Vector2(0.5f, 0.5f),
	};

	void Update()
	{
		Vector2 rel = mSideRel[(int)side];
		Vector3 pos;
		UIRect rect = container != null ? container.GetComponent<UIRect>() : null;
		if (rect != null)
		{
			Vector3[] c = rect.worldCorners;
			pos = new Vector3(Mathf.Lerp(c[0].x, c[2].x, rel.x), Mathf.Lerp(c[0].y, c[2].y, rel.y), 0f);
			if (transform.parent != null) pos = transform.parent.InverseTransformPoint(pos);
		}
		else
		{
			float w = UIRoot.GetAjustWidth(), h = UIRoot.GetActiveHeight();
			pos = new Vector3((rel.x - 0.5f) * w, (rel.y - 0.5f) * h, 0f);
		}
		pos.x += relativeOffset.x * UIRoot.GetAjustWidth() + pixelOffset.x;
		pos.y += relativeOffset.y * UIRoot.GetActiveHeight() + pixelOffset.y;
		pos.z = transform.localPosition.z;
		transform.localPosition = pos;
		if (runOnlyOnce) enabled = false;
	}
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;

	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		while (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
