/*
 * Game system whose enter coroutine loads an avatar prefab from an asset bundle through WWW and
 * instantiates it. For each skinned mesh renderer it rebuilds every material from the data stored
 * on the renderer's CAvatarRefResMarker. It then removes that marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CResourceSysTest : CGameSystem
{
	public override bool SysEnter()
	{
		return true;
	}

	public override IEnumerator SysEnterCo()
	{
		CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
		WWW www = new WWW("file://F:/voc/client/Client/UnityProject/Build/WebRes/AvatarA/female/bottom/f_0004_bottom.prefab");
		// The bundle is read only after the download has finished.
		yield return www;
		GameObject prefab = (GameObject)www.assetBundle.Load("f_0004_bottom.prefab");
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		SkinnedMeshRenderer[] renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		SkinnedMeshRenderer[] array = renderers;
		for (int rendererIdx = 0; rendererIdx < array.Length; rendererIdx++)
		{
			SkinnedMeshRenderer renderer = array[rendererIdx];
			CAvatarRefResMarker marker = renderer.GetComponent<CAvatarRefResMarker>();
			// One new material per shared material slot. The marker's mMats is matched by index,
			// so it needs at least as many entries as the slots.
			Material[] newMats = new Material[renderer.sharedMaterials.Length];
			int i;
			for (i = 0; i < renderer.sharedMaterials.Length; i++)
			{
				// Each material is built from the shader named in the marker and filled from
				// parallel name and value arrays for vectors, floats, colours and textures. Each
				// texture entry also takes its offset and scale from the same index.
				Material mat = new Material(Shader.Find(marker.mMats[i].mShader));
				mat.name = marker.mMats[i].mMatName;
				int j;
				for (j = 0; j < marker.mMats[i].mVectorPropertyNames.Length; j++)
				{
					mat.SetVector(marker.mMats[i].mVectorPropertyNames[j], marker.mMats[i].mVectors[j]);
				}
				for (j = 0; j < marker.mMats[i].mFloatPropertyNames.Length; j++)
				{
					mat.SetFloat(marker.mMats[i].mFloatPropertyNames[j], marker.mMats[i].mFloats[j]);
				}
				for (j = 0; j < marker.mMats[i].mColorPropertyNames.Length; j++)
				{
					mat.SetColor(marker.mMats[i].mColorPropertyNames[j], marker.mMats[i].mColors[j]);
				}
				for (j = 0; j < marker.mMats[i].mTexPropertyNames.Length; j++)
				{
					mat.SetTexture(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTextures[j]);
					mat.SetTextureOffset(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexOffset[j]);
					mat.SetTextureScale(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexScales[j]);
				}
				// Cube and noise textures are not in the marker's texture lists. They are loaded
				// by name from Avatar/avatarPubRes under Resources, and only when the shader has
				// that property.
				if (mat.HasProperty("_Cube"))
				{
					Texture cubeTex = (Texture)Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mCubeTexName);
					mat.SetTexture("_Cube", cubeTex);
					mat.SetTextureOffset("_Cube", marker.mMats[i].mCubeOffset);
					mat.SetTextureScale("_Cube", marker.mMats[i].mCubeScales);
				}
				if (mat.HasProperty("_NosieMap"))
				{
					Texture nosieTex = (Texture)Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mNosieTexName);
					mat.SetTexture("_NosieMap", nosieTex);
					mat.SetTextureOffset("_NosieMap", marker.mMats[i].mNosieOffset);
					mat.SetTextureScale("_NosieMap", marker.mMats[i].mNosieScales);
				}
				newMats[i] = mat;
			}
			// The whole array is assigned, because sharedMaterials returns a copy and changing its
			// elements would not affect the renderer.
			renderer.sharedMaterials = newMats;
			// The marker is removed once its data has been applied.
			UnityEngine.Object.Destroy(marker);
		}
	}
}
