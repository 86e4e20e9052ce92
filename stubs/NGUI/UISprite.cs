// Stands in for NGUI's UISprite, UITexture and UILabel: the drawn widgets (sprite name, texture, text).
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; mChanged = true; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	public override Texture mainTexture
	{
		get { Material m = material; return m != null ? m.mainTexture : null; }
		set { }
	}

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null;
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		float ps = mAtlas.pixelSize;
		// Keeps odd sizes; NGUI's UISprite rounds an odd width or height up to the next even
		// number.
		mWidth = Mathf.Max(Mathf.RoundToInt(ps * (sp.width + sp.paddingLeft + sp.paddingRight)), 2);
		mHeight = Mathf.Max(Mathf.RoundToInt(ps * (sp.height + sp.paddingTop + sp.paddingBottom)), 2);
		mChanged = true;
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : base.mainTexture; }
		set { if (mTexture != value) { mTexture = value; mChanged = true; } }
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex == null) return;
		// Uses the texture size as it is; NGUI's UITexture also scales it by its UV rect and
		// rounds odd sizes up to even.
		mWidth = Mathf.Max(tex.width, 2);
		mHeight = Mathf.Max(tex.height, 2);
		mChanged = true;
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX;
	[SerializeField] int mSpacingY;
	[SerializeField] Color mEffectColor = Color.black;

	public string text
	{
		get { return mText; }
		set { string v = value ?? ""; if (mText != v) { mText = v; mChanged = true; } }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; mChanged = true; }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; mChanged = true; }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { mSpacingY = value; mChanged = true; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; mChanged = true; }
	}
}
