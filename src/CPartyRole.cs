/*
 * Holds one party participant: its id, gender, interaction timestamps and the CCharacter that
 * renders it. One constructor builds a default-outfit character from an id and a placement object.
 * The other builds one from server partner data, including its equipment. Both attach the party
 * behaviour domain, and only non-self roles get a selection collider. CalPriority turns recent
 * interactions and distance into a score that the interaction target choice uses.
 */
using UnityEngine;

public class CPartyRole {
	private const float cAvatarHeight = 1.7f;
	private const float cAvatarWidth = 0.5f;
	private const float cActionTimeDuration = 180.0f;
	private const float cMineActionValue = 14.0f;
	private const float cActionMeValue = 8.0f;
	private const float cPosDistanceSquare = 100.0f;
	private const float cDisValueMax = 100.0f;
	private const float cDisParam = 100.0f;

	public ulong mId;
	public bool mIsSelf;
	public CommonEnum.Sex mGender;
	/// <summary>
	/// Both timestamps are in realtimeSinceStartup seconds. A value of 0 means no such interaction
	/// has happened.
	/// </summary>
	public float mLastMineActionTime;
	public float mLastActionMeTime;
	public int mRoomActionTimes;

	private CCharacter mCharacter;

	public CPartyRole() { }

	// 无pb信息的创建方法
	public CPartyRole(
		ulong id,
		CommonEnum.Sex gender,
		bool isSelf,
		GameObject obj) {
		mId = id;
		mIsSelf = isSelf;
		mGender = gender;

		mCharacter = CCharacter.Create(id, gender, isSelf);
		// Only the position is copied from the placement object; its rotation is ignored.
		mCharacter.RootObj.transform.position = obj.transform.position;
		if (gender == CommonEnum.Sex.Female) {
			// 默认头发 头 脸 身体 腿
			mCharacter.AvatarList.Add(102080004);
			mCharacter.AvatarList.Add(102060004);
			mCharacter.AvatarList.Add(102020004);
			mCharacter.AvatarList.Add(102070004);
			mCharacter.AvatarList.Add(102040004);
		} else {
			mCharacter.AvatarList.Add(101080001);
			mCharacter.AvatarList.Add(101060001);
			mCharacter.AvatarList.Add(101020001);
			mCharacter.AvatarList.Add(101050001);
			mCharacter.AvatarList.Add(101040001);
		}
		CBehavSys behavSys = CGameRoot.GetGameSystem<CBehavSys>();
		CPartyBSMSys partyBSM = CGameRoot.GetGameSystem<CPartyBSMSys>();
		behavSys.AttachDomainBehav(mCharacter, EBehavDomain.RealTimeParty);
		if (isSelf) {
			mCharacter.Name = mId.ToString();
			// 用假模型和固定坐标测试，还没有服务端坐标信息
		} else {
			mCharacter.Name = mId.ToString();
			// 添加角色选择用碰撞盒
			mCharacter.CreateCollider();
		}
		mCharacter.ShowHeadInfo();
	}
	// 有pb信息的创建方法
	public CPartyRole(csproto.PartnerInfo partnerInfo, bool isSelf) {
		mPartnerInfo = partnerInfo;
		mId = partnerInfo.ullPartnerId;
		mIsSelf = isSelf;
		mGender = (CommonEnum.Sex)partnerInfo.bGender;
		// A gender byte that is neither Female nor Male falls back to Female so a valid default
		// body can load.
		if (mGender != CommonEnum.Sex.Female
			&& mGender != CommonEnum.Sex.Male) {
			mGender = CommonEnum.Sex.Female; // 保证默认人形正常
		}

		mCharacter = CCharacter.Create(mId, mGender, mIsSelf);
		var equipInfo = partnerInfo.stWearEquipInfo;
		// Only the first bCount equipment ids are added as avatar parts.
		for (int i = 0; i < equipInfo.bCount; i++) {
			mCharacter.AvatarList.Add(equipInfo.Equip[i]);
			UnityEngine.Debug.Log("CPartyRole Add AvatarList: " + equipInfo.Equip[i]);
		}
		CBehavSys behavSys = CGameRoot.GetGameSystem<CBehavSys>();
		CPartyBSMSys partyBSM = CGameRoot.GetGameSystem<CPartyBSMSys>();
		behavSys.AttachDomainBehav(mCharacter, EBehavDomain.RealTimeParty);
		mCharacter.Name = CUtility.TdrBytesToString(partnerInfo.szNickName);
		if (mIsSelf) {
			// character里pos之前已经从PartyConnectRsp里拿到，这里不重复设置
		} else {
			// 添加角色选择用碰撞盒
			mCharacter.CreateCollider();
		}
		mCharacter.ShowHeadInfo();
	}

	#region data param
	private csproto.PartnerInfo mPartnerInfo;
	public string Name {
		get { return mCharacter.Name; }
		set { mCharacter.Name = value; }
	}

	public Vector3 mPos {
		get {
			return mCharacter.Pos;
		}
	}

	/// <summary> for interactive check </summary>
	public Bounds VisualBounds {
		get {
			// The box is centred 0.85 above the feet, which is half of cAvatarHeight. It therefore
			// spans from the feet at mPos to 1.7 above, and is 0.5 wide on x and z.
			Bounds b = new Bounds(
				mPos + 0.85f * UnityEngine.Vector3.up,
				new Vector3(cAvatarWidth, cAvatarHeight, cAvatarWidth));
			return b;
		}
	}

	public float mPriority = 0.0f;
	/// <summary>
	/// 计算优先级，每帧必须计算
	/// 用来确定互动对象问题（A点击B，由A操作）
	/// </summary>
	public void CalPriority(Vector3 selfPos) {
		// The score restarts from zero on every call, so it reflects only the current frame.
		mPriority = 0.0f;

		float curTime = Time.realtimeSinceStartup;

		// 最近一个互动
		if (mLastMineActionTime != 0.0f
			&& (curTime - mLastMineActionTime) < cActionTimeDuration) {
			mPriority += cMineActionValue;
		}
		// 最近一个被互动
		if (mLastActionMeTime != 0.0f
			&& (curTime - mLastActionMeTime) < cActionTimeDuration) {
			mPriority += cActionMeValue;
		}
		// 离摄像机越近优先级越大
		float dis = (selfPos - mPos).magnitude;
		float disValue;
		if (dis == 0.0f) {
			disValue = cDisValueMax;
		} else {
			// Closer roles score higher as 100 / distance: 20 at distance 5, 200 at 0.5. The fixed
			// 100 applies only at exactly zero, where the division cannot be done. At distance 5,
			// with the recent action above, the total is 34.
			disValue = cDisParam / dis;
		}
		mPriority += disValue;
	}
	#endregion // data param

	#region abstract
	public CCharacter Character {
		get { return mCharacter; }
	}

	public void EnterRoom() {
	}

	public void LeaveRoom() {
	}

	public void ChangeShowLevel(EAvatarShowLevel showLevel) {
		if (Character != null) {
			Character.ChangeShowLevel(showLevel);
		}
	}

	/// <summary> Call by CBehavSys </summary>
	public void Update() {
		if (Character != null) {
			Character.Update();
		}
	}

	public void Clear() {
		// Unlike ChangeShowLevel and Update, this does not check for a null character, so a role
		// made with the empty constructor has nothing to clear.
		Character.Clear();
	}
	#endregion
}
