/*
 * After the camera renders, draws debug lines in immediate-mode GL at a fixed z. It draws an
 * optional grid over the current stream's canvas. When a time manager exists, it also draws
 * rectangles for the camera frames around the current time. A lazily created static line material
 * is bound before drawing. Nothing is drawn while no stream is loaded.
 */
using UnityEngine;

public class CGridRenderer : MonoBehaviour {
	
	/// <summary>
	/// The material is static, so it is created once and shared by all instances. Its hide flags
	/// keep it out of the hierarchy and out of saved scenes.
	/// </summary>
	static void CreateLineMaterial() {
		if(!mLineMaterial)
		{				
			mLineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
				"SubShader { Pass { " +
				"    Blend SrcAlpha OneMinusSrcAlpha " +
				"    ZWrite Off Cull Off Fog { Mode Off } " +
				"    BindChannels {" +
				"      Bind \"vertex\", vertex Bind \"color\", color }" +
				"} } }" );
			mLineMaterial.hideFlags = HideFlags.HideAndDontSave;
			mLineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	const float cGridZ = -5f;
	static Material mLineMaterial;

	/// <summary>
	/// Resolved through the game root on every access, and OnPostRender reads it many times per
	/// frame.
	/// </summary>
	CPaPaStream PaPaStream{
		get{
			CTrackDataLoader aTrackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();		
			return aTrackDataLoader.PaPaStream;
		}
	}

	void OnPostRender () {
		if (PaPaStream == null) {
			return;	
		}
		CreateLineMaterial();
		
		mLineMaterial.SetPass( 0 );
		
		GL.PushMatrix();
		// Draw lines
		GL.Begin( GL.LINES );
		if (PaPaStream.mShowGrid) {
			float posStep = PaPaStream.mPosGridSize; 
			GL.Color( new Color( 1.0f, 1.0f, 1.0f, 0.5f ) );
			// Lines start at the canvas centre and step outward in both directions, so one line
			// always passes through the centre. With width 100 and step 30, x runs 50, 20 downward
			// and 50, 80 upward, so x=50 is emitted twice.
			for (float y = PaPaStream.mCanvasSize.x/2; y >= 0; y -= posStep) {
				GL.Vertex3(y, 0, cGridZ);
				GL.Vertex3(y, PaPaStream.mCanvasSize.y, cGridZ);
			}
			for (float y = PaPaStream.mCanvasSize.x/2; y <= PaPaStream.mCanvasSize.x; y += posStep) {
				GL.Vertex3(y, 0, cGridZ);
				GL.Vertex3(y, PaPaStream.mCanvasSize.y, cGridZ);
			}
			for (float x = PaPaStream.mCanvasSize.y/2; x >= 0; x -= posStep) {
				GL.Vertex3(0, x, cGridZ);
				GL.Vertex3(PaPaStream.mCanvasSize.x, x, cGridZ);
			}
			for (float x = PaPaStream.mCanvasSize.y/2; x <= PaPaStream.mCanvasSize.y; x += posStep) {
				GL.Vertex3(0, x, cGridZ);
				GL.Vertex3(PaPaStream.mCanvasSize.x, x, cGridZ);
			}

			// Draws the canvas border explicitly, because the grid steps need not land on the
			// edges.
			GL.Vertex3(0, 0, cGridZ);
			GL.Vertex3(PaPaStream.mCanvasSize.x, 0, cGridZ);
			GL.Vertex3(0, PaPaStream.mCanvasSize.y, cGridZ);
			GL.Vertex3(PaPaStream.mCanvasSize.x, PaPaStream.mCanvasSize.y, cGridZ);
			GL.Vertex3(0, 0, cGridZ);
			GL.Vertex3(0, PaPaStream.mCanvasSize.y, cGridZ);
			GL.Vertex3(PaPaStream.mCanvasSize.x, 0, cGridZ);
			GL.Vertex3(PaPaStream.mCanvasSize.x, PaPaStream.mCanvasSize.y, cGridZ);
		}
		GL.End();

		// 根据帧画相机大小
		CTimeMgr aTimeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
		if (aTimeMgr != null) {
			// 根据时间计算
			float aCurTime = aTimeMgr.CurTime;
			Vector2 aCurCamPos;
			float aLinearSize;
			Vector3	aDebugCamPrev;
			Vector3	aDebugCamNext;
			// The prev and next outputs carry a position in x,y and a size in z.
			PaPaStream.GetCamDataByTime(aCurTime, out aCurCamPos, out aLinearSize, out aDebugCamPrev, out aDebugCamNext);

			GL.Begin(GL.LINES);

			// Green marks the two frames the stream reports on either side of the current time.
			// Red marks the frame it returns for the current time.
			GL.Color(Color.green);
			DrawCameraArea(new Vector2(aDebugCamPrev.x, aDebugCamPrev.y), aDebugCamPrev.z);
			DrawCameraArea(new Vector2(aDebugCamNext.x, aDebugCamNext.y), aDebugCamNext.z);

			GL.Color(Color.red);
			DrawCameraArea(aCurCamPos, aLinearSize);
			
			GL.End();
		}
		
		
		GL.End();
		GL.PopMatrix();
	}
	
	/// <summary>
	/// Draws two rectangles centred on pos, both with half-height size. The first has half-width
	/// size*1.775 and the second size*640/480. For size 10, the widths are 35.5 and about 26.7 and
	/// both heights are 20. Each vertex pair forms one segment because the caller is inside
	/// GL.LINES.
	/// </summary>
	void DrawCameraArea(Vector2 pos, float size) {
		Rect aRect = new Rect(pos.x - size * 1.775f, 
		              pos.y - size, 
		              2f * size * 1.775f, 
		              2 * size);
		
		GL.Vertex3(aRect.xMin, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMax, cGridZ);
		
		aRect = new Rect(pos.x - size * (640f/480f), 
		              pos.y - size, 
		              2f * size * (640f/480f), 
		              2 * size);
		
		GL.Vertex3(aRect.xMin, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMin, cGridZ);
		GL.Vertex3(aRect.xMin, aRect.yMax, cGridZ);
		GL.Vertex3(aRect.xMax, aRect.yMax, cGridZ);
	}
}
