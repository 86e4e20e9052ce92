/*
 * Keeps the player's mail grouped by raw mail type and builds the rows of a four-tab mail window
 * from it. A mail-list response fills m_AllMailDic and the main-page badge. ShowMainMailUI then
 * fills the notice, friend, system and gift-log tabs in one of two ways: by instantiating one row
 * per mail, or, when m_bUseInfinite is set, by binding per-tab lists to scroll views that call
 * back for each visible row. Claiming an attachment sends a request, and its success response
 * removes the mail from the cache or scroll view and refreshes red points and empty-tab flags.
 * Type 8 subtype 2 mails are not listed; they pop up after a delay and send a delete request when
 * closed, and logout clears every cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using csproto;
using System.Reflection;

/// <summary>
/// Derives from CGameSystem: SysEnter resets state on entry, GetEventMap routes network and logout
/// events to the handlers below, and StartCoroutine runs the delayed pop-ups.
/// </summary>
public class MailSys : CGameSystem
{
	private CRecordMgrSys mRecord;
	/// <summary>
	/// Callback signature for a finished icon load aimed at a row that is not recycled; SysEnter
	/// installs OnDownloadFinishDelegate as the handler.
	/// </summary>
	public delegate void DownloadFinishDelegate(MailItemUI itemUI, int id, Texture tex);
	/// <summary>
	/// Variant for scroll-view rows: the row is located again by tab and data index, because the
	/// GameObject may meanwhile hold another mail.
	/// </summary>
	public delegate void DownloadFinishDelegateByItemIdx(int TablIdx, int dataIdx, int id, Texture tex);
	public DownloadFinishDelegate downloadFinishDelegate;
	public DownloadFinishDelegateByItemIdx downloadFinishDelegatebyItemIdx;
	/// <summary>
	/// Controller whose m_InfiniteScrollView and m_Table arrays are indexed by tab (0 notice, 1
	/// friend, 2 system, 3 gift log); the scroll-view path, the icon callbacks and DeleteMailInDic
	/// read it directly.
	/// </summary>
	public MailSysCtrl m_MailSysCtrl;

	/// <summary>
	/// Server mail keyed by raw chMailType; each list holds mails in arrival order until a sort
	/// reorders it in place. It is cleared only by SysEnter and logout, so repeated list responses
	/// append to it.
	/// </summary>
	private Dictionary<int ,List<CSMailDataEx >>  m_AllMailDic = new Dictionary<int, List<CSMailDataEx>>();
	/// <summary>
	/// Pending pop-up messages; entries are only appended or cleared all at once, so each entry's
	/// idx equals its list position.
	/// </summary>
	List<CMailMsgData> m_MailMsgData = new List<CMailMsgData>(); 

	/// <summary>
	/// Row data sources for the scroll-view system, friend and gift-log tabs: row data index i
	/// reads element i, and deleteItem1/2/3 remove by that same index to keep the two aligned.
	/// </summary>
	private List<CSMailDataEx>  m_SystemMailData = new List<CSMailDataEx>();
	private List<CSMailDataEx>  m_FriendMailData = new List<CSMailDataEx>();

	private List<CSMailDataEx>  m_GifLogMailData = new List<CSMailDataEx>();
	/// <summary>
	/// Sender names bound to the dance scroll view; ProcessMailDanceInfinite appends to it.
	/// </summary>
	private List<string>   m_DanceMailData = new List<string>();

	/// <summary>
	/// Both gift-log fill methods reset this to 0; GetGiftLogMailCount returns it.
	/// </summary>
	private int m_ToalGiftLogMailCount;

	private GameObject m_NoticeMailEnevlop;
	private GameObject m_MainMailUI;
	private GameObject m_DanceUI;
	public MailSysCtrl m_Test1;
	public MailSysCtrl m_Test2;
	/// <summary>
	/// Chooses the scroll-view path in ShowMainMailUI and OnNetResponse_GetMailResult; false means
	/// one instantiated row per mail.
	/// </summary>
	public bool m_bUseInfinite;
	private string m_MainUIPath = "UI/Mail/MailMainUI";
	private string m_MainDanceUIPath = "UI/Mail/MailDanceUI";

	/// <summary>
	/// These values serve three roles: tab index into the controller arrays, ShowNoMail slot, and
	/// raw mail-type key into m_AllMailDic (key 0 feeds the system tab, 1 friend, 3 and 4 gift
	/// log). Red-point slots run one lower than the tab: the friend count goes to slot 0, system to
	/// slot 1, gift log to slot 2.
	/// </summary>
	private enum MAIL_DISPLAY_TYPE
	{
		NULL = -1,
		Notice = 0,
		Friend = 1,
		System = 2,
		GiftLog = 3,
		Dance = 4,
	}

	/// <summary>
	/// Raw mail-type numbering; OnNetResponse_GetMailList compares chMailType against its GiftLog
	/// (3) and Dance (4) values.
	/// </summary>
	public enum MailType
	{
		MailType_Notice,
		MailType_Friend,
		MailType_System,
		MailType_GiftLog,
		MailType_Dance
	}
	/// <summary>
	/// Cache entry that pairs a server mail with its row: ItemUI is the instantiated or recycled
	/// GameObject, and m_DataIdx is the scroll-view data index used to delete that row later.
	/// </summary>
	public class CSMailDataEx
	{
		public CSMailData mailData;
		public GameObject  ItemUI;
		public int m_DataIdx = 0;
		/// <summary>
		/// The only property on the class, so it is the only name ListSort can sort by; it is
		/// filled from dwMailSendTime when a list response arrives.
		/// </summary>
		public System.DateTime sendTime { get; set; }
	}

	/// <summary>
	/// Queued pop-up message; idx is the position ShowMailMsgData uses to find it again.
	/// </summary>
	public class CMailMsgData
	{
		public int idx = 0;
		public CSMailData mailData;
	}

	/// <summary>
	/// Per-sender dance totals stored in m_NormalizeDanceData; ItemUI is the single row shown for
	/// that sender.
	/// </summary>
	public class NomalizeDanceData
	{
		public int totalDanceParterCount = 0;
		public int totalCoins = 0;
		public GameObject  ItemUI;
		public string sendName = string.Empty;

		public NomalizeDanceData()
		{
			totalDanceParterCount = 0;
			totalCoins = 0;
			sendName = string.Empty;
		}
	}
	public bool m_bClickGifLogTable = false;

	/// <summary>
	/// Keyed by sender display name, so two senders with the same name share one entry.
	/// </summary>
	private Dictionary<string, NomalizeDanceData> m_NormalizeDanceData = new Dictionary<string, NomalizeDanceData>();

	private bool m_bShowCheckLovePoints = false;
	/// <summary>
	/// Maps each protocol message or system event to its handler; logout arrives three ways
	/// (response, system event, server notification), and all of them go to OnLogOut.
	/// </summary>
	public override SEventData[] GetEventMap()
	{
		return new SEventData[]{
			new SEventData( csprotoMacros.CS_RES_GET_MAIL_LIST, OnNetResponse_GetMailList),
			new SEventData( csprotoMacros.CS_RES_GET_MAILACCESSORY, OnNetResponse_GetMailResult),
			new SEventData( csprotoMacros.CS_RES_ACCOUNT_LOGOUT, OnLogOut),
			new SEventData( (int)ESysEvent.LoginOut, OnLogOut),
			new SEventData( csprotoMacros.CS_NOTIFY_ACCOUNT_LOGOUT, OnLogOut),
		};
	}

	/// <summary>
	/// Resets local position and scale after reparenting, so a row takes its place in the table
	/// instead of keeping the prefab's offsets.
	/// </summary>
	public void TransformIdentity(Transform t)
	{
		t.localPosition = new Vector3(0f, 0f, 0f);
		t.localRotation = new Quaternion();
		t.localScale = new Vector3(1f, 1f, 1f);
	}
	/// <summary>
	/// Caches the record manager used for equipment lookups and installs both icon-download
	/// callbacks; the pending pop-up list is cleared only by OnLogOut.
	/// </summary>
	public override bool SysEnter()
	{
		m_bClickGifLogTable = false;
		mRecord = CGameRoot.GetGameSystem<CRecordMgrSys>();
		m_AllMailDic.Clear();
		downloadFinishDelegate = OnDownloadFinishDelegate;
		downloadFinishDelegatebyItemIdx = OnDownloadFinishDelegatebyItemIdx;
		m_SystemMailData.Clear();
		m_FriendMailData.Clear();
		m_GifLogMailData.Clear();
		m_DanceMailData.Clear();
		return true;
	}

	/// <summary>
	/// Clearing m_MailMsgData here means a ShowMailMsgData coroutine that is still waiting finds
	/// its idx out of range and shows nothing.
	/// </summary>
	private bool OnLogOut(IEvent evt)
	{
		m_AllMailDic.Clear();
		m_SystemMailData.Clear();
		m_FriendMailData.Clear();
		m_GifLogMailData.Clear();
		m_DanceMailData.Clear();
		m_MailMsgData.Clear();
		return true;
	}

	/// <summary>
	/// Walks the first chMailCount entries of astMailList. Types 3 and 4 are dropped, type 8 with
	/// subtype 2 becomes a queued pop-up, other type-8 mails are dropped, and everything else is
	/// appended under its type. Example: two type-1 mails and one type-0 mail give key 1 with two
	/// entries, key 0 with one, and a badge of 3.
	/// </summary>
	bool OnNetResponse_GetMailList(IEvent evt)
	{
		CNetSysEvent sysEvent = (CNetSysEvent)evt;
		CSResGetMailList stGetMailList = sysEvent.mMsg.stBody.stGetMailList;
		for (var i = 0; i < stGetMailList.chMailCount; ++i)
		{
			var mailData = stGetMailList.astMailList[i];
			var type = (int)mailData.chMailType;
			if (type == (int)MailType.MailType_GiftLog ||type == (int)MailType.MailType_Dance)
			{
				continue;
			}
			if (mailData.chMailType != 8)
			{
				// The first mail of a type creates its list; both branches build the same entry,
				// with sendTime converted to local time so that ListSort can order it.
				if (!m_AllMailDic.ContainsKey((int)mailData.chMailType))
				{
					List<CSMailDataEx> list = new List<CSMailDataEx>();
					CSMailDataEx ex = new CSMailDataEx();
					ex.mailData = mailData;
					ex.ItemUI = null;
					ex.sendTime = CUtility.ServerTimeToLocalTime(mailData.dwMailSendTime);
					list.Add(ex);
					m_AllMailDic.Add((int)mailData.chMailType, list);
				}
				else
				{
					List<CSMailDataEx> list = m_AllMailDic[(int)mailData.chMailType];
					CSMailDataEx ex = new CSMailDataEx();
					ex.mailData = mailData;
					ex.ItemUI = null;
					ex.sendTime = CUtility.ServerTimeToLocalTime(mailData.dwMailSendTime);
					list.Add(ex);
				}
				// A nonzero sender whose player record has no avatar url triggers a platform-info
				// request for that one id; RefreshHeadIcon later loads the icon from this url.
				if (mailData.ullMailFrom > 0)
				{
					Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(mailData.ullMailFrom);
					if(string.IsNullOrEmpty(player.url))
					{
						List<UInt64> ids = new List<UInt64>();
						ids.Add(mailData.ullMailFrom);
						CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(ids);
					}
				}
				
			}
			else if (mailData.chMailType == 8 && mailData.chMailSubType == 2)
			{
				// The current count becomes the entry's index, and the coroutine receives it so it
				// can find the entry again after its delay.
				int nCount = m_MailMsgData.Count;
				CMailMsgData msgData = new CMailMsgData();
				msgData.idx = nCount;
				msgData.mailData = mailData; 
				m_MailMsgData.Add(msgData);
				StartCoroutine("ShowMailMsgData", nCount);
			}
		}

		// The badge shows GetTotalMailCount, which leaves out keys 3 and 4.
		CMainPageSys mainUISys = CGameRoot.GetGameSystem<CMainPageSys>();
		if (mainUISys)
		{
			mainUISys.SetMailBadge(GetTotalMailCount());
		}

		return false;
	}

	/// <summary>
	/// Waits two seconds, then shows the mail content in an OK box; closing the box sends a delete
	/// request for that mail. The bounds check covers the list having been cleared by logout during
	/// the wait.
	/// </summary>
	IEnumerator ShowMailMsgData(int idx)
	{
		yield return new WaitForSeconds(2f);
		int nCount = m_MailMsgData.Count;
		if (idx < nCount)
		{
			var data = m_MailMsgData[idx]; 
			string msgText = CUtility.TdrBytesToString(data.mailData.szContent);
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("邮件提示", msgText, (EMsgBoxBtnType btnType, bool hideByCode) => 
			{
				// The delete request reuses the mail's own device type, type and index; no local
				// cache changes here.
				DeleteMailMsg(data.mailData.bDeviceType, (byte)data.mailData.chMailType, data.mailData.iMailIndex);
			});
		}
	}

	/// <summary>
	/// Sorts every cached list under keys 0 to 7 newest first, in place, so the dictionary's own
	/// lists are reordered.
	/// </summary>
	void SortAllMailList()
	{
		for (int j = 0; j < 8; ++j)
		{
			if (m_AllMailDic.ContainsKey(j))
			{
				List<CSMailDataEx> list1 = m_AllMailDic[j];
				ListSort(list1, "sendTime", "desc");
			}
		}
	}

	/// <summary>
	/// Sorts in place by the named property. Values are compared by their own ordering through
	/// IComparable. A rule other than "asc"/"desc" leaves the list untouched; an exception
	/// thrown during the sort is only logged.
	/// </summary>
	private static void ListSort(List<CSMailDataEx> sortList, string field, string rule)
	{
		// The rule is compared in lower case, so DESC or Asc are accepted as well.
		if (!string.IsNullOrEmpty(rule) && (rule.ToLower().Equals("desc") || rule.ToLower().Equals("asc")))
		{
			try
			{											                
				List<CSMailDataEx> getList = sortList;		                                                          
				// Properties are looked up by reflection on every comparison. GetProperty finds
				// properties only, so an unknown name yields null; the comparison then throws, and
				// the catch below only logs it.
				getList.Sort(delegate(CSMailDataEx info1, CSMailDataEx info2)
				{
					Type _type = typeof(CSMailDataEx);											 
					PropertyInfo[] properties = _type.GetProperties();						                          
					PropertyInfo _property = _type.GetProperty(field);						   
					// asc compares info1 to info2, and desc swaps the operands: with send times
					// 09:00 and 11:00, desc puts the 11:00 mail first.
					return rule.ToLower().Equals("asc")
						? ((IComparable)_property.GetValue(info1, null)).CompareTo(_property.GetValue(info2, null))
						: ((IComparable)_property.GetValue(info2, null)).CompareTo(_property.GetValue(info1, null));
				});
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}
		else
		{
			Debug.Log("ruls is wrong");
		}
	}

	public void NormailizeDanceList()
	{
		m_NormalizeDanceData.Clear();
		if (m_NormalizeDanceData.Count > 0)
		{
			List<NomalizeDanceData> nomalizeDanceDataList = new List<NomalizeDanceData>();
			foreach (var key in m_NormalizeDanceData.Keys)
			{
				nomalizeDanceDataList.Add(m_NormalizeDanceData[key]);
			}
			nomalizeDanceDataList.Sort((NomalizeDanceData n1, NomalizeDanceData n2) => {return n2.totalCoins.CompareTo(n1.totalCoins);});
			m_NormalizeDanceData.Clear();
			foreach (var n in nomalizeDanceDataList)
			{
				m_NormalizeDanceData.Add(n.sendName, n);
			}
		}
	}

	/// <summary>
	/// Builds one notice row for each NoticeSys mail notice that has text or an image url, then
	/// sets the notice tab's empty flag and repositions the table. It returns early until SysEnter
	/// has cached the record manager.
	/// </summary>
	public void ProcessMailNotice(UITable uitable, GameObject kItem)
	{
		if (mRecord == null)
		{
			return;
		}
		NoticeSys noticeSys = CGameRoot.GetGameSystem<NoticeSys>();
		if (noticeSys != null && noticeSys.m_mailNotice.Count != 0 )
		{
			for (int i = 0; i < noticeSys.m_mailNotice.Count; ++i )
			{
				var notice = noticeSys.m_mailNotice[i];

				string displayText = CUtility.TdrBytesToString(notice.szNoticeText);
				Debug.Log("displayText");
				string url = CUtility.TdrBytesToString(notice.szImgURL);
				// A notice with neither text nor an image url gets no row.
				if (displayText == string.Empty && url.Length == 0)
				{
					continue;
				}
				string beginTime = CUtility.TdrBytesToString(notice.szBeginTime);
				// Keeps the begin-time text before the first '|', which the text must contain.
				beginTime = beginTime.Substring(0, beginTime.IndexOf('|'));

				GameObject go = (GameObject)GameObject.Instantiate(kItem);
				MailItemUI itemUI = go.GetComponent<MailItemUI>();
				if (kItem == null)
				{
					Debug.Log("ProcessMailData MailItemUI null");
				}
				itemUI.SetMailSys(this);
				go.transform.parent = uitable.transform;

				// The row is named after the notice id.
				go.name = notice.iID.ToString();
				TransformIdentity(go.transform);
				string playerName = CUtility.TdrBytesToString(notice.szNoticeTitle);
				itemUI.SetPlayerName(playerName);
				itemUI.SetDisplayText(displayText);
				itemUI.SetSendTime(beginTime);
				itemUI.SetNotice(true);
				// With an image url, the row records the resource name in m_noticeTexName and
				// hides its text label; without one, the text label is shown.
				if (url.Length > 0)
				{
					Texture noticeTex = (Texture)Resources.Load(url);
					itemUI.m_noticeTexName = url;
					itemUI.m_DisPlayText.enabled = false;
				}
				else
				{
					itemUI.m_noticeTexName = string.Empty;
					itemUI.m_DisPlayText.enabled = true;
				}
				// Reuses the UIEventListener already on the copy, or adds one, so SetNoticeClick
				// always receives a listener.
				UIEventListener listener = go.GetComponent<UIEventListener>();
				if (listener == null)
				{
					listener = go.AddComponent<UIEventListener>();
				}
				itemUI.SetNoticeClick(listener);
				// The row's item index is its position i in m_mailNotice.
				itemUI.SetMailItemIdx(i);
			}
		}

		if (noticeSys.m_mailNotice.Count == 0)
		{
			var mainCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			mainCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Notice, true);
		}
		else
		{
			var mainCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			mainCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Notice, false);
		}
		uitable.Reposition();
	}

	/// <summary>
	/// Opens the notice through NoticeSys and hides the mail window; CloseMailNotice is subscribed
	/// to the notice close event so the window comes back. The += runs again on each call.
	/// </summary>
	public void ShowNotice(GameObject go,int idx)
	{
		if (m_MainMailUI)
		{
			NoticeSys noticeSys = CGameRoot.GetGameSystem<NoticeSys>();
			if (noticeSys != null) 
			{
				noticeSys.ShowMailNotice(go);
				noticeSys.m_UICtrl.m_onCloseClick += CloseMailNotice;
				m_MainMailUI.gameObject.SetActive(false);
			}
		}
	}

	public void CloseMailNotice()
	{
		if (m_MainMailUI)
		{
			m_MainMailUI.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Builds two CSMailData entries locally with random sender names and attachments, with no
	/// network message involved; each gets type 8 and subtype 2.
	/// </summary>
	void AutoGenItem()
	{
		List<CSMailData> mailData = new List<CSMailData>();
		for (int i = 0;i < 2;++i)
		{
			CSMailData data = new CSMailData();
			data.chMailType = 8;
			if (data.chMailType == 5)
			{
				data.chMailType = 5; 
			}

			if (data.chMailType == 8)
			{
				data.chMailSubType = 2;
			}

			data.iMailIndex = i;
			// The sender name is a random number from 1000 to 2999, written into the fixed byte
			// field.
			CUtility.StringToTdrBytes(data.szMailFromName, UnityEngine.Random.Range(1000, 3000).ToString());
			// The send time is the current time of day in milliseconds: at 14:05:30 it is (5*60 +
			// 14*3600 + 30)*1000 = 50730000.
			data.dwMailSendTime = (uint)(DateTime.Now.Minute * 60 + DateTime.Now.Hour * 60 * 60 + DateTime.Now.Second)*1000;
			// Unity's integer Random.Range excludes its upper bound, so type is 0 to 5, and 3 is
			// then folded into 0.
			int type = UnityEngine.Random.Range(0, 6);
			if (type == 3)
			{
				type = 0;
			}

			if (data.chMailType == 5)
			{
				type = 0;
			}
			if (type == 0)
			{
				data.stAccessory.chType = 0;
				data.stAccessory.stUAccessory.iGold = UnityEngine.Random.Range(0, 100);
			}
			else if (type == 1)
			{
				data.stAccessory.chType = (sbyte)type;
				data.stAccessory.stUAccessory.stItem = new CSAccItem();
				data.stAccessory.stUAccessory.stItem.dwItemID = 123456789;
				data.stAccessory.stUAccessory.stItem.wCount = (ushort)UnityEngine.Random.Range(10, 40);
			}
			else if (type == 2)
			{
				data.stAccessory.chType = (sbyte)type;
				data.stAccessory.stUAccessory.stPresent = new CSAccPresent();
				data.stAccessory.stUAccessory.stPresent.dwGiftID = 123456789;
				data.stAccessory.stUAccessory.stPresent.wCount = (ushort)UnityEngine.Random.Range(10, 40);
			}
			else if (type == 3)
			{
				data.stAccessory.stUAccessory.stEquip = new CSAccEquip();
				data.stAccessory.stUAccessory.stEquip.dwEquipID = 123324345;
			}
			else if (type == 4)
			{
				data.stAccessory.chType = (sbyte)type;
				data.stAccessory.stUAccessory.iEnergy = UnityEngine.Random.Range(0, 100);
			}
			else if (type == 6)
			{
				data.stAccessory.chType = (sbyte)type;
				data.stAccessory.stUAccessory.iPresentScore = UnityEngine.Random.Range(0, 100);
			}


			if (data.chMailType == 8)
			{
				if (data.chMailSubType == 2)
				{
					StartCoroutine("ShowMailMsgData", "这是个测试");
				}
			} 
			else  if (!m_AllMailDic.ContainsKey((int)data.chMailType))
			{
				List<CSMailDataEx> list = new List<CSMailDataEx>();
				CSMailDataEx ex = new CSMailDataEx();
				ex.mailData = data;
				ex.ItemUI = null;
				list.Add(ex);
				m_AllMailDic.Add((int)data.chMailType, list);
			}
			else
			{
				List<CSMailDataEx> list = m_AllMailDic[(int)data.chMailType];
				CSMailDataEx ex = new CSMailDataEx();
				ex.mailData = data;
				ex.ItemUI = null;
				list.Add(ex);
			}
		}

	}

	/// <summary>
	/// Maps a raw mail type to the tab that holds its row: 1 to Friend, 0 to System, 3 and 4 to
	/// GiftLog, anything else to NULL.
	/// </summary>
	MAIL_DISPLAY_TYPE GetMailShowType(int mailType)
	{
		if (mailType == (int)MAIL_DISPLAY_TYPE.Friend)
		{
			return MAIL_DISPLAY_TYPE.Friend;
		}
		if (mailType == (int)MAIL_DISPLAY_TYPE.Notice)
		{
			return MAIL_DISPLAY_TYPE.System; 
		}
		if (mailType == (int)MAIL_DISPLAY_TYPE.GiftLog || mailType == (int)MAIL_DISPLAY_TYPE.Dance)
		{
			return MAIL_DISPLAY_TYPE.GiftLog;
		}
		return MAIL_DISPLAY_TYPE.NULL;
	}

	// infinite

	public void ProcessMailFriendInfinite(UITable table, GameObject kItem)
	{
		// Sorts the cached type-1 list in place and binds it directly as the friend tab's source,
		// so deleteItem1 also removes the mail from m_AllMailDic. With no type-1 key, the tab is
		// only marked empty.
		bool bNoMail = true;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Friend))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Friend];
			ListSort(list, "sendTime", "desc");
			m_FriendMailData = list;
			if (m_FriendMailData.Count > 0)
			{
				// Registers the delete callback, then binds the list count; the scroll view calls
				// CallBackProcessItem1 with a row transform and its data index.
				m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.Friend]._ProcessDeleteItem = deleteItem1;
				m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.Friend].BindDataSource(list.Count, CallBackProcessItem1);
			}
			if (list.Count > 0)
			{
				bNoMail = false;
			}
			var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			
			var count = list.Count;
			if (sysCtrl)
			{
				// The friend count goes to red-point slot 0, one below the friend tab.
				sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Notice,count);
			}
			
		}
		if (!bNoMail)
		{
			var ctrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			ctrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, false);
		}
		else
		{
			var ctrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			ctrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, true);
		}
		table.Reposition();
	}

	/// <summary>
	/// Removes by data index, keeping m_FriendMailData aligned with the scroll view's indices.
	/// </summary>
	void deleteItem1(int curClickItemDataIndex)
	{
		Debug.LogError("deleteItem"+ m_FriendMailData.Count);
		m_FriendMailData.RemoveAt(curClickItemDataIndex);
	}

	void CallBackProcessItem1(Transform t, int idx)
	{
		ProcessCallBackMailItem((int)MAIL_DISPLAY_TYPE.Friend, t.gameObject, m_FriendMailData[idx]);
	}

	/// <summary>
	/// Infinite-scroll system tab, filled from key 0. The tab list is the cached list itself, so
	/// deleting a row also removes the mail from m_AllMailDic.
	/// </summary>
	public void ProcessMailSystemInfinite(UITable table, GameObject kItem)
	{
		bool bNoMail = true;
		int infiniteDataCount = 0;
		List<CSMailDataEx> tempList = new List<CSMailDataEx>();

		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Notice))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Notice];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}

		infiniteDataCount = tempList.Count;
		if (infiniteDataCount > 0)
		{
			bNoMail = false;
		}
		// Falls back to the empty tempList when key 0 is absent, so the data source is never null;
		// rows keep the cached order, because this method does not sort.
		m_SystemMailData = m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Notice) ? m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Notice] : tempList;
		if (m_SystemMailData.Count > 0)
		{
			m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.System]._ProcessDeleteItem = deleteItem2;
			// Bound with tempList.Count, which at this point equals the cached list's length.
			m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.System].BindDataSource(tempList.Count, CallBackProcessItem2);
		}
		var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		if (sysCtrl)
		{
			// The system-tab count goes to red-point slot 1.
			sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Friend,infiniteDataCount);
		}

		if (!bNoMail)
		{
			if (sysCtrl)
			{
				sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, false);
			}
		}
		else
		{
			if (sysCtrl)
			{
				sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, true);				
			}
		}
		table.Reposition();
	}

	void deleteItem2(int curClickItemDataIndex)
	{
		Debug.LogError("deleteItem"+ m_SystemMailData.Count);
		m_SystemMailData.RemoveAt(curClickItemDataIndex);
	}

	void CallBackProcessItem2(Transform t, int idx)
	{
		ProcessCallBackMailItem((int)MAIL_DISPLAY_TYPE.System, t.gameObject, m_SystemMailData[idx]);
	}

	/// <summary>
	/// Merges types 3 and 4 into a new list sorted newest first; because the list is new,
	/// deleteItem3 leaves m_AllMailDic untouched. The gift-log red point (slot 2) is always set to
	/// 0.
	/// </summary>
	public void ProcessMailGiftLogInfinite(UITable table, GameObject kItem)
	{
		int count = 0;
		m_ToalGiftLogMailCount = 0;
		List<CSMailDataEx> tempList = new List<CSMailDataEx>();
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.GiftLog))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.GiftLog];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Dance))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Dance];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}

		count = tempList.Count;
		ListSort(tempList, "sendTime", "desc");
		var curDateTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
		Debug.Log(curDateTime);
		m_GifLogMailData = tempList;
		if (m_GifLogMailData.Count > 0)
		{
			m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.GiftLog]._ProcessDeleteItem = deleteItem3;
			m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.GiftLog].BindDataSource(tempList.Count, CallBackProcessItem3);
		}

		var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		if (sysCtrl)
		{
			sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.System, 0); 
		}

		if (count == 0)
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.GiftLog, true);
		}
		else
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.GiftLog, false);
		}
		table.Reposition();
	}

	void deleteItem3(int curClickItemDataIndex)
	{
		Debug.LogError("deleteItem"+ m_GifLogMailData.Count);
		m_GifLogMailData.RemoveAt(curClickItemDataIndex);
	}

	void CallBackProcessItem3(Transform t, int idx)
	{
		ProcessCallBackMailItem((int)MAIL_DISPLAY_TYPE.GiftLog, t.gameObject, m_GifLogMailData[idx]);
	}

	/// <summary>
	/// Fills a recycled scroll-view row from one cache entry. It records the row and its data index
	/// on the entry, sets the sender name and head icon, and writes the attachment text by chType.
	/// Icon loads finish later, so their callbacks look the row up again by tab and data index
	/// instead of keeping itemUI, which may by then show another mail.
	/// </summary>
	void ProcessCallBackMailItem(int tabIdx, GameObject Item, CSMailDataEx mailData)
	{
		var data = Item.GetComponent<InfiniteItemBehavior>();
		int dataIdx = data.itemDataIndex;

		GameObject go = Item;
		MailItemUI itemUI = Item.GetComponent<MailItemUI>();

		mailData.ItemUI = go;
		mailData.m_DataIdx = dataIdx;

		// Only types 1, 0 and 5 get a click listener; gift-log rows do not.
		if (mailData.mailData.chMailType == (int)MAIL_DISPLAY_TYPE.Friend ||
			mailData.mailData.chMailType == (int)MAIL_DISPLAY_TYPE.Notice ||
			mailData.mailData.chMailType == 5 )
		{
			UIEventListener listener = go.GetComponent<UIEventListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UIEventListener>();
			}
			itemUI.SetItemClick(listener);
		}
		itemUI.SetMailSys(this);

		uint sendTime = mailData.mailData.dwMailSendTime;
		itemUI.SetSendTime(MillSecondToTime(sendTime));
		// Rows are named type_index: type 1 with index 42 gives 1_42.
		go.name = mailData.mailData.chMailType + "_" + mailData.mailData.iMailIndex.ToString();
		itemUI.SetMailType(mailData.mailData.chMailType);
		itemUI.SetMailItemIdx(mailData.mailData.iMailIndex);
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys)
		{
			// Only senders already in playerSys.players get a name and head icon; unknown senders
			// get the fixed official label, and no platform-info request is sent from here.
			if (playerSys.players.ContainsKey(mailData.mailData.ullMailFrom))
			{
				Player player = playerSys.players[mailData.mailData.ullMailFrom];
				Debug.Log("mail sysy role id = " + mailData.mailData.ullMailFrom);
				if (player != null)
				{
					itemUI.SetPlayerName(player.name);
					RefreshHeadIconInfinite(player, dataIdx, tabIdx);
				}
			}
			else
			{
				itemUI.SetPlayerName("[90FF00]全民偶像官方");
			}
		}

		CSAccessoryInfo stAccessory = mailData.mailData.stAccessory;
		int iGold = 0;
		// chType selects the attachment: 0 gold, 1 item, 2 gift, 3 equipment, 4 energy, 6 present
		// score, 7 diamond. Any other value leaves the row's text as it was.
		if (stAccessory.chType == 0)
		{
			iGold = stAccessory.stUAccessory.iGold;
			itemUI.SetDisplayText("送给您" + iGold + "个金币");
			itemUI.SetCoinSprite("goldencoin");
		}
		else if (stAccessory.chType == 1)
		{
			CSAccItem item = stAccessory.stUAccessory.stItem;
			int iCount = item.wCount;
			int resid = (int)item.dwItemID;
			string strGiftName = GetPresentGiftItemName(resid);
			string str = "送给您" + iCount + "个" + strGiftName;
			itemUI.SetDisplayText(str);
			itemUI.m_resID = resid;
			// Resource id 123456789 gets its text but no icon load.
			if (resid == 123456789)
			{
				
			}
			else
			{
				// The icon path is built from the resource id, so id 2001 loads item/2001.png.
				string filepath = "item/" + resid.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys. LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				                 {
					if (m_MailSysCtrl != null && tex != null)
					{
						var item1 = m_MailSysCtrl.m_InfiniteScrollView[tabIdx].FindItemByDataIdx(dataIdx);
						if (item1)
						{
							var itemUI1 = item1.GetComponent<MailItemUI>();
							if (itemUI1 && itemUI1 != null && itemUI1.m_ResIcon != null)
							{
								itemUI1.m_ResIcon.mainTexture = tex;
							}
						}
					}
				});				
			}

		}
		else if (stAccessory.chType == 2)
		{
			CSAccPresent present = stAccessory.stUAccessory.stPresent;
			int iCount = present.wCount;
			int resid = (int)present.dwGiftID;
			string strGiftName = GetPresentGiftName(resid);
			int iPopValue = GetPresentGiftPopValue(resid);
			string str = "送给您" + iCount + "个" + strGiftName;
			if (iPopValue > 0)
			{
				// The popularity gain is the per-gift value times the count: value 5 and count 3
				// add 15.
				int addValue = iPopValue * iCount;
				str = str + ",增加" + addValue + "点人气";
			}
			itemUI.SetDisplayText(str);
			itemUI.m_resID = resid;

			if (resid == 123456789)
			{
				
			}
			else
			{
				string filepath = "gift/" + resid.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys. LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				                 {
					if (m_MailSysCtrl != null && tex != null)
					{
						var item1 = m_MailSysCtrl.m_InfiniteScrollView[tabIdx].FindItemByDataIdx(dataIdx);
						if (item1)
						{
							var itemUI1 = item1.GetComponent<MailItemUI>();
							if (itemUI1 && itemUI1 != null && itemUI1.m_ResIcon != null)
							{
								itemUI1.m_ResIcon.mainTexture = tex;
							}
						}
					}
				});	
			}
		}
		else if (stAccessory.chType == 3)
		{
			CSAccEquip equip = stAccessory.stUAccessory.stEquip;
			int iCount = 1;
			int resid = (int)equip.dwEquipID;

			// Equipment needs a record in the equip table; without one the text is not set and
			// only a log line is written.
			ResTable.ResEquip res = mRecord.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, resid);
			if (res != null)
			{
				itemUI.SetDisplayText("送给您" + iCount + "件" + CUtility.TdrBytesToString(res.szName));
				itemUI.m_resID = res.iEquipID;
					
				string filepath = "item/" + res.iEquipID.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys. LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				                 {
					if (m_MailSysCtrl != null && tex != null)
					{
						var item1 = m_MailSysCtrl.m_InfiniteScrollView[tabIdx].FindItemByDataIdx(dataIdx);
						if (item1)
						{
							var itemUI1 = item1.GetComponent<MailItemUI>();
							if (itemUI1 && itemUI1 != null && itemUI1.m_ResIcon != null)
							{
								itemUI1.m_ResIcon.mainTexture = tex;
							}
						}
					}
				});	
			}
			else
			{
				Debug.Log("mail res id = " + resid + "error");
			}
		}
		else if (stAccessory.chType == 4)
		{
			int iEnergy = stAccessory.stUAccessory.iEnergy;
			itemUI.SetDisplayText("送给您" + iEnergy + "朵鲜花 ");
			itemUI.SetCoinSprite("Life_01");
		}
		else if (stAccessory.chType == 6)
		{
			int iPresentscore = stAccessory.stUAccessory.iPresentScore;
			itemUI.SetDisplayText("送给您" + iPresentscore + "金币 ");
			itemUI.SetCoinSprite("goldencoin");
		}
		else if (stAccessory.chType == 7)
		{
			int diamond = stAccessory.stUAccessory.iDiamond;
			itemUI.SetDisplayText("送给您" + diamond + "个钻石");
			itemUI.SetCoinSprite("goldencoin");
		}
	}

	/// <summary>
	/// Appends every sender name in m_NormalizeDanceData to m_DanceMailData, then binds that count
	/// to scroll view 0 with deleteDanceItemInfinite for removals.
	/// </summary>
	public void ProcessMailDanceInfinite(UITable table, GameObject kItem)
	{
		int rankidx = 1;
		foreach (var danceData in m_NormalizeDanceData)
		{
			string sendName = danceData.Key;
			m_DanceMailData.Add(sendName);
		}
		m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.Notice]._ProcessDeleteItem = deleteDanceItemInfinite;
		m_MailSysCtrl.m_InfiniteScrollView[(int)MAIL_DISPLAY_TYPE.Notice].BindDataSource(m_DanceMailData.Count, CallBackProcessDanceItem);

	}

	void deleteDanceItemInfinite(int curClickItemDataIndex)
	{
		Debug.LogError("deleteItem"+ m_GifLogMailData.Count);
		m_DanceMailData.RemoveAt(curClickItemDataIndex);
	}

	void CallBackProcessDanceItem(Transform t, int idx)
	{
		string sendName = m_DanceMailData[idx];
	}

	/// <summary>
	/// Fills a dance-ranking row: rank; sender name and profile texture when the sender is known;
	/// the partner count as text; and the coin total in the send-time label.
	/// </summary>
	void ProcessMailDanceDataInfinite(GameObject go, CSMailDataEx mailData, NomalizeDanceData danceData, int rankid)
	{
		MailItemUI itemUI = go.GetComponent<MailItemUI>();

		mailData.ItemUI = go;
		danceData.ItemUI = go;

		itemUI.SetMailSys(this);
		go.name = mailData.mailData.iMailIndex.ToString();
		itemUI.SetMailType(mailData.mailData.chMailType);
		itemUI.SetMailItemIdx(mailData.mailData.iMailIndex);

		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys && playerSys.players.ContainsKey(mailData.mailData.ullMailFrom))
		{
			Player player = playerSys.players[mailData.mailData.ullMailFrom];
			Debug.Log("mail sysy role id = " + mailData.mailData.ullMailFrom);
			if (player != null)
			{
				itemUI.SetPlayerName(player.name);
				itemUI.m_PlayerIcon.mainTexture = player.profile;
			}
		}

		itemUI.SetRankIdx(rankid);

		CSAccessoryInfo stAccessory = mailData.mailData.stAccessory;
		int iGold = 0;

		iGold = danceData.totalCoins;
		int danceCount = danceData.totalDanceParterCount;
		itemUI.SetDisplayText("伴舞[-][A65B00]" + danceCount + "[-]次");
		itemUI.SetSendTime(iGold.ToString()); 
		itemUI.SetCoinSprite("goldencoin");
	}

	// end


	/****************---- Mail System ----*******************/
	public int GetMailSystemCount()
	{
		// Counts key 0 only, the system tab's list.
		int count = 0;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Notice))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Notice];
			count = list.Count;
		}
		return count;
	}
	/// <summary>
	/// Non-scrolling system tab: copies key 0, sorts the copy newest first and instantiates one row
	/// per mail, so the cached order stays as it was.
	/// </summary>
	public void ProcessMailSystem(UITable table, GameObject kItem)
	{
		bool bNoMail = true;
		int infiniteDataCount = 0;
		List<CSMailDataEx> tempList = new List<CSMailDataEx>();

		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Notice))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Notice];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}

		infiniteDataCount = tempList.Count;
		if (infiniteDataCount > 0)
		{
			bNoMail = false;
		}

		ListSort(tempList, "sendTime", "desc");
		foreach (var cs in tempList)
		{
			ProcessMailData(table, kItem, cs);
		}

		var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		if (sysCtrl)
		{
			// The system count goes to red-point slot 1.
			sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Friend, infiniteDataCount);
		}

		if (!bNoMail)
		{
			if (sysCtrl)
			{
				sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, false);
			}
		}
		else
		{
			if (sysCtrl)
			{
				sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, true);				
			}
		}
		table.Reposition();
	}


	/// <summary>
	/// Friend-tab count: keys 1 and 5 together.
	/// </summary>
	public int GetFrindMailCount()
	{
		int count = 0;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Friend))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Friend];
			count += list.Count;
		}
		if (m_AllMailDic.ContainsKey(5))
		{
			List<CSMailDataEx> list = m_AllMailDic[5];
			count += list.Count;
		}
		return count;
	}
	/// <summary>
	/// Non-scrolling friend tab: merges keys 1 and 5 into a copy, sorts it newest first and creates
	/// a row per mail. Red-point slot 0 gets the merged count, for example 2 + 1 = 3.
	/// </summary>
	public void ProcessMailFriend(UITable table, GameObject kItem)
	{
		List<CSMailDataEx> tempList = new List<CSMailDataEx>();
		bool bNoMail = true;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Friend))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Friend];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}
		if (m_AllMailDic.ContainsKey(5))
		{
			List<CSMailDataEx> list = m_AllMailDic[5];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}
		int count = tempList.Count;
		ListSort(tempList, "sendTime", "desc");
		foreach (var cs in tempList)
		{
			ProcessMailData(table, kItem, cs);
		}

		var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		
		if (sysCtrl)
		{
			sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Notice,count);
		}

		if (count == 0)
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, true);
		}
		else
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, false);
		}
		table.Reposition();
	}


	/// <summary>
	/// Types 3 and 4 belong to the gift log; GetTotalMailCount skips them.
	/// </summary>
	bool IsGiftLogMailType(int iType)
	{
		if (iType == 4 || iType == 3)
		{
			return true;
		}

		return false;
	}
	int GetGiftLogMailCount()
	{
		return m_ToalGiftLogMailCount;
	}
	/// <summary>
	/// Non-scrolling gift log: merges keys 3 and 4 into a copy, sorts it newest first and creates
	/// rows; slot 2 is set to 0 whatever the count.
	/// </summary>
	public void ProcessMailGiftLog(UITable table, GameObject kItem)
	{
		int count = 0;
		m_ToalGiftLogMailCount = 0;
		List<CSMailDataEx> tempList = new List<CSMailDataEx>();
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.GiftLog))
		{
			List<CSMailDataEx> list = m_AllMailDic[(int)MAIL_DISPLAY_TYPE.GiftLog];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}
		if (m_AllMailDic.ContainsKey(4))
		{
			List<CSMailDataEx> list = m_AllMailDic[4];
			foreach (var l in list)
			{
				tempList.Add(l);
			}
		}
		count = tempList.Count;
		ListSort(tempList, "sendTime", "desc");
		var curDateTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
		Debug.Log(curDateTime);
		foreach (var cs in tempList)
		{
			ProcessMailData(table, kItem, cs);
		}

		var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		if (sysCtrl)
		{
			sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.System, 0); 
		}

		if (count == 0)
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.GiftLog, true);
		}
		else
		{
			sysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.GiftLog, false);
		}

		table.Reposition();
	}

	bool IsDanceMailType(int iType)
	{
		return false;
	}

	public void ProcessMailDance(UITable table, GameObject kItem)
	{
		int rankidx = 1;
		table.Reposition();
	}


	CSMailDataEx GetMailData(string sendName, int mailType)
	{
		return null;
	}

	/// <summary>
	/// Converts a server send time to local time and returns only the date, formatted yyyy-MM-dd.
	/// </summary>
	string MillSecondToTime(uint time)
	{
		DateTime d = CUtility.ServerTimeToLocalTime(time);
		string str = d.Hour.ToString() + ":" + d.Minute.ToString() + ":" + d.Second.ToString();
		return d.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// Item name from the prop table by resource id, or empty when the id is absent, so the text
	/// then ends right after the count.
	/// </summary>
	string GetPresentGiftItemName(int resid)
	{
		CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
		RecordTable<ResTable.ResProp> presentTable = recordmgr.LoadTable<ResTable.ResProp>(CRecordMgrSys.cIdxProp);
		ResTable.ResProp present = presentTable.FindRecord(resid);
		if (present != null)
		{
			return CUtility.TdrBytesToString(present.szName);
		}
		return string.Empty;
	}

	/// <summary>
	/// Gift name from the gift table, or empty when the id is absent.
	/// </summary>
	string GetPresentGiftName(int resid)
	{
		CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
		RecordTable<ResTable.ResGift> presentTable = recordmgr.LoadTable<ResTable.ResGift>(CRecordMgrSys.cIdxGift);
		ResTable.ResGift present = presentTable.FindRecord(resid);
		if (present != null)
		{
			return CUtility.TdrBytesToString(present.szName);
		}
		return string.Empty;
	}

	/// <summary>
	/// Popularity per gift from the gift table, or 0 when the id is absent, which leaves out the
	/// popularity suffix.
	/// </summary>
	int GetPresentGiftPopValue(int resID)
	{
		CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
		RecordTable<ResTable.ResGift> presentTable = recordmgr.LoadTable < ResTable.ResGift > (CRecordMgrSys.cIdxGift);
		ResTable.ResGift present = presentTable.FindRecord(resID);
		if (present != null)
		{
			return present.iPopValue;
		}
		return 0;
	}


	/// <summary>
	/// Polls each frame until the load finishes or fails, passes the loaded object to
	/// downloadFinishDelegate, then releases the request. The delegate also runs on error, and its
	/// handler ignores a null texture.
	/// </summary>
	IEnumerator DownloadIcon(string prix, MailItemUI itemUI , int id)
	{
		Debug.Log("mail sys DownloadIcon, name:" + id);
		CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Icon,String.Format(prix + "/{0}.png", id));		
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        resourceSys.AddLoadRequest(loadReq);
        while (!loadReq.IsDone && !loadReq.HaveError)
        {
            yield return null;
        }
		if (downloadFinishDelegate != null)
		{
			downloadFinishDelegate((MailItemUI)itemUI, id, (Texture)loadReq.mObject);
		}
		loadReq.Release();
	}
	
	/// <summary>
	/// Applies the texture only if the row still shows the requested resource id, so a row
	/// reassigned to another mail keeps its own icon.
	/// </summary>
	public void OnDownloadFinishDelegate(MailItemUI ItemUI, int id, Texture tex)
	{
		Debug.Log("mail sys OnDownloadFinishDelegate, id:" + id);
		if (ItemUI && ItemUI.m_resID == id && tex != null)
		{
			ItemUI.m_ResIcon.mainTexture = tex; 
		}
	}

	/// <summary>
	/// Same polling as DownloadIcon, but reports the tab and data index instead of a row reference.
	/// </summary>
	IEnumerator DownloadIconByItemIdx(int tabeIdx, string prix,int dataIdx, int id)
	{
		Debug.Log("mail sys DownloadIcon, name:" + id);
		CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Icon,String.Format(prix + "/{0}.png", id));		
		CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
		resourceSys.AddLoadRequest(loadReq);
		while (!loadReq.IsDone && !loadReq.HaveError)
		{
			yield return null;
		}
		if (downloadFinishDelegatebyItemIdx != null)
		{
			downloadFinishDelegatebyItemIdx(tabeIdx, dataIdx, id, (Texture)loadReq.mObject); 
		}
		loadReq.Release();
	}

	/// <summary>
	/// Finds the row again by tab and data index; nothing changes if no row is found or the row
	/// shows a different resource id.
	/// </summary>
	public void OnDownloadFinishDelegatebyItemIdx(int tabIdx,int dataIdx, int id, Texture tex)
	{
		Debug.Log("mail sys OnDownloadFinishDelegate, id:" + id);
		var item = m_MailSysCtrl.m_InfiniteScrollView[tabIdx].FindItemByDataIdx(dataIdx);
		if (item)
		{
			var itemUI = item.GetComponent<MailItemUI>();
			if (itemUI && itemUI.m_resID == id && tex != null)
			{
				itemUI.m_ResIcon.mainTexture = tex; 
			}
		}
	}

	/// <summary>
	/// Creates one row for one mail in the non-scrolling tabs. It stretches the row between the
	/// background sprite's edges with an 18-unit inset, parents and resets it under the table,
	/// names it type_index, and fills in sender and attachment. The icon callbacks capture itemUI
	/// directly, because these rows are not recycled, and check that it still exists, since the
	/// window may be destroyed first.
	/// </summary>
	void ProcessMailData(UITable table, GameObject kPrefabItem, CSMailDataEx mailData)
	{
		GameObject go = (GameObject)GameObject.Instantiate(kPrefabItem);

		UIWidget VerWidget = go.GetComponent<UIWidget>();
		VerWidget.leftAnchor.target = m_MailSysCtrl.m_BackSpriteObj.transform;
		VerWidget.leftAnchor.absolute = 18;
		VerWidget.rightAnchor.target = m_MailSysCtrl.m_BackSpriteObj.transform;
		VerWidget.rightAnchor.absolute = -18;
		VerWidget.ResetAnchors();

		MailItemUI itemUI = go.GetComponent<MailItemUI>();
		if (kPrefabItem == null)
		{
			Debug.Log("ProcessMailData MailItemUI null");
		}
		mailData.ItemUI = go;
		if (mailData.mailData.chMailType == (int)MAIL_DISPLAY_TYPE.Friend ||
			mailData.mailData.chMailType == (int)MAIL_DISPLAY_TYPE.Notice ||
			mailData.mailData.chMailType == 5)
		{
			UIEventListener listener = go.GetComponent<UIEventListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UIEventListener>();
			}
			itemUI.SetItemClick(listener);
		}
		itemUI.SetMailSys(this);
		go.transform.parent = table.transform;

		uint sendTime = mailData.mailData.dwMailSendTime;
		itemUI.SetSendTime(MillSecondToTime(sendTime));
		go.name = mailData.mailData.chMailType + "_" + mailData.mailData.iMailIndex.ToString();
		itemUI.SetMailType(mailData.mailData.chMailType);
		itemUI.SetMailItemIdx(mailData.mailData.iMailIndex);
		TransformIdentity(go.transform);

		// No avatar url means the sender's info is not loaded. A request is sent for nonzero ids,
		// and the name comes from the mail's own sender field, or the fixed official label when
		// that field is empty.
		Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(mailData.mailData.ullMailFrom);
		if(string.IsNullOrEmpty(player.url))
		{
			if (mailData.mailData.ullMailFrom > 0)
			{
				List<UInt64> ids = new List<UInt64>();
				ids.Add(mailData.mailData.ullMailFrom);
				CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(ids);
			}
			string playerName = CUtility.TdrBytesToString(mailData.mailData.szMailFromName);
			if (string.IsNullOrEmpty(playerName))
			{
				itemUI.SetPlayerName("[90FF00]全民偶像官方");
			}
			else
			{
				itemUI.SetPlayerName(playerName);
			}
			
		}
		else
		{
			itemUI.SetPlayerName(player.name);
			RefreshHeadIcon(player, itemUI);
		}


		CSAccessoryInfo stAccessory = mailData.mailData.stAccessory;
		int iGold = 0;
		if (stAccessory.chType == 0)
		{
			iGold = stAccessory.stUAccessory.iGold;
			itemUI.SetDisplayText("送给您" + iGold + "个金币");
			itemUI.SetCoinSprite("goldencoin");
		}
		else if (stAccessory.chType == 1)
		{
			CSAccItem item = stAccessory.stUAccessory.stItem;
			int iCount = item.wCount;
			int resid = (int)item.dwItemID;
			string strGiftName = GetPresentGiftItemName(resid);
			string str = "送给您" + iCount + "个" + strGiftName;
			itemUI.SetDisplayText(str);
			itemUI.m_resID = resid;
			if (resid == 123456789)
			{
				
			}
			else
			{
				string filepath = "item/" + resid.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys. LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				                 {
					if (itemUI != null && itemUI.m_ResIcon != null && tex != null)
					{
						itemUI.m_ResIcon.mainTexture = tex;
					}
				});			
			}
		}
		else if (stAccessory.chType == 2)
		{
			CSAccPresent present = stAccessory.stUAccessory.stPresent;
			int iCount = present.wCount;
			int resid = (int)present.dwGiftID;
			string strGiftName = GetPresentGiftName(resid);
			// Same name and popularity lookups as the scroll-view path, so both tabs show
			// identical gift text.
			int iPopValue = GetPresentGiftPopValue(resid);
			string str = "送给您" + iCount + "个" + strGiftName;
			if (iPopValue > 0)
			{
				int addValue = iPopValue * iCount;
				str = str + ",增加" + addValue + "点人气";
			}
			itemUI.SetDisplayText(str);
			itemUI.m_resID = resid;

			if (resid == 123456789)
			{
				
			}
			else
			{
				string filepath = "gift/" + resid.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys. LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				                 {
					if (itemUI != null && itemUI.m_ResIcon != null && tex != null)
					{
						itemUI.m_ResIcon.mainTexture = tex;
					}
				});	
			}
		}
		else if (stAccessory.chType == 3)
		{
			CSAccEquip equip = stAccessory.stUAccessory.stEquip;
			int iCount = 1;
			int resid = (int)equip.dwEquipID;

			ResTable.ResEquip res = mRecord.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, resid);
			if (res != null)
			{
				itemUI.SetDisplayText("送给您" + iCount + "件" + CUtility.TdrBytesToString(res.szName));
				itemUI.m_resID = res.iEquipID;
				string filepath = "item/" + res.iEquipID.ToString() + ".png";
				var resSys = CGameRoot.GetGameSystem<CResourceSys>();
				resSys.LoadIcon(EIconPoolType.Mail, filepath, (Texture2D tex)=>
				{
					if (itemUI != null && itemUI.m_ResIcon != null && tex != null)
					{
						itemUI.m_ResIcon.mainTexture = tex;
					}
				});	
			}
			else
			{
				Debug.Log("mail res id = " + resid + "error");
			}
		}
		else if (stAccessory.chType == 4)
		{
			int iEnergy = stAccessory.stUAccessory.iEnergy;
			itemUI.SetDisplayText("送给您" + iEnergy + "朵鲜花 ");
			itemUI.SetCoinSprite("Life_01");
		}
		else if (stAccessory.chType == 6)
		{
			int iPresentscore = stAccessory.stUAccessory.iPresentScore;
			itemUI.SetDisplayText("送给您" + iPresentscore + "金币 ");
			itemUI.SetCoinSprite("goldencoin");
		}
		else if (stAccessory.chType == 5)
		{
			iGold = stAccessory.stUAccessory.iLovePoint;
			itemUI.SetDisplayText("送给您" + iGold + "爱心");
			itemUI.SetCoinSprite("goldencoin");
		}
		else if (stAccessory.chType == 7)
		{
			//diamond
			int diamond = stAccessory.stUAccessory.iDiamond;
			itemUI.SetDisplayText("送给您" + diamond + "个钻石");
			itemUI.SetCoinSprite("goldencoin");
		}
	}

	/// <summary>
	/// Non-scrolling counterpart of ProcessMailDanceDataInfinite; unknown senders fall back to the
	/// mail's own sender field.
	/// </summary>
	void ProcessMailDanceData(UITable table, GameObject kPrefabItem, CSMailDataEx mailData, NomalizeDanceData danceData, int rankid)
	{
		GameObject go = (GameObject)GameObject.Instantiate(kPrefabItem);
		MailItemUI itemUI = go.GetComponent<MailItemUI>();
		if (kPrefabItem == null)
		{
			Debug.Log("ProcessMailData MailItemUI null");
		}

		mailData.ItemUI = go;
		danceData.ItemUI = go;

		itemUI.SetMailSys(this);
		go.transform.parent = table.transform;
		go.name = mailData.mailData.iMailIndex.ToString();
		itemUI.SetMailType(mailData.mailData.chMailType);
		itemUI.SetMailItemIdx(mailData.mailData.iMailIndex);
		TransformIdentity(go.transform);

		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys)
		{
			if (playerSys.players.ContainsKey(mailData.mailData.ullMailFrom))
			{
				Player player = playerSys.players[mailData.mailData.ullMailFrom];
				Debug.Log("mail sysy role id = " + mailData.mailData.ullMailFrom);
				if (player != null)
				{
					itemUI.SetPlayerName(player.name);
					itemUI.m_PlayerIcon.mainTexture = player.profile;

				}
			}
			else
			{
				string playerName = CUtility.TdrBytesToString(mailData.mailData.szMailFromName);
				itemUI.SetPlayerName(playerName);
				Debug.Log("error data");
			}
		}

		itemUI.SetRankIdx(rankid);

		CSAccessoryInfo stAccessory = mailData.mailData.stAccessory;
		int iGold = 0;

		iGold = danceData.totalCoins;
		int danceCount = danceData.totalDanceParterCount;
		itemUI.SetDisplayText("伴舞[-][A65B00]" + danceCount + "[-]次");
		itemUI.SetSendTime(iGold.ToString()); 
		itemUI.SetCoinSprite("goldencoin");
	}

	string GetResItemName(int resId)
	{
		return string.Empty;
	}

	/// <summary>
	/// Prefers the loaded player's name, and falls back to the mail's sender field when the player
	/// is unknown or the name is empty.
	/// </summary>
	string GetMailSendName(CSMailData mailData)
	{
		string name = string.Empty;
		if (mailData != null)
		{
			PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
			if (playerSys && playerSys.players.ContainsKey(mailData.ullMailFrom))
			{
				Player player = playerSys.players[mailData.ullMailFrom];
				if (player != null)
				{
					name = player.name;
				}
			}
			if (name == string.Empty)
			{
				name =  CUtility.TdrBytesToString(mailData.szMailFromName);
			}
		}

		return name;
	}

	public int GetDancePartenerCount()
	{
		Dictionary<string, int> danceNameCache = new Dictionary<string, int>();
		danceNameCache.Clear();
		return danceNameCache.Count;
	}
	public int GetDanceMailCount()
	{
		int count = 0;
		return count;
	}

	/// <summary>
	/// Sum of totalCoins over all senders; the dance window shows it after a sender row is removed.
	/// </summary>
	int GetDanceToatalCoins()
	{
		int count = 0;
		foreach (var nd in m_NormalizeDanceData)
		{
			count += nd.Value.totalCoins;
		}

		return count;
	}

	/// <summary>
	/// Badge total over keys 0 to 7, except 3 and 4. Example: two type-0, three type-1 and four
	/// type-3 mails give 5.
	/// </summary>
	public int GetTotalMailCount()
	{
		int count = 0;
		for (int i = 0; i < 8; i ++)
		{
			if (m_AllMailDic.ContainsKey(i))
			{
				if (IsGiftLogMailType(i))
				{
					continue;
				}

				List<CSMailDataEx> list = m_AllMailDic[i];
				count += list.Count;
			}
		}
		return count;
	}
	/// <summary>
	/// Removes the mail with this index and lowers its sender's partner count. At zero, the
	/// sender's row is destroyed, the entry is dropped and the window's coin total is refreshed.
	/// The sender name is read before RemoveAt, because the mail is gone afterwards.
	/// </summary>
	void DeleDanceDataItem(int mailType, int mailIdx)
	{
		if (m_AllMailDic.ContainsKey(mailType))
		{
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i].mailData.iMailIndex == mailIdx)
				{
					SetRedPoints(mailType);
					string playerName = string.Empty;
					PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
					if (playerSys && playerSys.players.ContainsKey(list[i].mailData.ullMailFrom))
					{
						Player player = playerSys.players[list[i].mailData.ullMailFrom];
						if (player != null)
						{
							playerName = player.name;
						}
					}
					list.RemoveAt(i);
					if (m_NormalizeDanceData.ContainsKey(playerName))
					{
						NomalizeDanceData cacheData = m_NormalizeDanceData[playerName];
						cacheData.totalDanceParterCount -= 1;
						if (cacheData.totalDanceParterCount <= 0)
						{
							GameObject.DestroyImmediate(cacheData.ItemUI);
							m_NormalizeDanceData.Remove(playerName);
							var danceCtrl = m_DanceUI.GetComponent<MailSysCtrl>();
							if (danceCtrl)
							{
								danceCtrl.ShowDanceTotalCoins(GetDanceToatalCoins());
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Non-scrolling removal: destroys the mail's row, drops it from the cache, repositions the
	/// friend, system and gift-log tables and updates red points. RemoveAt comes before
	/// SetRedPoints, so the count no longer includes the removed mail; the loop stops at the first
	/// match.
	/// </summary>
	void DeleteMailInDic(int mailType, int mailIdx)
	{
		if (m_AllMailDic.ContainsKey(mailType))
		{
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			for(int i = 0; i < list.Count; ++i)
			{
				if (list[i].mailData.iMailIndex == mailIdx)
				{
					GameObject.DestroyImmediate(list[i].ItemUI);
					list.RemoveAt(i);
					for (int k = (int)MAIL_DISPLAY_TYPE.Friend;k <= (int)MAIL_DISPLAY_TYPE.GiftLog ;++k)
					{
						if (m_MailSysCtrl)
						{
							m_MailSysCtrl.m_Table[k].Reposition();
						}
					}

					SetRedPoints(mailType);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sends one type's cached count to its red-point slot: types 1 and 5 to slot 0, type 0 to slot
	/// 1, types 3 and 4 to slot 2. Only mailType's own list is counted, so for type 5 the type-1
	/// mails are not added.
	/// </summary>
	public void SetRedPoints(int mailType)
	{
		int count = 0;
		if (m_AllMailDic.ContainsKey(mailType))
		{
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			count += list.Count;
		}

		if (mailType == (int)MAIL_DISPLAY_TYPE.Friend || mailType == 5)
		{
			var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			if (sysCtrl)
			{
				sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Notice,count); 
			}
		}
		else if (mailType == (int)MAIL_DISPLAY_TYPE.Notice)
		{
			var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			if (sysCtrl)
			{
				sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.Friend,count); 
			}
		}
		else if (mailType == (int)MAIL_DISPLAY_TYPE.GiftLog || mailType == (int)MAIL_DISPLAY_TYPE.Dance)
		{
			var sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
			if (sysCtrl)
			{
				sysCtrl.SetRedPoint((int)MAIL_DISPLAY_TYPE.System, count); 
			}
		}
	}

	void DeleteMailDanceItem(int mailIdx)
	{
	}

	/// <summary>
	/// Device type of the cached mail with this index, or 0 when no mail matches.
	/// </summary>
	byte GetMailDeviceDype(int mailType, int mailIdx)
	{
		if (m_AllMailDic.ContainsKey(mailType))
		{
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			for(int i = 0; i < list.Count; ++i)
			{
				if (list[i].mailData.iMailIndex == mailIdx)
				{
					return list[i].mailData.bDeviceType;
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Attachment of the cached mail, or null when no mail matches; RequestGetMail sends whichever
	/// it gets.
	/// </summary>
	CSAccessoryInfo GetMailAccessoryInfo(int mailType, int mailIdx)
	{
		if (m_AllMailDic.ContainsKey(mailType))
		{
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			for(int i = 0; i < list.Count; ++i)
			{
				if (list[i].mailData.iMailIndex == mailIdx)
				{
					return list[i].mailData.stAccessory;
				}
			}
		}
		return null;
	}

	void DeleteMailMsg(byte bDeviceType, byte mailType, int mailIdx)
	{
		CSReqDeleteMail deleteMsg = new CSReqDeleteMail();
		CSMsgReqBody body = new CSMsgReqBody();
		body.stDeleteMail = deleteMsg; 
		deleteMsg.bDeviceType = bDeviceType;
		deleteMsg.chMailType = (sbyte)mailType;
		deleteMsg.iMailIndex = mailIdx;
		CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
		if (sys != null)
		{
			sys.SendMsg(body, csprotoMacros.CS_REQ_DELETE_MAIL);
		}
	}

	/// <summary>
	/// Requests one mail's attachment. Type 5 must first pass CheckLovePoints, and a refusal stops
	/// the request. Device type and attachment are read back from the cache, and
	/// OnNetResponse_GetMailResult handles the reply.
	/// </summary>
	public void RequestGetMail(int mailType, int mailIdx)
	{
		if (mailType == 5)
		{
			bool bCheck = CheckLovePoints();
			if (!bCheck)
			{
				return;
			}
		}
		CSReqGetMailAccessory getMail = new CSReqGetMailAccessory();
		CSMsgReqBody body = new CSMsgReqBody();
		body.stGetMailAccessory = getMail;
		getMail.bDeviceType =  GetMailDeviceDype(mailType, mailIdx);
		getMail.chMailType = (sbyte)mailType;
		getMail.iMailIndex = mailIdx;
		getMail.stAccessory = GetMailAccessoryInfo(mailType, mailIdx);

		CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
		if (sys != null)
		{
			sys.SendMsg(body, csprotoMacros.CS_REQ_GET_MAILACCESSORY);
		}
	}

	/// <summary>
	/// Refuses when the player's love points are 9999 or more, showing a box whose callback can
	/// open the music-box screen; below that, the claim is allowed.
	/// </summary>
	bool CheckLovePoints()
	{
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		if (playerSys.self.lovePoint >= 9999)
		{
			m_bShowCheckLovePoints = true;
			CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "当前爱心积分已达到上限，无法继续领取，快去开启一些爱心幸运心吧！", CheckLovePointCallBack);
			return false;
		}
		return true;
	}

	/// <summary>
	/// On Yes, switches state and opens a music-box tab by its name.
	/// </summary>
	public void CheckLovePointCallBack(EMsgBoxBtnType btnType, bool hideByCode)
	{
		if (btnType == EMsgBoxBtnType.Yes)
		{
			CGameRoot.SwitchToState(EStateType.MusicBox);
			CGameRoot.GetGameSystem<MusicBoxSys>().ShowTabByName("爱心喇叭");
		}
	}
	/// <summary>
	/// Batch claim of every cached mail of one type, in list order; nothing is sent when the type
	/// has no key or its list is empty.
	/// </summary>
	public void RequestGetAllMailByType(int mailType)
	{
		if (mailType == 5)
		{
			bool bCheck = CheckLovePoints();
			if (!bCheck)
			{
				return;
			}
		}
		if (m_AllMailDic.ContainsKey(mailType))
		{
			CSMsgReqBody body = new CSMsgReqBody();
			CSReqBatGetMailAccessory mail = new CSReqBatGetMailAccessory();
			body.stBatGetMailAccessory = mail;
			List<CSMailDataEx> list = m_AllMailDic[mailType];
			int count = list.Count;
			if (count > 0)
			{
				// chMailCount is a signed byte, so the count keeps its value only up to 127.
				mail.chMailCount = (sbyte)count;
				for(int i = 0; i < count; ++i)
				{
					var data = list[i];
					mail.astGetMailAccessory[i].bDeviceType = data.mailData.bDeviceType;
					mail.astGetMailAccessory[i].chMailType = data.mailData.chMailType;
					mail.astGetMailAccessory[i].iMailIndex = data.mailData.iMailIndex;
					mail.astGetMailAccessory[i].stAccessory = data.mailData.stAccessory;
				}

				CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
				if (sys != null)
				{
					Debug.Log("RequestGetAllMailByType ok");
					sys.SendMsg(body, csprotoMacros.CS_REQ_BATGET_MAILACCESSORY);
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the empty flags of the friend tab (keys 1 and 5) and the system tab (key 0) from
	/// the cache; the gift-log flag is left alone.
	/// </summary>
	public void SetNomail()
	{
		int count = 0;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Friend))
		{
			count += m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Friend].Count;
		}
		if (m_AllMailDic.ContainsKey(5))
		{
			count += m_AllMailDic[5].Count;
		}
		if (m_MailSysCtrl)
		{
			if (count == 0)
			{
				m_MailSysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, true);
			}
			else
			{
				m_MailSysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.Friend, false);
			}
		}

		int count1 = 0;
		if (m_AllMailDic.ContainsKey((int)MAIL_DISPLAY_TYPE.Notice))
		{
			count1 += m_AllMailDic[(int)MAIL_DISPLAY_TYPE.Notice].Count;
		}
		if (m_MailSysCtrl)
		{
			if (count1 == 0 )
			{
				m_MailSysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, true);
			}
			else
			{
				m_MailSysCtrl.ShowNoMail((int)MAIL_DISPLAY_TYPE.System, false);
			}
		}
	}

	/// <summary>
	/// On result 0, removes the claimed mail from the display. Without scroll views,
	/// DeleteMailInDic handles both row and cache. With them, the mail type picks the tab's list,
	/// and each entry with the claimed index has its row deleted by data index in the friend and
	/// system tabs; gift-log matches only update red points. Empty flags are refreshed last.
	/// </summary>
	bool OnNetResponse_GetMailResult(IEvent evt)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().Name);
		CNetSysEvent sysEvent = (CNetSysEvent)evt;
		CSResGetMailAccessory stGetMailres = sysEvent.mMsg.stBody.stGetMailAccessory;
		if (stGetMailres.chResult == 0)
		{
			if (m_bUseInfinite == false)
			{
				DeleteMailInDic(stGetMailres.wMailType, stGetMailres.iMailIndex);
			}
			else
			{
				var type = GetMailShowType(stGetMailres.wMailType);
				List<CSMailDataEx> list = new List<CSMailDataEx>();
				// tabIdx stays 0 for gift log and unmatched types, so the check below skips
				// DeleteItemByIdx for them.
				int tabIdx = 0;
				if (type == MAIL_DISPLAY_TYPE.Friend)
				{
					list = m_FriendMailData;
					tabIdx = (int)MAIL_DISPLAY_TYPE.Friend;
				}
				else if (type == MAIL_DISPLAY_TYPE.System)
				{
					list = m_SystemMailData;
					tabIdx = (int)MAIL_DISPLAY_TYPE.System;
				}
				else if (type == MAIL_DISPLAY_TYPE.GiftLog)
				{
					list = m_GifLogMailData;
				}

				for( int i = 0; i < list.Count; ++i)
				{
					if (list[i].mailData.iMailIndex == stGetMailres.iMailIndex)
					{
						if (tabIdx == (int)MAIL_DISPLAY_TYPE.Friend ||
						    tabIdx == (int)MAIL_DISPLAY_TYPE.System)
						{
							m_MailSysCtrl.m_InfiniteScrollView[tabIdx].DeleteItemByIdx(list[i].m_DataIdx);
						}
						SetRedPoints(stGetMailres.wMailType);
					}
				}
			}
			SetNomail();
		}
		return false;
	}

	void Awake()
	{

	}
	void Start()
	{
	}


	/// <summary>
	/// Releases each window's textures through its controller before destroying that window
	/// immediately.
	/// </summary>
	public void CloseMailUI()
	{
		if (m_DanceUI)
		{
			var sysCtrol = m_DanceUI.GetComponent<MailSysCtrl>();
			if (sysCtrol)
			{
				sysCtrol.ReleaseTexture();		
			}

			GameObject.DestroyImmediate(m_DanceUI);
		}
		if (m_MainMailUI)
		{
			var sysCtrol = m_MainMailUI.GetComponent<MailSysCtrl>();
			if (sysCtrol)
			{
				sysCtrol.ReleaseTexture();		
			}
			GameObject.DestroyImmediate(m_MainMailUI);
		}
	}

	/// <summary>
	/// Replaces any dance window with a fresh main window from Resources, links its controller back
	/// to this system and fills tabs 0 to 3 from the table and prefab slots. The notice tab uses
	/// prefab 0 and the others prefab 1; the scroll-view path relies on m_MailSysCtrl already
	/// referring to the controller.
	/// </summary>
	public void ShowMainMailUI()
	{
		if (m_DanceUI)
		{
			GameObject.DestroyImmediate(m_DanceUI.gameObject);
		}

		GameObject prefab = Resources.Load(m_MainUIPath) as GameObject;
		m_MainMailUI = (GameObject)GameObject.Instantiate(prefab);
		MailSysCtrl sysCtrl = m_MainMailUI.GetComponent<MailSysCtrl>();
		if (sysCtrl)
		{
			sysCtrl.m_MailSys = this;
			sysCtrl.SetMailUIType(MailSysCtrl.MailUIType.MailUIType_MainMailUI);
			if (m_bUseInfinite == false)
			{
				ProcessMailNotice(sysCtrl.m_Table[0], sysCtrl.m_Prefab[0]);
				ProcessMailFriend(sysCtrl.m_Table[1], sysCtrl.m_Prefab[1]);
				ProcessMailSystem(sysCtrl.m_Table[2], sysCtrl.m_Prefab[1]);
				ProcessMailGiftLog(sysCtrl.m_Table[3], sysCtrl.m_Prefab[1]);
			}
			else
			{
				ProcessMailNotice(sysCtrl.m_Table[0], sysCtrl.m_Prefab[0]);
				ProcessMailFriendInfinite(sysCtrl.m_Table[1], sysCtrl.m_Prefab[1]);
				ProcessMailSystemInfinite(sysCtrl.m_Table[2], sysCtrl.m_Prefab[1]);
				ProcessMailGiftLogInfinite(sysCtrl.m_Table[3], sysCtrl.m_Prefab[1]);
			}
			sysCtrl.HideGetAllMailBtn();

			// EventDelegate.Set replaces any earlier handler, so the back button carries only this
			// action.
			EventDelegate.Set(sysCtrl.button_Back.onClick, delegate()
			{
				CGameRoot.SwitchToState(EStateType.MainPage);	
			});
		}
	}

	public void ShowDanceMailUI()
	{
	}

	/// <summary>
	/// Returns the first 10 characters, so the input must have at least that many.
	/// </summary>
	string GetBeginTime(string inStr)
	{
		int idx = inStr.IndexOf("|");
		string begin = inStr.Substring(0, 10);
		return begin;
	}

	/// <summary>
	/// Returns the 8 characters after the first '|'; with no '|', IndexOf gives -1 and the slice
	/// starts at 0.
	/// </summary>
	string GetEndTime(string inStr)
	{
		int idx = inStr.IndexOf("|");
		string end = inStr.Substring(idx + 1, 8);
		return end;
	}

	/// <summary>
	/// Loads the player's head icon by id and url; the callback checks that the row and its icon
	/// widget still exist before assigning.
	/// </summary>
	private void RefreshHeadIcon(Player player, MailItemUI ItemUI)
	{
		if (player == null)
			return;
		CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo, player.id, player.url,
		                                                     (Texture2D icon) =>
		                                                     {
			if (ItemUI != null && ItemUI.m_PlayerIcon != null)
				ItemUI.m_PlayerIcon.mainTexture = icon; }
		);
	}

	/// <summary>
	/// Scroll-view version: the callback finds the row again by tab and data index, because the row
	/// object may have been recycled.
	/// </summary>
	private void RefreshHeadIconInfinite(Player player, int DataIdx, int tableIdx)
	{
		if (player == null)
			return;
		CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo, player.id, player.url,
		                                                     (Texture2D icon) =>
		                                                     {
			if (m_MailSysCtrl != null)
			{
				var item = m_MailSysCtrl.m_InfiniteScrollView[tableIdx].FindItemByDataIdx(DataIdx);
				if (item)
				{
					var itemUI = item.GetComponent<MailItemUI>();
					if (itemUI && itemUI != null && itemUI.m_PlayerIcon != null)
					{
						itemUI.m_PlayerIcon.mainTexture = icon; 
					}
				}
			}
		});
	}
}
