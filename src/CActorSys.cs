/*
 * Builds and owns the visible characters for the actor list that the current game state supplies.
 * SysEnter creates a root object that survives scene loads, then picks the list's source from
 * EnableInState: friend selection, room waiting, a new list holding only the local player, or
 * sound playback. It then resets the actors' char ids and builds one character per actor.
 * Characters live in mCharMap under ids from an incrementing counter, and each actor stores its id
 * so the getters can map actors to characters. CActorDataList's Refresh methods route back here
 * and rebuild characters, but only while the system is enabled or entering and only for the list
 * it holds. SysLeave clears the characters, drops the list and destroys the root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CActorSys : CGameSystem
{
    #region Data
    /// <summary>
    /// Null before SysEnter, after SysLeave, or when the state matches no source. The refresh
    /// guards compare lists against this reference to reject lists from other states.
    /// </summary>
    CActorDataList mActorDataList;
    /// <summary>
    /// Only ever incremented, so ids keep rising across enter and leave cycles, and a rebuilt actor
    /// gets a new id rather than its old one.
    /// </summary>
    int mCharIdGenerator = 0;
    /// <summary>
    /// Parent of the root of every character created by CreateChar; CSumActorSys reads it to play a
    /// clip on it.
    /// </summary>
    public GameObject AvatarRoot
    {
        get
        {
            return mAvatarRoot;
        }
    }

    private GameObject mAvatarRoot;
    #endregion

    #region Object Life Circle
    /// <summary>
    /// Post-increment returns the current value and then advances: the first call gives 0 and the
    /// second gives 1. It never yields -1, which marks an actor without a character.
    /// </summary>
    int GeneratorCharId()
    {
        return mCharIdGenerator++;
    }

    
    void CreateAvatarRoot()
    {
        mAvatarRoot = new GameObject("_AvatarRoot");
        // Keeps the root and its child characters across scene loads until SysLeave destroys it.
        GameObject.DontDestroyOnLoad(mAvatarRoot);
        // CSumActorSys later adds its summary clip to this component.
        mAvatarRoot.AddComponent<Animation>();
    }

    void DeleteAvatarRoot()
    {
        GameObject.Destroy(mAvatarRoot);
    }

   
    public override bool SysEnter()
    {
        CreateAvatarRoot();
        // States that share a source are grouped. A state that matches no branch leaves
        // mActorDataList unchanged, which is null after SysLeave.
        if (EnableInState == EStateType.RhythmGame || EnableInState == EStateType.SoundGame
            || EnableInState == EStateType.RhythmSummarize || EnableInState == EStateType.SoundSummarize)
        {
            CSelectFriendsSys selectFriendsSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();
            mActorDataList = selectFriendsSys.GetActorDataList();
        }
        else if(EnableInState == EStateType.RoomPaPaGame||EnableInState == EStateType.RoomRhythmGaming )
        {
            CRoomWaitingSys roomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();
            mActorDataList = roomWaitingSys.GetActorDataList();   
        }
        else if (EnableInState == EStateType.RoomRhythmSummarize || EnableInState == EStateType.RoomPaPaSum || EnableInState == EStateType.RhythmLearn|| EnableInState == EStateType.SoundGamingLearn)
        {
            // Learning and room summary states get a list with only the local player, so mOthers
            // is empty.
            mActorDataList = CreateSelfActorDataList();
        }
        else if (EnableInState == EStateType.SoundPrePlayBack)
        {
            CSoundPlayBack soundPlayback = CGameRoot.GetGameSystem<CSoundPlayBack>();
            mActorDataList = soundPlayback.GetActorDataList();            
        }

        // SysEnter returns true even without a list; the root exists but no characters are built.
        if(mActorDataList == null)
        {
            Log(ELogLevel.Error, ELogTag.ActorSys, "ActorDataList == null");
            return true;
        }
        
        // The list may come from another system and still carry ids from an earlier entry. With
        // every id at -1, DeleteChar in the following refresh removes nothing.
        mActorDataList.ClearCharID();
        // RefreshAllChar needs SysEnabled or SysEntering; if neither holds, no characters are
        // made.
        RefreshAllChar(mActorDataList);
        return true;
    }

    CActorDataList CreateSelfActorDataList()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        CActorDataList actorDataList = new CActorDataList
        {
            mSelf = new CActor(playerSys.self),
        };
        return actorDataList;
    }

  

    /// <summary>
    /// Makes one pass over the map and yields one frame for each character whose avatar has not
    /// finished loading. It does not recheck a character after yielding, so it waits at most one
    /// frame per pending character.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        foreach (KeyValuePair<int, CCharacter> kv in mCharMap)
        {
            if (kv.Value != null && !kv.Value.mAvatar.mLoadDone)
            {
                yield return null;
            }
        }        
    }
    public override void SysLeave()
    {

        // Each character is cleared before the map is emptied, and the root is destroyed last.
        foreach (KeyValuePair<int, CCharacter> kv in mCharMap)
        {
            if (kv.Value != null)
            {
                kv.Value.Clear();
            }
        }
        mCharMap.Clear();
        mActorDataList = null;
        DeleteAvatarRoot();
    }
    #endregion

    #region Char Op
    /// <summary>
    /// Reads mSelf with no guard on the list, so it needs a list found by SysEnter.
    /// </summary>
    public CActor GetSelfActor()
    {
        return mActorDataList.mSelf;
    }

    /// <summary>
    /// Returns null when no list is held or when the self actor has no character, because -1 is
    /// never a map key.
    /// </summary>
    public CCharacter GetSelfChar()
    {
        if(mActorDataList != null)
        {
            return GetChar(mActorDataList.mSelf.mCharID);
        }
        return null;
    }

    CCharacter GetChar(int charId)
    {
        if (mCharMap.ContainsKey(charId))
        {
            return mCharMap[charId];
        }
        return null;
    }

    /// <summary>
    /// mOthers.Count, or 0 with no list; callers loop over 0 to this value minus 1.
    /// </summary>
    public int GetOtherActorCnt()
    {   
        if (mActorDataList != null)
        {
            return mActorDataList.mOthers.Count;
        }
        return 0;
    }

    /// <summary>
    /// idx indexes mOthers directly; outside 0..GetOtherActorCnt()-1 the List throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public CActor GetOtherActor(int idx)
    {
        if (mActorDataList != null)
        {
            return mActorDataList.mOthers[idx];
        }
        return null;
    }

    public CCharacter GetOtherChar(int idx)
    {
        if (mActorDataList != null)
        {
            return GetChar(mActorDataList.mOthers[idx].mCharID);
        }
        return null;
    }

    
    /// <summary>
    /// An entry exists from CreateChar until DeleteChar or SysLeave removes it.
    /// </summary>
    Dictionary<int, CCharacter> mCharMap = new Dictionary<int, CCharacter>();

    #endregion
 
    #region Refresh
    /// <summary>
    /// Every refresh method applies the same three guards: the system must be enabled or entering,
    /// the list must be non-null, and it must be the very object in mActorDataList. A list from an
    /// earlier state logs a warning and changes nothing.
    /// </summary>
    void RefreshAllChar(CActorDataList actorDataList)
    {
        if(!SysEnabled && !SysEntering)
        {
            return;
        }

        if(actorDataList == null)
        {
            return;
        }

        if(mActorDataList != actorDataList)
        {
            Log(ELogLevel.Warning, ELogTag.ActorSys, "Refreshing actorDataList is not cur vaild");
            return;
        }

        RefreshSelfChar(actorDataList);
        RefreshOthersChar(actorDataList);
    }

    void RefreshSelfChar(CActorDataList actorDataList)
    {
        if (!SysEnabled && !SysEntering)
        {
            return;
        }

        if (actorDataList == null)
        {
            return;
        }

        if (mActorDataList != actorDataList)
        {
            Log(ELogLevel.Warning, ELogTag.ActorSys, "Refreshing actorDataList is not cur vaild");
            return;
        }

        
        RefreshChar(mActorDataList.mSelf);
    }
  
    void RefreshOthersChar(CActorDataList actorDataList)
    {
        if (!SysEnabled && !SysEntering)
        {
            return;
        }

        if (actorDataList == null)
        {
            return;
        }

        if (mActorDataList != actorDataList)
        {
            Log(ELogLevel.Warning, ELogTag.ActorSys, "Refreshing actorDataList is not cur vaild");
            return;
        }

        for (int i = 0; i < mActorDataList.mOthers.Count; i++)
        {
            RefreshChar(mActorDataList.mOthers[i]);
        }
    }

    /// <summary>
    /// Rebuilds every other actor whose player id equals id. With no match nothing happens; with
    /// several matches each one is rebuilt.
    /// </summary>
    void RefreshOtherChar(CActorDataList actorDataList, ulong id)
    {
        if (!SysEnabled && !SysEntering)
        {
            return;
        }

        if (actorDataList == null)
        {
            return;
        }

        if (mActorDataList != actorDataList)
        {
            Log(ELogLevel.Warning, ELogTag.ActorSys, "Refreshing actorDataList is not cur vaild");
            return;
        }

        for (int i = 0; i < mActorDataList.mOthers.Count; i++)
        {
            if (mActorDataList.mOthers[i].mData.id == id)
            {
                RefreshChar(mActorDataList.mOthers[i]);
            }
        }
    }

    /// <summary>
    /// Delete must run first, because CreateChar overwrites mCharID. In the other order the old
    /// character's key would be lost and its entry would stay in the map.
    /// </summary>
    void RefreshChar(CActor actor)
    {
        DeleteChar(actor);
        CreateChar(actor);
    }

    void DeleteChar(CActor actor)
    {
        // An id of -1 means no character, so the actor is skipped; the old character is cleared
        // before its entry is removed.
        if (actor.mCharID != -1 && mCharMap.ContainsKey(actor.mCharID))
        {
            if (mCharMap[actor.mCharID] != null)
            {
                mCharMap[actor.mCharID].Clear();
            }
            mCharMap.Remove(actor.mCharID);
        }
    }


    void CreateChar(CActor actor)
    {
        // The id is fresh from the counter, so the Add below cannot hit an existing key.
        actor.mCharID = GeneratorCharId();
        // The last argument is true only when this actor's player id equals the local player's id.
        CCharacter character = CCharacter.Create(actor.mData.id, actor.mData.sex, actor.mData.id == CGameSystem.GetSelfID());
        // Equipment is copied into AvatarList before LoadAvatarDefault, which runs after the list
        // is filled.
        for (int i = 0; i < actor.mData.mEquipList.Count; i++)
        {

            character.AvatarList.Add(actor.mData.mEquipList[i]);
        }
        character.LoadAvatarDefault();
        // Placing the character under the root lets it survive scene loads and be destroyed with
        // the root in SysLeave.
        character.RootObj.transform.parent = mAvatarRoot.transform;
        mCharMap.Add(actor.mCharID, character);
    }

    #endregion

    #region CharOp
    /// <summary>
    /// Only toggles the active state; characters stay in the map and keep their ids.
    /// </summary>
    public void HideALLPlayer()
    {

        foreach (KeyValuePair<int,CCharacter> kv in mCharMap)
        {
            if(kv.Value != null)
            {
                kv.Value.gameObject.SetActive(false);
            }
        }
    }

    public void ShowAllPlayer()
    {
         foreach (KeyValuePair<int, CCharacter> kv in mCharMap)
        {
           if(kv.Value != null)
           {
                kv.Value.gameObject.SetActive(true);
           }
        }
    }
    
    #endregion


    #region NestedClass
    /// <summary>
    /// Links a player's data to its character's key in mCharMap; -1 means no character has been
    /// built since the last reset.
    /// </summary>
    public class CActor
    {
        public CActor(Player data)
        {
            mData = data;
        }
        public Player mData;
        public int mCharID = -1;
    }

    /// <summary>
    /// Each Refresh method looks up CActorSys and forwards itself, so it only acts while that
    /// system runs with this exact list.
    /// </summary>
    public class CActorDataList
    {
        public CActor mSelf;
        public List<CActor> mOthers = new List<CActor>();

        public void RefreshAll()
        {
            CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
            if(actorSys != null)
            {
                actorSys.RefreshAllChar(this);
            }
        }

        public void RefreshSelf()
        {
            CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
            if (actorSys != null)
            {
                actorSys.RefreshSelfChar(this);
            }
        }

        public void RefreshOthers()
        {
            CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
            if (actorSys != null)
            {
                actorSys.RefreshOthersChar(this);
            }
        }

        public void RefreshOther(ulong id)
        {
            CActorSys actorSys = CGameRoot.GetGameSystem<CActorSys>();
            if (actorSys != null)
            {
                actorSys.RefreshOtherChar(this, id);
            }
        }

        /// <summary>
        /// mSelf must be set, because it is written without a null check.
        /// </summary>
        public void ClearCharID()
        {
            mSelf.mCharID = -1;
            for (int i = 0; i < mOthers.Count; i++)
            {
                mOthers[i].mCharID = -1;
            }
        }
    }



    #endregion

}
