/*
 * Game system that owns the main character model shown while it is active. CreateAvatar builds the
 * character for the current self player and loads its wear parts asynchronously; the load callback
 * then places it at the scene's main-player anchor. Entering and leaving the system shows or hides
 * it. The level-up events hide it and later restore its earlier active state, and SysUpdate spins
 * the model when the user drags horizontally outside the UI.
 */
using UnityEngine;
using System.Collections.Generic;



public class MainCharacter : CGameSystem
{
    CCharacter mMainCharacter;
    /// <summary>
    /// Active state of RootObj saved on EnterLevelUp and restored on LeaveLevelUp.
    /// </summary>
    bool mCacleMainPageActivite = false;
	/// <summary>
	/// Set when a touch begins off the UI. While it is set, moves rotate the model; it is cleared
	/// when the touch ends.
	/// </summary>
	bool mRotaBegin = false;
    public override SEventData[] GetEventMap()
    {
        SEventData[] arEventMap = new SEventData[2]{
            new SEventData((int)ESysEvent.EnterLevelUp, OnEnterLevelUp),
            new SEventData((int)ESysEvent.LeaveLevelUp, OnLeaveLevelUp),
        };
        return arEventMap;
    }

    /// <summary>
    /// The saved state is reset first, so a missing root cannot leave a stale value from an earlier
    /// level-up.
    /// </summary>
    bool OnEnterLevelUp(IEvent evt)
    {
        mCacleMainPageActivite = false;
        if (mMainCharacter != null
          && mMainCharacter.RootObj != null)
        {
            mCacleMainPageActivite = mMainCharacter.RootObj.activeSelf;
            mMainCharacter.RootObj.SetActive(false);
        }        
        return false;
    }

    public bool OnLeaveLevelUp(IEvent evt)
    {
        if (mMainCharacter != null 
          && mMainCharacter.RootObj != null)
        {
            mMainCharacter.RootObj.SetActive(mCacleMainPageActivite);
            SetPosAndAnim();
        }        
        return false;
    }

    public static MainCharacter Instance
    {
        get
        {
            return CGameRoot.GetGameSystem<MainCharacter>();
        }
    }

    public CCharacter GetMaincharacter()
    {
        return mMainCharacter;
    }

    public override bool SysEnter()
    {
        SetCharacterVisible(true);
        if (mMainCharacter != null && mMainCharacter.mAvatar != null)
        {
            mMainCharacter.mAvatar.SetLayout(ELayout.L2);            
        }
        SetPosAndAnim();
        return false;
    }

    void SetPosAndAnim()
    {
        SceneCfg sceneCfg = SceneCfg.GetCurSceneCfg();
        if (mMainCharacter != null && sceneCfg != null)
        {
            Transform mainPos = sceneCfg.GetMainPlayer().GetActorPosObj().transform;
            mMainCharacter.transform.position = mainPos.position;
            mMainCharacter.transform.rotation = mainPos.rotation;
            mMainCharacter.PlayAniStand();
        }
    }

    public override void SysLeave()
    {
        SetCharacterVisible(false);
    }

	/// <summary>
	/// Only the first touch is read. A move rotates only if |dx| &gt; 2 and |dy| &lt; |dx|, and the
	/// model turns by -dx degrees about Y; for example, dx = 10 turns it by -10 degrees. A touch
	/// that begins on UI returns before setting mRotaBegin.
	/// </summary>
	public override void SysUpdate()
	{
		if (TouchSimulator.TouchesLen >= 1)
		{
			STouch touch = TouchSimulator.Touches [0];
			if (touch.phase == TouchPhase.Began) {
                if (UICamera.IsClickUI())
                {
                    return;
                }
				mRotaBegin = true;
			}
			if (mRotaBegin && touch.phase == TouchPhase.Moved) {
				Vector2 deltaPos = touch.deltaPosition;
				if(Mathf.Abs(deltaPos.x)>2 && Mathf.Abs(deltaPos.y) < Mathf.Abs(deltaPos.x)
					&& mMainCharacter != null && mMainCharacter.mAvatar != null
					&& mMainCharacter.mAvatar.mAvatarModel != null)
				{
					// Multiplying on the left applies the yaw in the parent's space rather than
					// the model's own.
					mMainCharacter.mAvatar.mAvatarModel.transform.localRotation =  Quaternion.Euler(0f,-1f*deltaPos.x,0f) * mMainCharacter.mAvatar.mAvatarModel.transform.localRotation;
				}
			}
			if ( mRotaBegin && touch.phase == TouchPhase.Ended) {
				mRotaBegin = false;
			}
		}		
	}

    void SetCharacterVisible(bool visible)
    {
        if (mMainCharacter != null)
        {
            mMainCharacter.SetAvatarVisible(visible);
        }
    }

    /// <summary>
    /// Deletes any existing character first, so only one exists. The model is parented under the
    /// root before DontDestroyOnLoad, so both survive scene loads together. AvatarList is replaced
    /// by a copy of wearlist before loading starts.
    /// </summary>
    public void CreateAvatar(List<int> wearlist)
    {
        if (mMainCharacter != null)
        {
            mMainCharacter.DeleteAvatar();
            mMainCharacter = null;
        }
        Self self = CGameRoot.GetGameSystem<PlayerSys>().self;
        mMainCharacter = CCharacter.Create(self.id, self.sex, true);
        mMainCharacter.mAvatar.mAvatarModel.transform.parent = mMainCharacter.RootObj.transform;
        Object.DontDestroyOnLoad(mMainCharacter.RootObj);
        mMainCharacter.AvatarList.Clear();
        for (int i = 0; i < wearlist.Count; i++)
        {
            mMainCharacter.AvatarList.Add(wearlist[i]);
        }
        mMainCharacter.mAvatar.LoadAvatar(OnCreateResLoadFinish);
    }

    /// <summary>
    /// Returns early if mAvatar is gone by the time loading ends. Visibility follows SysEnabled, so
    /// a character that finishes loading while the system is inactive stays hidden.
    /// </summary>
    void OnCreateResLoadFinish(CLoadReqList loadReqList)
    {
        if (mMainCharacter.mAvatar == null)
        {
            return;
        }
        mMainCharacter.mAvatar.CreateAvatar();
        SetPosAndAnim();
        SetCharacterVisible(SysEnabled);
        mMainCharacter.mAvatar.SetLayout(ELayout.L2);
        if(mMainCharacter.mAvatar.mAvatarModel)
        {
            CUtility.ChangePlayerShaderLod( mMainCharacter.mAvatar.mAvatarModel, CGameRoot.GetGameSystem<SceneLODSys>().m_LOD);
        }
    }

}
