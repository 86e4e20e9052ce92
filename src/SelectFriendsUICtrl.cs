/*
 * Runs a friend-selection screen with two friend slots. Picking an entry fills the first free slot
 * with that friend's icon and id, and removing an entry clears the slot that holds it. The removal
 * paths can turn the tips sprite back on when both slots end up empty. Index-based overloads do
 * the same by walking PlayerSys.players in enumeration order. Item audio plays one clip at a time,
 * and Update runs a timer that crossfades the current avatar to its idle clip.
 */
using System.Collections.Generic;
using UnityEngine;


public class SelectFriendsUICtrl : CBaseUICtrl
{

    /// <summary>
    /// Seven female avatar resource paths; cUIPerfabPathMale holds one male path and
    /// cUIPerfabEffPath holds two effect paths.
    /// </summary>
    public static string[] cUIPerfabPath = 
    { 
        "avatars/female/f_8001/f_8001",
        "avatars/female/f_8002/f_8002",
        "avatars/female/f_8003/f_8003",
        "avatars/female/f_8004/f_8004",
        "avatars/female/f_8005/f_8005",
        "avatars/female/f_8006/f_8006",
        "avatars/female/f_8007/f_8007",
    };

    public static string[] cUIPerfabPathMale =
    { 
        "avatars/male/m_8001/m_8001"

    };

    public static string[] cUIPerfabEffPath =
    { 
        "Prefabs/Effect/eff_model_01",
        "Prefabs/Effect/eff_model_02"
    };


    public UIEventListener eventListener_Button_Friend1;
    public UIEventListener eventListener_Button_Friend2;
    public UIEventListener eventListener_Button_BeginGame;

    public UIEventListener eventListener_Item1;
    public UIEventListener eventListener_Item2;
    public UIEventListener eventListener_Item3;
    public UIEventListener eventListener_Item4;
    public UIEventListener eventListener_Item5;

    public UISprite m_SpritebtnFriend1;
    public UISprite m_SpritebtnFriend2;
    public UISprite m_SpriteTips;

    public UISprite[] m_SpritebtnSelect;

    public GameObject[] m_Items;

    public UIPanel m_UIPanel;
    public UIScrollBar m_UIScrollBar;
    public UIButton  button_Back;

    #region  Data
    public UIGrid m_UIGird;
    public GameObject m_UIGird2;
 
    private Vector3[] mScale;
    private GameObject[] m_Avatarobj;
    private GameObject[] m_Avatarobjeff1;
    private GameObject[] m_Avatarobjeff2;
    private float clocal1 = -1.2f;
    private float clocal2 = -0.6f;
    private float clocal3;
    private float clocal4 = 0.6f;
    private float clocal5 = 1.2f;

    public UISprite mTipsBg;
    #endregion
    //选人聊天拍照用
    private float[] temps = new float[5];
    /// <summary>
    /// -1 means no avatar is current; PlaySound compares against this value, and Update crossfades
    /// only when it is set.
    /// </summary>
    private int m_TempID = -1;
    private float m_TimeAni;
    private bool m_PlayAni;
    #region framework

    void Awake()
    {
        mTipsBg.active = false;
        m_SpritebtnFriend1.active = false;
        m_SpritebtnFriend2.active = false;
        // Allocates five-slot per-avatar arrays with every scale starting at Vector3.one; both
        // friend slots and the tips background begin hidden.
        mScale = new Vector3[5];
        m_Avatarobj = new GameObject[5];
        m_Avatarobjeff1 = new GameObject[5];
        m_Avatarobjeff2 = new GameObject[5];
        for (int i = 0; i < mScale.Length; i++)
        {
            mScale[i] = Vector3.one;
        }
    }

    public CCharacter CreateAvatar(Player player)
    {
        CCharacter character = CCharacter.Create(player.id, player.sex, false);
        // Equipment is copied in list order into the new character's AvatarList before the
        // select-player mode is set and the default avatar is loaded.
        for (var i = 0; i < player.mEquipList.Count; i++)
        {
            character.AvatarList.Add(player.mEquipList[i]);
        }
        character.mAvatar.SetPlayerMode(CAvatar.AvatarMode.AvatarMode_SelectPlayer);
        character.LoadAvatarDefault();
        

        return character;
    }

    public void DestoryAllAvatar()
    {
    }


    public void SetSpritebtnFriendVisible(SelectFriendsItemCtrl selectfriend, bool visible)
    {
        // Showing fills slot 1 if it is free and otherwise slot 2; when both slots are taken, the
        // call changes nothing.
        if (visible)
        {
            if (!m_SpritebtnFriend1.active)
            {
                m_SpritebtnFriend1.active = true;

                SelectFriendsBtnFriendCtrl tmpftf = m_SpritebtnFriend1.GetComponent<SelectFriendsBtnFriendCtrl>();
                tmpftf.mId = selectfriend.mUid;
                // A uid of 0 stores the entry's mIdx as the slot id instead, although the icon is
                // still requested for the uid.
                if (selectfriend.mUid == 0)
                {
                    tmpftf.mId = (ulong)selectfriend.mIdx;
                }

                UITexture tmptt = m_SpritebtnFriend1.GetComponentInChildren<UITexture>();
                var playsys = CGameRoot.GetGameSystem<PlayerSys>();
                PlayerPlatformInfo.Instance.Set(EIconPoolType.SelectFriend, playsys.GetPlayer(selectfriend.mUid), null, tmptt);
            }
            else if (!m_SpritebtnFriend2.active)
            {
                m_SpritebtnFriend2.active = true;

                SelectFriendsBtnFriendCtrl tmpftf = m_SpritebtnFriend2.GetComponent<SelectFriendsBtnFriendCtrl>();
                tmpftf.mId = selectfriend.mUid;
                if (selectfriend.mUid == 0)
                {
                    tmpftf.mId = (ulong)selectfriend.mIdx;
                }

                UITexture tmptt = m_SpritebtnFriend2.GetComponentInChildren<UITexture>();
                var playsys = CGameRoot.GetGameSystem<PlayerSys>();
                PlayerPlatformInfo.Instance.Set(EIconPoolType.SelectFriend, playsys.GetPlayer(selectfriend.mUid), null, tmptt);
            }
        }
        else
        {
            if (m_SpritebtnFriend1.active)
            {
                SelectFriendsBtnFriendCtrl tmpftf = m_SpritebtnFriend1.GetComponent<SelectFriendsBtnFriendCtrl>();
                // A uid of 0 clears slot 1 and returns at once, leaving slot 2 and the tips sprite
                // as they are; otherwise slot 1 clears only if it holds this uid.
                if (selectfriend.mUid == 0)
                {
                    m_SpritebtnFriend1.active = false;
                    tmpftf.mId = 0;
                    return;
                }
                if (tmpftf.mId == selectfriend.mUid)
                {
                    m_SpritebtnFriend1.active = false;
                    tmpftf.mId = 0;
                }
            }
            if (m_SpritebtnFriend2.active)
            {
                SelectFriendsBtnFriendCtrl tmpftf = m_SpritebtnFriend2.GetComponent<SelectFriendsBtnFriendCtrl>();
                // Slot 2 clears when it holds the uid, or for any uid of 0, which also returns
                // before the tips check.
                if (tmpftf.mId == selectfriend.mUid)
                {
                    m_SpritebtnFriend2.active = false;
                    tmpftf.mId = 0;
                }

                if (selectfriend.mUid == 0)
                {
                    m_SpritebtnFriend2.active = false;
                    tmpftf.mId = 0;
                    return;
                }
            }
            // For example, removing uid 42 while the slots hold 42 and 7 clears slot 1 only, so
            // the tips are not turned on; removing 7 next empties both slots and shows them.
            if (!m_SpritebtnFriend2.active && !m_SpritebtnFriend1.active)
            {
                m_SpriteTips.active = true;
            }
        }
    }
    public void SetSpritebtnFriendInVisible(int idx, int itemidx)
    {
        // idx 1 or 2 picks the slot, and any other value only runs the tips check below; a slot
        // that is already hidden is left alone.
        if (idx == 1)
        {
            if (m_SpritebtnFriend1.active)
            {
                m_SpritebtnFriend1.active = false;

                // Counts entries of PlayerSys.players to reach position itemidx in dictionary
                // enumeration order. PlayEffect is called only if that many players exist, so
                // itemidx 2 needs at least 3 players.
                int count = 0;
                PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();
                foreach (KeyValuePair<ulong, Player> kvp in playsys.players)
                {
                    if (itemidx == count)
                    {
                        PlayEffect(count, false);
                        break;
                    }
                    count++;
                }
            }
        }
        else if (idx == 2)
        {
            if (m_SpritebtnFriend2.active)
            {
                m_SpritebtnFriend2.active = false;

                int count = 0;
                PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();
                foreach (KeyValuePair<ulong, Player> kvp in playsys.players)
                {
                    if (itemidx == count)
                    {
                        PlayEffect(count, false);
                        break;
                    }
                    count++;
                }
            }
        }

        if (!m_SpritebtnFriend2.active && !m_SpritebtnFriend1.active)
        {
            m_SpriteTips.active = true;
        }
    }

    public void SetSpritebtnFriendVisible(int idx, int itemidx)
    {
        if (idx == 1)
        {
            // Only a hidden slot is filled, so a second call for the same slot does nothing.
            if (!m_SpritebtnFriend1.active)
            {
                m_SpritebtnFriend1.active = true;

                UITexture tmptt = m_SpritebtnFriend1.GetComponentInChildren<UITexture>();

                // The slot's texture becomes the profile of the itemidx-th player in enumeration
                // order; with fewer players, the slot is shown with its previous texture.
                int count = 0;
                PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();
                foreach (KeyValuePair<ulong, Player> kvp in playsys.players)
                {
                    if (itemidx == count)
                    {
                        tmptt.mainTexture = kvp.Value.profile;
                        PlayEffect(count, true);
                        break;
                    }
                    count++;
                }
            }
        }
        else if (idx == 2)
        {
            if (!m_SpritebtnFriend2.active)
            {
                m_SpritebtnFriend2.active = true;

                UITexture tmptt = m_SpritebtnFriend2.GetComponentInChildren<UITexture>();

                int count = 0;
                PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();
                foreach (KeyValuePair<ulong, Player> kvp in playsys.players)
                {
                    if (itemidx == count)
                    {
                        tmptt.mainTexture = kvp.Value.profile;
                        PlayEffect(count, true);
                        break;
                    }
                    count++;
                }
            }
        }

    }

    public void SetUIItemScale(float localx)
    {
    }

    public void PlaySound(int id)
    {
        // An item that is already playing is not restarted; otherwise every item's audio is
        // stopped first so that only one plays.
        if (!m_Items[id].audio.isPlaying)
        {
            for (int i = 0; i < m_Items.Length; i++)
            {
                m_Items[i].audio.Stop();
            }
            m_Items[id].audio.Play();
        }
        if (m_TempID != id)
        {
            PlayAni(id);
        }
    }
    public void PlayAni(int id)
    {
    }
    void Update()
    {
        if (m_PlayAni)
        {
            m_TimeAni += RealTime.deltaTime;
            // The timer advances by RealTime.deltaTime. After more than 1.8 s with a current
            // avatar, that avatar crossfades to "select_idle" and the timer resets. While m_TempID
            // is -1, the timer keeps counting and m_PlayAni stays set.
            if (m_TimeAni > 1.8f && m_TempID != -1)
            {
                m_Avatarobj[m_TempID].animation.CrossFade("select_idle");
                m_PlayAni = false;
                m_TimeAni = 0;
            }
        }
    }
    public void PlayEffect(int id, bool isplay)
    {
    }


    private void OnFinishPanle()
    {
    }
    #endregion
}
