/*
 * Wraps static QAVEngine and QAVRoomMgr calls: the constructor creates and configures the engine,
 * EnterRoom stores the link id that ExitRoom, BeginRecord and EndRecord pass on, and Update drives
 * the engine loop.
 */
using UnityEngine;

/*
	开放给NGUI调用的接口，封装底层API调用
*/

public class VoiceRecord
{
	// 该Listener对象的生命周期需要维护到该类被释放
	private QAVListener mListener = null;

	// 该类被初始化时，就要初始化成功
	public VoiceRecord()
	{
		// If creation fails, nothing below runs and mListener stays null.
		if(QAVEngine.CreateEngine(Application.temporaryCachePath))
		{
			mListener = new QAVListener(null);
			QAVEngine.SetTeminalType(QAVDefine.QAV_TERMINAL_TYPE_PC, true);
			
			// 麦克风是否静音
			QAVEngine.SetMicMute(true);
			// 扬声器是否静音
			QAVEngine.SetSpeakerMute(true);

			QAVEngine.SetConfigs(QAVDefine.INPUT_NEED_RESAMP_BY_JAVA, 1, true);
			QAVEngine.SetConfigs(QAVDefine.INPUT_NEED_RESAMP_BY_JAVA, 2, true);
			QAVEngine.SetConfigs(QAVDefine.INPUT_NEED_RESAMP_BY_JAVA, 4, true);
			QAVEngine.InitAudioCtrl();
		}
	}

	ulong mLinkId;

	public bool EnterRoom(ulong linkId)
	{
		bool ret = QAVRoomMgr.EnterRoom((uint)CGameSystem.GetSelfID(), linkId);
		if(ret)
		{
			// The id is stored only on success, so it stays 0 until a room is entered.
			mLinkId = linkId;
		}

		return ret;
	}

	public bool ExitRoom()
	{
		// With no stored link id there is nothing to leave, so false is returned.
		if(mLinkId != 0)
			return QAVRoomMgr.ExitRoom(mLinkId);

		return false;
	}

	// Call This per Frame
	public void Update()
	{
		QAVEngine.Loop();
	}

	public void BeginRecord()
	{
		QAVRoomMgr.SpeakStatusSet(mLinkId, 1, true);
	}

	public void EndRecord()
	{
		QAVRoomMgr.SpeakStatusSet(mLinkId, 1, false);
	}
}
