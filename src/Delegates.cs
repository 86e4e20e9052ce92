/*
 * Callback signatures used across the game for connection and reconnection results, resource and
 * load-request completion, scroll-list and message-box events, avatar animation notices, and file
 * download or deletion results.
 */
using UnityEngine;

public delegate void ConnectCallBack(bool bConnected);
public delegate void DAvatarAniCallback(uint uin, string lastMotionName);
public delegate void DBuyPropCallback(EBuyPropDlgBtnType btnType);
/// <summary>
/// Returns a float for a horizontal drag delta and also reports a flag through the out parameter.
/// </summary>
public delegate float DCheckDragVaild(float deltaX, HoriScrollViewUICtrl uiCtrl, out bool ajust);
public delegate bool DGameEventHandle(IEvent evt);
public delegate void DGameStateChangeEventHandler(EStateType newState, EStateType oldState);
public delegate void DHistoryScore(int songId, csproto.CSResGetSongHighScore score);
public delegate void DIconDoneCallBack(Texture2D icon);
/// <summary>
/// Takes a root Transform and returns an array of game systems.
/// </summary>
public delegate CGameSystem[] DInitialSysDelegate(Transform rootObj);
public delegate void DItemUpdate(UIWidget obj, int realIdx);
public delegate void DLoadReqDoneCallBack(CLoadReq loadReq);
public delegate void DLoadReqListDoneCallBack(CLoadReqList loadReqList);
/// <summary>
/// Like DLoadReqListDoneCallBack, but with an extra object passed along.
/// </summary>
public delegate void DLoadRequListDoneWithObjCallBack(CLoadReqList loadReqList, object obj);
public delegate void DMsgBoxCallback(EMsgBoxBtnType btnType, bool hideByCode);
public delegate void DMsgReceiveCallback(bool success, CNetSysEvent netEvt);
public delegate void DPartyItemOper(int actionId);
public delegate void DReconCallback(bool success);
public delegate void DResDoneCallBack(object obj);
public delegate void DSectionNotify(ESectionType sectionType, int idx, int preBeatNum);
public delegate void DStartCallBack(bool success);
public delegate void DVoid();
public delegate void DeleteDelegate(bool bSucess, ulong ullFileGID);
public delegate void DownloadDelegate(bool bSucess, string strUrl, ulong ullSongGid);
