/*
 * Shows a player's avatar through a dedicated camera that draws only layer 11, and lets a
 * horizontal touch drag spin it. ShowPlayer builds the avatar from the player's stored equipment
 * when there is any. Otherwise it requests wear info from the server, and the reply fills the
 * equipment list before the avatar is built. m_CurPlayeID links each request to its reply, and
 * OnDestroy removes both the camera and the avatar.
 */
using UnityEngine;

public class ShowOnePlayer : MonoBehaviour
{
    CCharacter mRankShowPlayer;
    GameObject m_RenderAvatarCameraObj;

    /// <summary>
    /// The player shown last. The wear-info reply applies to this id, so a newer ShowPlayer call
    /// made before the reply arrives redirects it.
    /// </summary>
    ulong m_CurPlayeID;

    void Awake()
    {
        GenerateAvatarCamera();
    }

    void OnDestroy()
    {
        ClearPlayer();
    }

    void Update()
    {
        if (Input.touchCount >= 1)
        {
            if (UICamera.IsClickUI())
            {
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                Vector2 deltaPos = touch.deltaPosition;

                // Only drags that are wider than 2 pixels and more horizontal than vertical spin
                // the model. For example, a frame that moves 5 pixels right turns the model by -10
                // degrees around Y.
                if (mRankShowPlayer != null && Mathf.Abs(deltaPos.x) > 2 && Mathf.Abs(deltaPos.y) < Mathf.Abs(deltaPos.x))
                {
                    // This runs only once a player has been loaded.
                    mRankShowPlayer.mAvatar.mAvatarModel.gameObject.transform.localRotation = Quaternion.Euler(0, -1 * deltaPos.x * 2, 0) * mRankShowPlayer.mAvatar.mAvatarModel.gameObject.transform.localRotation;
                }


            }
        }
    }

    public void GenerateAvatarCamera()
    {
        m_RenderAvatarCameraObj = new GameObject();
        Camera render_camera = m_RenderAvatarCameraObj.AddComponent<Camera>();
        // Nothing is cleared, so the avatar is drawn over whatever earlier cameras rendered.
        render_camera.clearFlags = CameraClearFlags.Nothing;
        render_camera.cullingMask = 1 << 11;
        render_camera.transform.position = Vector3.zero;
        render_camera.fieldOfView = 30.0f;
        render_camera.name = "RankAvatar";
    }

    /// <summary>
    /// Destroying the camera object also destroys any avatar root parented under it; the character
    /// itself is cleared afterwards.
    /// </summary>
    public void ClearPlayer()
    {
        if (m_RenderAvatarCameraObj)
        {
            DestroyImmediate(m_RenderAvatarCameraObj);
            m_RenderAvatarCameraObj = null;
        }
        if (mRankShowPlayer != null)
        {
            mRankShowPlayer.Clear();
            mRankShowPlayer = null;
        }
    }

    public void ShowPlayer(ulong playerId)
    {
        PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (null == pSys)
        {
            return;
        }

        Player player = pSys.GetPlayer(playerId);
        if (player == null)
        {
            return;
        }
        // what ever,  refreh avatar
        m_CurPlayeID = playerId;
        
        // An empty equipment list triggers a server request, and the avatar is built from the
        // reply.
        if (player.mEquipList.Count > 0)
        {
            RefreshPlayerAvatar(player);
        }
        else
        {
            NetRequestPlayerWearInfo(playerId);
        }
    }

    /// <summary>
    /// Rebuilds the character from the player's equipment, replacing any previous one. It returns
    /// false when no model loaded or the camera is gone; in those cases the new character is kept
    /// but not placed.
    /// </summary>
    bool RefreshPlayerAvatar(Player player)
    {
        if (mRankShowPlayer != null)
        {
            mRankShowPlayer.Clear();
        }
        // 角色对象
        mRankShowPlayer = CCharacter.Create(player.id, player.sex, false);
        
        for (int i = 0; i < player.mEquipList.Count; ++i)
        {
            mRankShowPlayer.AvatarList.Add(player.mEquipList[i]);
        }

        mRankShowPlayer.LoadAvatarDefault();

        CAvatar avatar = mRankShowPlayer.mAvatar;
        if (avatar.mAvatarModel == null)
            return false;

        if (m_RenderAvatarCameraObj == null)
            return false;

        {
            // Parenting the root under the avatar camera ties the model's fixed placement below to
            // that camera.
            mRankShowPlayer.RootObj.transform.parent = m_RenderAvatarCameraObj.transform;

            avatar.mAvatarModel.transform.localScale = new Vector3(1f, 1f, 1f);
            avatar.mAvatarModel.transform.eulerAngles = new Vector3(0f, 174f, 0f);

            avatar.mAvatarModel.transform.localPosition = new Vector3(-1.1f, -0.9661914f, 4.16362f);
        }
        return true;
    }

    void NetRequestPlayerWearInfo(ulong id)
    {
        CNetSys pNetSys = CGameRoot.GetGameSystem<CNetSys>();
        if (null == pNetSys)
        {
            return;
        }

        csproto.CSMsgReqBody req = new csproto.CSMsgReqBody();

        req.construct((uint)csproto.csprotoMacros.CS_REQ_GET_WEAR_INFO);

        PlayerSys pPlayerSys = CGameRoot.GetGameSystem<PlayerSys>();

        // The request asks for exactly one player's wear info.
        req.stGetWearInfo.iPlayerNum = 1;
        req.stGetWearInfo.PlayerGID = new ulong[1];
        req.stGetWearInfo.PlayerGID[0] = id;

        // The reply handler runs only on success. A failed request leaves the equipment list
        // empty, so the next ShowPlayer asks again.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_GET_WEAR_INFO, req, csproto.csprotoMacros.CS_RES_GET_WEAR_INFO, (bool success, CNetSysEvent netEvt) =>
        {
            if (success)
            {
                NetResponse_WareInfo(netEvt);
            }
        });
    }

    bool NetResponse_WareInfo(IEvent evt)
    {
        CNetSysEvent pMsgEvent = evt as CNetSysEvent;
        if (pMsgEvent == null)
        {
            return false;
        }

        PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
        Player player = pSys.GetPlayer(m_CurPlayeID);
        if (player == null)
        {
            return false;
        }

        csproto.CSResGetWearInfo pRes = pMsgEvent.mMsg.stBody.stGetWearInfo;
        if (null == pRes)
        {
            return false;
        }

        // When the server returns no entry, a fixed default outfit of five items, chosen by sex,
        // is added instead.
        if (pRes.iPlayerNum <= 0)
        {
            if (player.sex == CommonEnum.Sex.Female)
            {
                player.mEquipList.Add(102080004);
                player.mEquipList.Add(102060004);
                player.mEquipList.Add(102020004);
                player.mEquipList.Add(102070004);
                player.mEquipList.Add(102040004);
            }
            else 
            {
                player.mEquipList.Add(101080001);
                player.mEquipList.Add(101060001);
                player.mEquipList.Add(101020001);
                player.mEquipList.Add(101050001);
                player.mEquipList.Add(101040001);
            }
        }
        else
        {
            // Only the first entry is read, matching the single id requested.
            for (int i = 0; i < pRes.astWearInfo[0].iCount;++i )
                player.mEquipList.Add(pRes.astWearInfo[0].ResID[i]);
        }

        RefreshPlayerAvatar(player);

        return true;
    }
}
