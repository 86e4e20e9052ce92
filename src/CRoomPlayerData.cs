/*
 * Holds one room player's state, stored by player id in the room data's mPlayerDic: character,
 * ready, owner and load flags, and worn equipment.
 */
using UnityEngine;
using csproto;

public class CRoomPlayerData
{
	public CCharacter mCharacter;
	public ulong mId;
	public int mPlayerIdx;
	public bool mReady;
	public bool mOwner;
	public byte mSex;
	public bool mLoaded;
	public CSWearEquipInfo mWearEquip;

	public CRoomPlayerData()
	{

	}

	/// <summary>
	/// The null check makes repeated calls harmless.
	/// </summary>
	public void Clear()
	{
		if (mCharacter != null)
		{
			mCharacter.Clear();
		}
		mCharacter = null;
	}

	/// <summary>
	/// Builds a new CSWearEquipInfo and copies only the first bCount Equip entries from wearinfo.
	/// </summary>
	public void CopyWear(CSWearEquipInfo wearinfo)
	{
		mWearEquip = new CSWearEquipInfo();
		mWearEquip.bCount = wearinfo.bCount;
		for (int i = 0; i < wearinfo.bCount; ++i) 
		{
			mWearEquip.Equip[i] = wearinfo.Equip[i];
		}
	}		
}
