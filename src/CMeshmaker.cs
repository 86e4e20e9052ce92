/*
 * Builds the vertices, UVs, colours and triangle indices for one atlas sprite, drawn as a plain
 * quad, a 9-slice grid or a strip shaped by a list of warble segments. Awake looks up the sprite
 * and turns its pixel rects into texture coordinates. FillData then lays out edge positions in the
 * shared static scratch arrays, picks a layout, appends to mGeometry and moves it to world space.
 * The layout's vertex count is kept in typeOfTriangles, which WriteTriangles reads to emit
 * indices, so WriteTriangles must follow FillData.
 */
using UnityEngine;


public class CMeshmaker : MonoBehaviour {

	[HideInInspector][SerializeField] public UIAtlas mAtlas;
	/// <summary>
	/// Looked up in mAtlas by SetSpriteData; an empty name leaves mSprite unset.
	/// </summary>
	[HideInInspector][SerializeField] private string mSpriteName;


	/// <summary>
	/// Sprite rect inset by its borders, in texture coordinates after ModifyInnerAndOuterUV; it
	/// equals mOuterUV when every border is zero.
	/// </summary>
	protected Rect mInnerUV = new Rect();
	
	protected Rect mOuterUV = new Rect();

	/// <summary>
	/// White at full alpha, premultiplied when the atlas uses premultiplied alpha; each Store
	/// method gives every vertex this colour.
	/// </summary>
	private Color32 m_col ;
    [System.NonSerialized]
	protected UISpriteData mSprite;


	/// <summary>
	/// Zero means the next drawingDimensions read sizes the rect from the sprite plus padding;
	/// Awake zeroes both through ReSet.
	/// </summary>
	[SerializeField][HideInInspector] protected int mWidth;
	[HideInInspector][SerializeField] protected int mHeight;


	[System.NonSerialized]
	public UIGeometry mGeometry = new UIGeometry();

	/// <summary>
	/// Fractions (left, bottom, right, top) of the rect to draw; the default 0, 0, 1, 1 keeps the
	/// whole rect.
	/// </summary>
	protected Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);


	/// <summary>
	/// Vertex count of the last stored layout: 0 after ReSet, 4 for the quad, 16 for the 9-slice
	/// grid, otherwise the strip's count; WriteTriangles branches on it.
	/// </summary>
	private int typeOfTriangles;

	/// <summary>
	/// Scratch arrays shared by every instance; FillData refills mTempPos and mTempUVs on each call
	/// before a Store method reads them.
	/// </summary>
	private static Vector2[] mTempPos = new Vector2[4];

	private static Vector2[] mTempUVs = new Vector2[4];

	/// <summary>
	/// Used only by the strip layout for the moving column positions and UVs of each warble
	/// segment.
	/// </summary>
	private static Vector2[] mLegatoTempUVs = new Vector2[4];
	
	private static Vector2[] mLegatoTempPos = new Vector2[4];


	public int width
	{

		set	{
			mWidth = value;
		}


		get	{
			return mWidth;
		}
	}

	/// <summary>
	/// Border in pixels as (left, bottom, right, top), or zero when there is no sprite.
	/// </summary>
	public Vector4 border {
		get {
			UISpriteData sp = mSprite;
			if (sp == null)
				return Vector2.zero;
			return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
		}
	}

	/// <summary>
	/// Local rect as (xMin, yMin, xMax, yMax); reading it can write mWidth and mHeight. Example: a
	/// 100 by 40 sprite with padding left 2, right 3, bottom 1, top 0 and mWidth 0 sets mWidth 105
	/// and mHeight 41, and with the default draw region returns (2, 1, 102, 41).
	/// </summary>
	public Vector4 drawingDimensions
	{
		
		get	{

			Vector2 pivotOffset = new Vector2(0f, 0f);//pivotOffset
			float x0 = -pivotOffset.x * mWidth;
			float y0 = -pivotOffset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			
			
			if ( mSprite != null)
			{
				int left = mSprite.paddingLeft;
				int bottom = mSprite.paddingBottom;
				int right = mSprite.paddingRight;
				int top = mSprite.paddingTop;
				int w = mSprite.width + left + right;
				int h = mSprite.height + bottom + top;
				if (mWidth == 0) mWidth = w;
				if (mHeight == 0) mHeight = h;
				
				x1 = mWidth;
				y1 = mHeight;
				x0 += left;
				x1 -= right;
				y0 += bottom;
				y1 -= top;
			}

			Vector4 br = (mAtlas != null) ? border * mAtlas.pixelSize : Vector4.zero;

			// Draw region fractions move each edge toward the opposite side but stop the combined
			// border width short of it.
			float bWidth = br.x + br.z;
			float bHeight = br.y + br.w;
			
			// Calculate the modified x1 and y1 positions based on the draw region
			float newX0 = Mathf.Lerp(x0, x1 - bWidth, mDrawRegion.x);
			float newY0 = Mathf.Lerp(y0, y1 - bHeight, mDrawRegion.y);
			float newX1 = Mathf.Lerp(x0 + bWidth, x1, mDrawRegion.z);
			float newY1 = Mathf.Lerp(y0 + bHeight, y1, mDrawRegion.w);
			
			return new Vector4(newX0, newY0, newX1, newY1);
		}
	}



	/// <summary>
	/// Init reads mAtlas directly, so the atlas must be assigned before Awake; ReSet then discards
	/// any serialized width and height so the first FillData sizes the rect from the sprite.
	/// </summary>
	void Awake()
	{
		Init();
		ReSet();
	}


	void Init()
	{
		Color c = Color.white;
		c.a = 1;

		m_col = (Color32)(mAtlas.premultipliedAlpha ? NGUITools.ApplyPMA(c) : c);

		SetSpriteData();

		ModifyInnerAndOuterUV();
	}


	/// <summary>
	/// Reports true whenever a lookup was attempted, whether or not the atlas found the sprite.
	/// </summary>
	bool SetSpriteData()
	{
		bool haveData = false;

		if( null != mAtlas  && !string.IsNullOrEmpty(mSpriteName) )
		{
			mSprite = mAtlas.GetSprite(mSpriteName);

			haveData  = true;
		}

		return haveData;
	}


	/// <summary>
	/// Runs only with a sprite and an atlas texture; otherwise both rects keep their previous
	/// values.
	/// </summary>
	void ModifyInnerAndOuterUV() {
		
		if(mSprite != null && null != mAtlas.spriteMaterial.mainTexture)
		{
			
			mOuterUV.Set(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
			// The left and top borders are added to the origin and both borders on each axis are
			// taken off the size, leaving the slice between the borders.
			mInnerUV.Set(mSprite.x + mSprite.borderLeft,
			             mSprite.y + mSprite.borderTop,
			             mSprite.width - mSprite.borderLeft - mSprite.borderRight,
			             mSprite.height - mSprite.borderBottom - mSprite.borderTop);
			
			// Converts both pixel rects into normalized texture coordinates of the atlas texture.
			mOuterUV = NGUIMath.ConvertToTexCoords(mOuterUV, mAtlas.spriteMaterial.mainTexture.width, mAtlas.spriteMaterial.mainTexture.height);
			mInnerUV = NGUIMath.ConvertToTexCoords(mInnerUV, mAtlas.spriteMaterial.mainTexture.width, mAtlas.spriteMaterial.mainTexture.height);


		}
	}


	/// <summary>
	/// Zeroes the size and the layout, so WriteTriangles writes nothing until FillData stores a new
	/// layout.
	/// </summary>
	public void ReSet()
	{
		mWidth = 0;
		mHeight = 0;
		typeOfTriangles = 0;
	}


	/// <summary>
	/// Clears and rebuilds mGeometry only when an atlas is set. Indices 0 and 3 of mTempPos are the
	/// outer edges, 1 and 2 sit inside them by the border widths, and mTempUVs hold the matching
	/// outer and inner texture coordinates.
	/// </summary>
	public void FillData(bool bLegato,BetterList<MeshMakerMgr.WarbleInfo> warbleInfo_)
	{
		if (null != mAtlas)
		{
			
			mGeometry.Clear();
			
			Vector4 dr = drawingDimensions;
			
			Vector4 br = border * mAtlas.pixelSize;
			
			// 0  1  2  3
			mTempPos[0].x = dr.x;
			mTempPos[0].y = dr.y;
			mTempPos[3].x = dr.z;
			mTempPos[3].y = dr.w;
			
			mTempPos[1].x = mTempPos[0].x + br.x;
			mTempPos[2].x = mTempPos[3].x - br.z;
			
			mTempPos[1].y = mTempPos[0].y + br.y;
			mTempPos[2].y = mTempPos[3].y - br.w;
			
			
			mTempUVs[0].x = mOuterUV.xMin;
			mTempUVs[1].x = mInnerUV.xMin;
			mTempUVs[2].x = mInnerUV.xMax;
			mTempUVs[3].x = mOuterUV.xMax;
			
			mTempUVs[0].y = mOuterUV.yMin;
			mTempUVs[1].y = mInnerUV.yMin;
			mTempUVs[2].y = mInnerUV.yMax;
			mTempUVs[3].y = mOuterUV.yMax;
			
			// With no borders, indices 1 and 2 equal 0 and 3, so the quad covers the whole rect;
			// otherwise bLegato picks the warble strip over the 9-slice grid.
			if( br.x == 0 && br.y == 0 &&br.z == 0 &&br.w == 0 )
			{
				Store_Vert_UV_Col_triangle_4();
			}
			else if(bLegato)
			{
				Store_Vert_UV_Col_triangle_Legato(warbleInfo_);
			}
			else 
			{
				Store_Vert_UV_Col_triangle_9();
			}
			
		}

		// Positions leave this method in world space, taken through this object's transform.
		if(mGeometry.hasVertices)
			mGeometry.ApplyTransform(transform.localToWorldMatrix);
	}



	/// <summary>
	/// Appends triangles for the layout last stored by FillData, offset to point at this sprite's
	/// vertices, which must be the last typeOfTriangles entries of meshInfo_.verts. A null list,
	/// empty geometry or layout 0 adds nothing.
	/// </summary>
	public void WriteTriangles(BetterList<int>  triangles_,MeshMakerMgr.MeshInfo  meshInfo_)
	{
		if( null == triangles_ )
			return;

		if( mGeometry.hasVertices )
		{

			switch( typeOfTriangles )
			{
			case 4:
			{
				// The quad's corners are stored bottom-left, top-left, top-right, bottom-right,
				// giving triangles 0, 1, 2 and 2, 3, 0.
				int initVertices = meshInfo_.verts.size - 4;

				triangles_.Add( initVertices );
				triangles_.Add( initVertices + 1);
				triangles_.Add( initVertices + 2);
				triangles_.Add( initVertices + 2 );
				triangles_.Add( initVertices + 3 );
				triangles_.Add( initVertices  );

				break;
			}
				
			case 16:
			{
				int initVertices2 = meshInfo_.verts.size - 16;
				
				// Vertex 4 * column + row; each cell joins j, j + 1 (next row), j + 5 (next column
				// and row) and j + 4 (next column). The first cell gives 0, 1, 5 and 5, 4, 0, and
				// the nine cells make 54 indices.
				for(int n = 0; n < 3; n++)
				{
					for(int j = 4*n; j < 4*n+3; j++)
					{
						triangles_.Add( initVertices2 + j );
						triangles_.Add(initVertices2 + 1 + j);
						triangles_.Add(initVertices2 + 5 + j);
						triangles_.Add( initVertices2 + 5 + j);
						triangles_.Add(initVertices2 + 4 + j);
						triangles_.Add( initVertices2 + j);
					}
				}
				
				break;
			}
				
			case 0:
			{
				break;
			}
				
			default:
			{
				// The same cell pattern over typeOfTriangles / 4 columns of four rows, with one
				// band of cells between each neighbouring pair; 24 vertices give six columns and
				// five bands.
				int initVertices3 = meshInfo_.verts.size - typeOfTriangles;
				int size = typeOfTriangles/4 - 1;
				
				for(int i = 0; i < size; i++)
				{
					for(int j = 4*i; j < 4*i+3; j++)
					{
						triangles_.Add( initVertices3 + j );
						triangles_.Add(initVertices3 + 1 + j);
						triangles_.Add(initVertices3 + 5 + j);
						triangles_.Add( initVertices3 + 5 + j);
						triangles_.Add(initVertices3 + 4 + j);
						triangles_.Add( initVertices3 + j);
					}
				}
				
				break;
			}
				
			}
			
			
		}
		
	}




	private void Store_Vert_UV_Col_triangle_4()
	{
		mGeometry.verts.Add(new Vector3(mTempPos[1].x,mTempPos[1].y));
		mGeometry.verts.Add(new Vector3(mTempPos[1].x,mTempPos[2].y));
		mGeometry.verts.Add(new Vector3(mTempPos[2].x,mTempPos[2].y));
		mGeometry.verts.Add(new Vector3(mTempPos[2].x,mTempPos[1].y));


		mGeometry.uvs.Add(new Vector2(mTempUVs[1].x,mTempUVs[1].y));
		mGeometry.uvs.Add(new Vector2(mTempUVs[1].x,mTempUVs[2].y));
		mGeometry.uvs.Add(new Vector2(mTempUVs[2].x,mTempUVs[2].y));
		mGeometry.uvs.Add(new Vector2(mTempUVs[2].x,mTempUVs[1].y));


		mGeometry.cols.Add(m_col);
		mGeometry.cols.Add(m_col);
		mGeometry.cols.Add(m_col);
		mGeometry.cols.Add(m_col);

		typeOfTriangles = 4;
	}

	


	/// <summary>
	/// Stores the 4 by 4 grid column by column, so vertex 4 * i + j sits at column i, row j.
	/// </summary>
	private void Store_Vert_UV_Col_triangle_9()
	{
		
		for(int i = 0; i < 4; i++)
		{
			for(int j = 0; j < 4; j++)
			{
				mGeometry.verts.Add(new Vector3(mTempPos[i].x,mTempPos[j].y));
				mGeometry.uvs.Add(new Vector2(mTempUVs[i].x,mTempUVs[j].y));
				mGeometry.cols.Add(m_col);
			}
		}

		typeOfTriangles = 16;
	}


	/// <summary>
	/// Lays a strip of four-row columns: the left border and the start of the middle, then for each
	/// warble entry a column after a gap of hDistance and another durWidth further, each raised by
	/// the running sum of vDistance, and finally a right cap one left-border width wide. The middle
	/// UV span is spread over the strip's whole length, so the texture runs on across segments.
	/// </summary>
	private void Store_Vert_UV_Col_triangle_Legato(BetterList<MeshMakerMgr.WarbleInfo> warbleInfo_)
	{
		float lenth = mTempPos[1].x - mTempPos[0].x;
		float uvlenth = mTempUVs[2].x - mTempUVs[1].x;
		
		float max = mTempPos[2].x - mTempPos[1].x;

		for (int i = 0; i < warbleInfo_.size; i++) 
		{
			max += warbleInfo_[i].hDistance;
			max += warbleInfo_[i].durWidth ;
		}
		
		// Example: left border 10, middle width 80 and one entry with hDistance 20 and durWidth
		// 100 give max = 80 + 120 - 10 = 190.
		max -= lenth;

		mLegatoTempUVs[0].y = mTempUVs[0].y;
		mLegatoTempUVs[1].y = mTempUVs[1].y;
		mLegatoTempUVs[2].y = mTempUVs[2].y;
		mLegatoTempUVs[3].y = mTempUVs[3].y;

		// The original inner and outer right u values are kept for the end cap, because the next
		// lines overwrite them in the shared array.
		float u3x = mTempUVs[2].x;
		float u4x = mTempUVs[3].x;


		// The third column gets only its share of the middle span; in the example, with an inner
		// UV width of 0.5, it sits 0.5 * 80 / 190, about 0.21, past the inner left u.
		mTempUVs[2].x = mTempUVs[1].x + uvlenth * (mTempPos[2].x - mTempPos[1].x)/max;
		mTempUVs[3].x = mTempUVs[2].x;
	

		for(int  i= 0; i < 3; i++)
		{
			
			for(int j = 0; j < 4; j++)
			{
				mGeometry.verts.Add(new Vector3(mTempPos[i].x,mTempPos[j].y));
				mGeometry.uvs.Add(new Vector2(mTempUVs[i].x,mTempUVs[j].y));
				mGeometry.cols.Add(m_col);
			}
		}

		mLegatoTempPos[0].x = mTempPos[2].x;
		mLegatoTempPos[1].x = mTempPos[2].x;
		mLegatoTempPos[0].y = mTempPos[0].y;
		mLegatoTempPos[1].y = mTempPos[1].y ;
		mLegatoTempPos[2].y = mTempPos[2].y ;
		mLegatoTempPos[3].y = mTempPos[3].y ;

		mLegatoTempUVs[0].x = mTempUVs[2].x;
		mLegatoTempUVs[1].x = mTempUVs[2].x;

	
		// Every entry but the last adds two columns (8 vertices) and hands its right column on as
		// the start of the next gap; the y values keep adding vDistance, so heights accumulate.
		for(int j = 0; j < warbleInfo_.size - 1; j++)
		{

			mLegatoTempPos[0].x = mLegatoTempPos[0].x + warbleInfo_[j].hDistance;
			mLegatoTempPos[1].x = mLegatoTempPos[0].x;
			mLegatoTempPos[2].x = mLegatoTempPos[0].x + warbleInfo_[j].durWidth;
			mLegatoTempPos[3].x = mLegatoTempPos[2].x;
			
			mLegatoTempPos[0].y +=  warbleInfo_[j].vDistance;
			mLegatoTempPos[1].y +=  warbleInfo_[j].vDistance;
			mLegatoTempPos[2].y +=  warbleInfo_[j].vDistance;
			mLegatoTempPos[3].y +=  warbleInfo_[j].vDistance;

			mLegatoTempUVs[0].x = mLegatoTempUVs[0].x + uvlenth * warbleInfo_[j].hDistance/max;
			mLegatoTempUVs[1].x = mLegatoTempUVs[0].x;
			mLegatoTempUVs[2].x = mLegatoTempUVs[1].x + uvlenth * warbleInfo_[j].durWidth/max;
			mLegatoTempUVs[3].x = mLegatoTempUVs[2].x;

			
			for (int k = 1; k < 3; k++)
			{
				for (int m = 0; m < 4; m++) 
				{
					mGeometry.verts.Add(new Vector3(mLegatoTempPos[k].x,mLegatoTempPos[m].y));
					mGeometry.uvs.Add(new Vector2(mLegatoTempUVs[k].x,mLegatoTempUVs[m].y));
					mGeometry.cols.Add(m_col);
				}
			}

			
			mLegatoTempPos[0].x = mLegatoTempPos[2].x;
			mLegatoTempPos[1].x = mLegatoTempPos[3].x;
			mLegatoTempUVs[0].x = mLegatoTempUVs[2].x;
			mLegatoTempUVs[1].x = mLegatoTempUVs[3].x;
		}


		int end = warbleInfo_.size - 1;
		

		if( end >= 0 )
		{
			mLegatoTempPos[0].x = mLegatoTempPos[0].x +  warbleInfo_[ end ].hDistance;
			mLegatoTempPos[1].x = mLegatoTempPos[0].x;
			// The last entry adds three columns: its start, the start of the right cap one
			// left-border width before its end, and its end, with the cap mapped to the saved
			// right-border UVs. In the example, with the middle ending at 90, these sit at x 110,
			// 200 and 210.
			mLegatoTempPos[2].x = mLegatoTempPos[0].x +  warbleInfo_[ end ].durWidth - lenth;
			mLegatoTempPos[3].x = mLegatoTempPos[1].x +  warbleInfo_[ end ].durWidth;
			
			mLegatoTempPos[0].y += warbleInfo_[ end ].vDistance;
			mLegatoTempPos[1].y += warbleInfo_[ end ].vDistance;
			mLegatoTempPos[2].y += warbleInfo_[ end ].vDistance;
			mLegatoTempPos[3].y += warbleInfo_[ end ].vDistance;
		
			mLegatoTempUVs[0].x = mLegatoTempUVs[0].x + uvlenth * warbleInfo_[ end ].hDistance/max;
			mLegatoTempUVs[1].x = mLegatoTempUVs[0].x;
			mLegatoTempUVs[2].x = u3x;
			mLegatoTempUVs[3].x = u4x;
			
			for (int n = 1; n < 4; n++)
			{
				for (int m = 0; m < 4; m++) 
				{
					mGeometry.verts.Add(new Vector3(mLegatoTempPos[n].x,mLegatoTempPos[m].y));
					mGeometry.uvs.Add(new Vector2(mLegatoTempUVs[n].x,mLegatoTempUVs[m].y));
					mGeometry.cols.Add(m_col);
				}
			}
		}

		// For n entries, n at least one, this is 3 + 2(n - 1) + 3 columns of four, 24 + 8(n - 1)
		// vertices; the one-entry example stores 24.
		typeOfTriangles = 24 + end*8;
	}
}
