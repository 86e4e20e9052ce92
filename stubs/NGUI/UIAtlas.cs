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

	/// <summary>
	/// FixedSizeOnMobiles counts as fixed on every platform here, unlike NGUI's UIRoot, which
	/// treats it as PixelPerfect off mobile.
	/// </summary>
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
	public Vector2 pixelOffset = Vector2.zero;

	void Update()
	{
		// Only applies the pixel offset once, then disables itself, unlike NGUI's UIAnchor, which
		// places the object against a screen side or container.
		transform.localPosition = new Vector3(pixelOffset.x, pixelOffset.y, transform.localPosition.z);
		enabled = false;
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
