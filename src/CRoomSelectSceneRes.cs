/*
 * Wraps one room scene selection row and converts its byte-string fields with
 * CUtility.TdrBytesToString. A null row gives null names, false and 0 instead of throwing.
 */
using UnityEngine;
using ResTable;

public class CRoomSelectSceneRes
{
    private RoomSelectSceneRes	mResScene;

    public CRoomSelectSceneRes(RoomSelectSceneRes resScene)
    {
        mResScene	= resScene;
	}

	public string SceneName
    {
		get
        {
			if (mResScene != null)
            {
				return CUtility.TdrBytesToString(mResScene.szSceneName);
			}
			return null;
		}
	}

	public string FileName
    {
		get
        {
			if (mResScene != null)
            {
				return CUtility.TdrBytesToString(mResScene.szSceneSpriteName);
			}
			return null;
		}
	}

	public bool IsPutAway
    {
		get
        {
			if (mResScene != null)
            {
				// Any nonzero iIsPutAway counts as true.
				return mResScene.iIsPutAway != 0;
			}
			return false;
		}
	}

	public int ID
    {
		get
        {
			if (mResScene != null)
            {
				return mResScene.iID;
			}
			return 0;
		} 
	}
}
