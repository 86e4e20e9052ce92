/*
 * Animates a foam mesh and its material each frame: every vertex sways along x by a sine wave plus
 * Perlin noise around its original position, while the main texture's y tiling and offset, the
 * tint alpha and the alpha-texture offset follow one slow sine cycle.
 */
using UnityEngine;

/// <summary>
/// 物件渲材的显示
/// </summary>
public class WaterFoamAnimation : MonoBehaviour
{
	public float scale = 1.0f;
	public float speed = 1.0f;
	public float noiseStrength = 1.0f;
	Vector3[] baseHeight;
	Vector2 size;
	Vector4 col;

	void Start()
	{
		size = renderer.material.GetTextureScale("_MainTex");
		col = (Vector4)renderer.material.GetColor ("_TintColor");
	}
	void Update()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		Mesh mesh = filter.mesh;
		// The first frame's vertices are kept as the rest shape, so displacement never accumulates
		// from frame to frame.
		if (baseHeight == null)
			baseHeight = mesh.vertices;

		Vector3[] vertices = new Vector3[baseHeight.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = baseHeight[i];
			vertex.x += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
			// Add some noise
			vertex.x += Mathf.PerlinNoise(baseHeight[i].x, baseHeight[i].y + Mathf.Sin (Time.time * 0.1f )) * noiseStrength;
			vertices[i] = vertex;
		}
		mesh.vertices = vertices;
		mesh.RecalculateNormals();


		// nowTime runs from 0 to 1 over a period of 4π, about 12.6 seconds; tint alpha therefore
		// runs from 0.5 to 1.
		float nowTime=  0.5f+ Mathf.Sin(Time.time/2)/2;


		Vector2 s = new Vector2(size.x, size.y + nowTime );
		col.w=0.5f+nowTime/2;

		renderer.material.SetTextureScale ("_MainTex", s);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,nowTime));
		renderer.material.SetColor ("_TintColor", col);
		renderer.material.SetTextureOffset ("_AlphaTex", new Vector2(0,nowTime/50));

	}
}
