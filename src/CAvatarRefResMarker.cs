/*
 * Holds serializable material data: a material and shader name, arrays of property names next to
 * arrays of vector, float, color and texture values, and two named extra textures with scale and
 * offset. A MonoBehaviour carries an array of these records.
 */
using System;
using UnityEngine;

[Serializable]
public class CAvatarMatData
{
    public string mMatName;
    public string mShader;
    public string[] mVectorPropertyNames;
    public Vector4[] mVectors;
    public string[] mFloatPropertyNames;
    public float[] mFloats;
    public string[] mColorPropertyNames;
    public Color[] mColors;
    public string[] mTexPropertyNames;
    public Vector2[] mTexScales;
    public Vector2[] mTexOffset;
    public Texture[] mTextures;

    public string mCubeTexName;
    public Vector2 mCubeScales;
    public Vector2 mCubeOffset;

    public string mNosieTexName;
    public Vector2 mNosieScales;
    public Vector2 mNosieOffset;
}

public class CAvatarRefResMarker : MonoBehaviour
{
    /// <summary>
    /// Unity serializes this public array with the component because CAvatarMatData is marked
    /// Serializable.
    /// </summary>
    public CAvatarMatData[] mMats;
}
