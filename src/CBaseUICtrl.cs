/*
 * Base for UI controllers: when the object is destroyed it unloads every listed texture and sets a
 * flag, after which its gameObject property returns null.
 */
using UnityEngine;

public class CBaseUICtrl : MonoBehaviour
{
    private bool mDestroyed;
    public Texture2D[] ManagedTextures;

    public virtual void ReleaseTexture()
    {
        foreach (Texture2D tex in ManagedTextures)
        {
            if (tex != null)
            {
                Resources.UnloadAsset(tex);
            }
        }
    }

    /// <summary>
    /// This hides MonoBehaviour.gameObject, so code using this type gets null after OnDestroy has
    /// run.
    /// </summary>
    public new GameObject gameObject
    {
        get
        {
            if (mDestroyed)
            {
                return null;
            }
            return base.gameObject;
        }
    }

    public bool Destroyed
    {
        get { return mDestroyed; }
    }

    /// <summary>
    /// Subclasses that override this need to call base so the textures are unloaded and the flag is
    /// set.
    /// </summary>
    protected virtual void OnDestroy()
    {
        ReleaseTexture();
        mDestroyed = true;
    }
}
