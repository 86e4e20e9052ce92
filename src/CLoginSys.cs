using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using csproto;

public class CLoginSys : CGameSystem
{
	public class LoginInfo
	{
		public EPlatform mPlatform;
		[XmlIgnore]
		public bool mLogined;
		public string mToken = string.Empty;
		public string mOpenId = string.Empty;
		public string strPf = string.Empty;
		public string strPayToken = string.Empty;

		public LoginInfo()
		{
			mLogined = false;
		}

		public void Reset()
		{
			mToken = string.Empty;
			mOpenId = string.Empty;
			mPlatform = EPlatform.ePlatform_None;
			strPayToken = string.Empty;
			strPf = string.Empty;
			mLogined = false;
		}

		public void SetOpenId(string strOpenId)
		{
			mOpenId = strOpenId;
			Debug.Log(string.Format("OpenId: {0}", strOpenId));
		}

		public void SetToken(string strToken)
		{
			mToken = strToken;
			Debug.Log("Token updated");
		}

		public void SetPf(string strpf)
		{
			strPf = strpf;
			Debug.Log("setpf "+strpf);
		}

		public void SetPayToken(string strToken)
		{
			strPayToken = strToken;
			Debug.Log("SetPayToken updated");
		}
		
		public void SetPlatform(EPlatform ePlatform)
		{
			mPlatform = ePlatform;
			Debug.Log("SetPlatform " + ePlatform.ToString() );
		}
	}

	private ulong mGID;

	private GameObject m_LoginUI;
	private CLoginUICtrl m_UICtrl;

	private ELoginMsgType mCurLoginMsgType;
	
	private CLoginSys.LoginInfo mCurLoginInfo = new CLoginSys.LoginInfo();
	
	private string LoginCfgName { get { return Application.persistentDataPath + "/Login.xml"; } }

	private bool mIsFirstLogin = true;


	private string UILoginPrefeb
	{
		get
		{
			return "UI/Login/LoginUI";
		}
	}
	
    public CLoginSys()
    {
		
    }

	public override SEventData[] GetEventMap()
	{
		return new SEventData[]{
			new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin),
			new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGOUT, OnAccountLogout),
			new SEventData(csprotoMacros.CS_NOTIFY_ACCOUNT_LOGOUT, OnNotifyAccountLogout)};
	}

	bool OnAccountLogin(IEvent evt)
	{
		CNetSysEvent eventMsg = (evt as CNetSysEvent);
		if (eventMsg != null)
		{
			CSMsgResponse msg = (eventMsg.GetParam1() as CSMsgResponse);

			if (msg.stBody.stAccLogin.dwResult == 0)
			{
				mGID = msg.stBody.stAccLogin.stDetail.stAccInfo.ullAccountGID;
				mCurLoginInfo.mLogined = true;

				if (CGameRoot.CurState == EStateType.RoleSelect)
					CGameRoot.SwitchToState(EStateType.MainPage);
				else if(CGameRoot.CurState == EStateType.Login)
				{
					StartCoroutine(LoadingAfterLoginCo());
				}
			}
			else if (msg.stBody.stAccLogin.dwResult == (uint)100001)
			{
				// 进入动画场景
				CGameRoot.SwitchToState(EStateType.PlayVideo);
			}
			else
			{
				if (m_UICtrl != null)
				{
					m_UICtrl.ShowLoginBtn();
				}
				RemindNetResult((int)msg.stBody.stAccLogin.dwResult);
			}
		}
		return false;
	}

	public void AccountLoginOut()
	{
		StartCoroutine(ReqAccountLoginOut());
	}

	public IEnumerator ReqAccountLoginOut()
	{
		CSMsgReqBody msgBody = new CSMsgReqBody();
		msgBody.construct(csprotoMacros.CS_REQ_ACCOUNT_LOGOUT);
		msgBody.stAccLogout.ullAccountGID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
		CGameRoot.GetGameSystem<CNetSys>().SendMsg(msgBody, csprotoMacros.CS_REQ_ACCOUNT_LOGOUT);
		
		CEvtWaiter waitLogin = new CEvtWaiter(csprotoMacros.CS_RES_ACCOUNT_LOGOUT, 1.0f);
		
		yield return StartCoroutine(EventMgr.WaitEvent(waitLogin));
		
		CGameRoot.SwitchToState(EStateType.Login);

		CGameRoot.GetGameSystem<CNetSys>().DisConnect(ENetConnectType.ConnectTypeStart);
		MSDK.Instance.Logout();

		mCurLoginInfo.Reset();

		//通知登出事件，各个系统响应注销清除
		EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.LoginOut));
	}

	bool OnAccountLogout(IEvent evt)
	{
		CNetSysEvent Event = (evt as CNetSysEvent);

		RemindNetResult((int)Event.mMsg.stBody.stAccLogout.dwResult);

		CGameRoot.SwitchToState(EStateType.Login);
		CGameRoot.GetGameSystem<CNetSys>().DisConnect(ENetConnectType.ConnectTypeStart);
		MSDK.Instance.Logout();
			
		mCurLoginInfo.Reset();

		//通知登出事件，各个系统响应注销清除
		EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.LoginOut));
		return false;
	}

	bool OnNotifyAccountLogout(IEvent evt)
	{
		//其他终端登录通知我下线
		CNetSysEvent Event = (evt as CNetSysEvent);
		if (ErrorCode.CS_ERR_ACCOUNT_IS_BANNED == Event.mMsg.stBody.stNotifyLogout.iReason)
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", CUtility.TdrBytesToString(Event.mMsg.stBody.stNotifyLogout.szDesc));
		}

		if (CGameRoot.CurState != EStateType.RoleSelect)
		{
			RemindNetResult(Event.mMsg.stBody.stNotifyLogout.iReason);
		}

		CGameRoot.SwitchToState(EStateType.Login);
		CGameRoot.GetGameSystem<CNetSys>().DisConnect(ENetConnectType.ConnectTypeStart);
		MSDK.Instance.Logout();
		
		return false;
	}
	
	public bool IsWeiXin
	{
		get
		{
			return mCurLoginInfo.mPlatform == EPlatform.ePlatform_Weixin;
		}
	}
	
	public EPlatform Platform
	{
		get
		{
			return mCurLoginInfo.mPlatform;
		}
	}
	
	public bool IsLogined
	{
		get
		{
			return mCurLoginInfo.mLogined;
		}
	}
	
	public string Token
	{
		get
		{
			return mCurLoginInfo.mToken;
		}
	}

	public string OpenId
	{
		get
		{
			return mCurLoginInfo.mOpenId;
		}
	}

	public ulong GID
	{
		get
		{
			return mGID;
		}
	}
	
	public void OnLoginNotify(string strFlag)
	{
		Debug.Log ("login notify received");
		mCurLoginInfo.Reset();

		CGameSystem.Log(ELogLevel.Verbose, ELogTag.Login, "login notify received");

		KeyValueParser kvParser = new KeyValueParser();

		kvParser.Parse(strFlag);
		
		int iFlag = kvParser.GetIntValue("Flag");
		ECallBackFlag eFlag = (ECallBackFlag)iFlag;

		switch(eFlag)
		{
		case ECallBackFlag.eFlag_Succ:

			mCurLoginInfo.SetOpenId(kvParser.GetStringValue("OpenId"));
			mCurLoginInfo.SetToken(kvParser.GetStringValue("Token"));
			mCurLoginInfo.SetPf(kvParser.GetStringValue("PF"));
			mCurLoginInfo.SetPayToken(kvParser.GetStringValue("PayToken"));
			mCurLoginInfo.SetPlatform((EPlatform)kvParser.GetIntValue("Platform"));
			AutoLogin();
			break;

		default:
			CGameSystem.Log(ELogLevel.Error, ELogTag.Login, "login failed flag = " + eFlag);
			break;
		}
	}

	private CLoginSys.LoginInfo LoadLoginConfig()
	{
		return (CLoginSys.LoginInfo)XMLHelper.DeSerializerObjectFromAssert("Config/Login", typeof(CLoginSys.LoginInfo));
	}
	
	public void GerenateLoginInfo(EPlatform ePlatform)
	{
		CLoginSys.LoginInfo config = LoadLoginConfig();
		
		mCurLoginInfo.Reset();
		if (config != null)
		{
			mCurLoginInfo.mOpenId = config.mOpenId;
			mCurLoginInfo.mToken = config.mToken;
			mCurLoginInfo.mPlatform = config.mPlatform;
		}
		else
		{
			Debug.Log("Login.xml加载失败，请核对Login.xml是否配置正确");
		}
	}
	
	public void AutoLogin()
	{
		CGameRoot.GetGameSystem<CMaskSys>().ShowMask(0);
		
		if (CGameSystem.NetSys != null)
		{
			NetSys.ConnectServer(mCurLoginInfo.mPlatform,
								(bool bConnected) =>
							{
								CGameRoot.GetGameSystem<CMaskSys>().HideMask();
								if(bConnected)
								{
									SendLoginMsg(mCurLoginInfo, mIsFirstLogin ? ELoginMsgType.First : ELoginMsgType.Login);
									mIsFirstLogin = false;
								}
								else
								{
									CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "连接服务器失败!");
									if (m_UICtrl != null)
									{
										m_UICtrl.ShowLoginBtn();
									}
								}
							});
		}
	}

	private IEnumerator LoadingAfterLoginCo()
	{
		CLogSys logSys = CGameRoot.GetGameSystem<CLogSys>();
		IEnumerator iter = logSys.CheckSubmit();
		float rate = 0.01f;
		m_UICtrl.ShowLoadingUI();
		yield return null;
		m_UICtrl.StartProgress();
		while (iter.MoveNext())
		{
			m_UICtrl.SetProgress(rate);
			rate += 0.01f;
			yield return null;
		}
		m_UICtrl.SetProgress(1.0f);
		CGameRoot.SwitchToState(EStateType.MainPage);
	}

	private void SaveLoginConfig()
	{
	}
	
	public override bool SysEnter()
	{
		mCurLoginInfo.Reset();
		StartCoroutine(ShowLoginUICo());
		return false;
	}

	public override void SysLastLeave()
	{
		if (m_UICtrl != null)
		{
			m_UICtrl.ReleaseTexture();
			GameObject.Destroy(m_LoginUI.gameObject);
		}
		m_LoginUI = null;
		m_UICtrl = null;

		Resources.UnloadUnusedAssets();
	}

	
	IEnumerator ShowLoginUICo()
	{
		// show login ui
		GameObject go = Resources.Load(UILoginPrefeb) as GameObject;
		m_LoginUI = GameObject.Instantiate(go) as GameObject;
		GameObject.DontDestroyOnLoad(m_LoginUI);

		CEnvTestSys ets = CGameRoot.GetGameSystem<CEnvTestSys>();
		if (ets != null)
		{
			ets.InitialTest();
		}

		m_UICtrl = m_LoginUI.GetComponent<CLoginUICtrl>();

		yield return new WaitForSeconds(2.0f);

		yield return StartCoroutine(CGameRoot.GetGameSystem<CPopNoticeSys>().ShowLoginNotice());


		if (mIsFirstLogin)
		{
			RefreshToken();
		}


		m_UICtrl.ShowLoginBtn();
		
		NoticeSys noticeSys = CGameRoot.GetGameSystem<NoticeSys>();
		if (noticeSys != null)
		{
			noticeSys.InitNotice();
			noticeSys.ShowLoginNotice();
		}
	}

	public void RefreshFromConfig()
	{
		CLoginSys.LoginInfo config = LoadLoginConfig();
		
		if (config != null)
		{
			mCurLoginInfo.mOpenId = config.mOpenId;
			mCurLoginInfo.mToken = config.mToken;
			mCurLoginInfo.mPlatform = config.mPlatform;

			AutoLogin();
		}
		else
		{
			Debug.LogError("Login.xml配置读取失败，请检查配置是否正确！");
		}
	}
	
	private void RefreshToken()
	{
		MSDK.Instance.RefreshToken();
	}

	
	public override void SysUpdate()
	{
	}

	public ELoginMsgType CurLoginMsgType 
	{ get{ return mCurLoginMsgType; } }
	
	public void SendLoginMsg(CLoginSys.LoginInfo loginInfo, ELoginMsgType type)
	{
		mCurLoginMsgType = type;
		byte eAccountType = (byte)CUtility.GetPlatform();
		CSReqAccountLogin reqBody = new CSReqAccountLogin();
		
		byte[] openid = System.Text.Encoding.UTF8.GetBytes(loginInfo.mOpenId);
		byte[] token = System.Text.Encoding.UTF8.GetBytes(loginInfo.mToken);
		byte[] pf = System.Text.Encoding.UTF8.GetBytes(loginInfo.strPf);
		byte[] paytoken = System.Text.Encoding.UTF8.GetBytes(loginInfo.strPayToken);
		Array.Copy(token, reqBody.szAccessToken, token.Length);
		Array.Copy(openid, reqBody.szOpenID, openid.Length);
		Array.Copy(pf, reqBody.szPF, pf.Length);
		Array.Copy(paytoken, reqBody.szPayToken, paytoken.Length);
		
		reqBody.wScreenHight = (ushort)Screen.height;
		reqBody.wScreenWidth = (ushort)Screen.width;
		
		
		if (type == ELoginMsgType.First || type == ELoginMsgType.RoleChange)
		{
			reqBody.bAccountType = 1;
		}
		else
		{
			reqBody.bAccountType = 2;
		}
		
		byte bDeviceType = 1;
#if UNITY_IPHONE
		bDeviceType = (byte)EDeviceType.EDEVICE_IOS;
#else
		bDeviceType = 2;
#endif
		reqBody.bDeviceType = bDeviceType;
		reqBody.bAccountType = (byte)eAccountType;
		reqBody.dwCltVersion = 8;
		
		string strVersion = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.GetVersion();
		CUtility.StringToTdrBytes(reqBody.szClientVersion, strVersion);
		
		CSMsgReqBody req = new CSMsgReqBody();
		req.stAccLogin = reqBody;
		
		CGameSystem.NetSys.SendMsg(req, csprotoMacros.CS_REQ_ACCOUNT_LOGIN);

		StartCoroutine(ShowMaskCo());
    }

	private IEnumerator ShowMaskCo()
	{
		using (MaskHolder holder = new MaskHolder())
		{
			CEvtWaiter evtWaiter = new CEvtWaiter(csprotoMacros.CS_RES_ACCOUNT_LOGIN);
			yield return StartCoroutine(CGameRoot.GetGameSystem<CEventMgr>().WaitEvent(evtWaiter));

			//other wise return, because login failed message will open a messagebox
			if (evtWaiter.mState == EEvtWaiterState.OutOfTime && m_LoginUI != null)
			{
				m_UICtrl.ShowLoginBtn();
			}
		}
	}

	public void SendLoginMsg(ELoginMsgType type)
	{
		if (IsWeiXin)
		{
			RefreshToken();
		}
		else
		{
			mCurLoginInfo.mLogined = false;
			SendLoginMsg(mCurLoginInfo, type);
		}
	}
	
}
