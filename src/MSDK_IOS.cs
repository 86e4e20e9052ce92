using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// iOS bridge: each override forwards to a native function linked into the app binary under the
/// same name.
/// </summary>
public class MSDK_IOS : MSDKBase
{
	static MSDK_IOS m_Instance;
	
	/// <summary>
	/// Lazily created singleton with no locking; it is meant to be reached from the Unity main
	/// thread.
	/// </summary>
	public static MSDK_IOS Instance
	{
		get 
        {
			if ( m_Instance==null )
            {
				m_Instance = new MSDK_IOS();
			}
			return m_Instance;
		}
	}
	
	public MSDK_IOS(){
	}
	
	#region IOS 接口定义
	///刷新token
	[DllImport ("__Internal")]
	public static extern void RefreshToken();
		
	///注销
	[DllImport ("__Internal")]
	public static extern void Logout();
	
	///分享图片到qq/qzone/wechat/wxtimeline
	[DllImport ("__Internal")]
	public static extern void SharePhoto(string file, int scene, string desc);
		
	///loginwith qq/wechat
	[DllImport ("__Internal")]
	public static extern void MsdkLogin(int nPlatform);
	
	///分享图文到qq/qzone/wechat/wxtimeline
	[DllImport ("__Internal")]
	public static extern void ShareStruct(int scene, string strDesc , string strFile, string strTargetUrl);
	
	///分享音乐到qq/qzone/wechat/wxtimeline
	[DllImport ("__Internal")]
	public static extern void ShareMusic(int scene, string strTitle, string strUrl, string strDataUrl, string StrDesc , string strImgUrl);
	
	///发送应用消息给gameFriend
	[DllImport ("__Internal")]
	public static extern void SendToGameFriend(string strOpenId, string strDesc, string strGameTag, string strImg); 

    ///是否已经安装
    [DllImport("__Internal")]
    public static extern bool IsPlatformInstalled(int nPlatform);

    ///视频播放
    [DllImport("__Internal")]
    public static extern bool PlayVideo(string strPath);

    ///展示消息已读
    [DllImport("__Internal")]
    public static extern void ShowNotice(bool bShow, int nType, int nSceneId);

	///跟新公告信息
	[DllImport("__Internal")]
	public static extern void UpdateNoticeInfo(int nNoticeType,int nSceneID);

    /// <summary>
    /// Native entry point; any result comes back through native callbacks, not through this call.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void GetLocation();

    [DllImport("__Internal")]
    public static extern void OpenURL(string strUrl);

    #endregion

    /// <summary>
    /// The platform enum is passed to native code as its int value, so the enum order must match
    /// the native side.
    /// </summary>
    override public void _MSDKLogin(EPlatform platform)
    {
        MsdkLogin( (int)platform );
    }

	/// <summary>
	/// 刷新Access_Token，对于异常需要重新登陆的情况不需要转到登陆页重新登陆，直接调用该方法
	/// </summary>
	/// <returns><c>true</c>, if token was refreshed, <c>false</c> otherwise.</returns> 游戏调用是否成功
    override public bool _RefreshToken()
    {
        // Returns true once the native call has been made, not when the refresh succeeds; the same
        // holds for the other bool wrappers here except _IsPlatformInstalled.
        RefreshToken();
		return true;
	}
	
	/// <summary>
	/// 注销帐号
	/// </summary>
	/// <returns><c>true</c>, if out was logged, <c>false</c> otherwise.</returns> 游戏调用是否成功
	override public bool _Logout()
    {
		Logout();
		return true;
	}
	
	/// <summary>
	/// 分享图片（多图分享）
	/// </summary>
	/// <returns><c>true</c>, if photo was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="file">多个图片的完整路径，之前通过win_randpic得到全路径</param>
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	override public bool _SharePhoto(string file, int scene, string desc)
    {
		SharePhoto(file, scene, desc);
		return true;
	}
	
	/// <summary>
	/// 分享结构化消息
	/// </summary>
	/// <returns><c>true</c>, if photo was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	override public bool _ShareStruct(int scene, string strDesc, string strFile, string strTargetUrl)
    {
		ShareStruct(scene, strDesc , strFile, strTargetUrl);
		return true;
	}
	
		
	/// <summary>
	/// 分享音乐
	/// </summary>
	/// <returns><c>true</c>, if music was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	/// <param name="strTitle">音乐标题（100字内）</param>
	/// <param name="strUrl">url。手Q－风格的音乐消息要有url跳转指向，对应EXML协议的jumpUrl字段。（256字内）</param>
	/// <param name="strDataUrl">音乐文件播放数据网址，对应EXML的musicUrl字段(256字内)</param>
	/// <param name="StrDesc">音乐简介（200字内）</param>
	/// <param name="strImgUrl">缩略图url。手Q－风格消息时要传AlbumUrl，对应EXML协议的resourceList[0].resourceUrl字段。微信场景无效。（256字内）</param>
	override public bool _ShareMusic(int scene, string strTitle, string strUrl, string strDataUrl, string StrDesc, string strImgUrl)
    {
		ShareMusic(scene, strTitle, strUrl, strDataUrl, StrDesc , strImgUrl);
		return true;
	}
	
	/// <summary>
	/// 分享给好友，
	/// </summary>
	/// <returns><c>true</c>, if to game friend share was sended, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="openId">分享好友的openId,不能为空。</param>
	/// <param name="desc">描述信息，不能为空，</param>
	/// <param name="gameTag">附加字段，不能为空</param>
	/// <param name="stringImg">图片路径信息，不能为空</param>
	override public bool _SendToGameFriend(string strOpenId, string strDesc, string strGameTag, string strImg)
    {
		SendToGameFriend(strOpenId, strDesc, strGameTag, strImg); 
		return true;
	}

    override public bool _IsPlatformInstalled(int nPlatform)
    {
        // The only call whose return value comes from the native side.
        return IsPlatformInstalled(nPlatform);
    }

    override public bool _PlayVideo(string strPath)
    {
        // The native bool result is dropped and true is always returned.
        PlayVideo(strPath);
        return true;
    }

    override public void _ShowNotice(bool bShow, int nType, int nSceneId)
    {
        ShowNotice(bShow, nType, nSceneId);
    }

	override public void _UpdateNoticeInfo(int nNoticeType , int nSceneID)
	{
		UpdateNoticeInfo(nNoticeType,nSceneID);
	}

    override public void _GetLocation()
    {
        GetLocation();
    }

    override public void _OpenURL(string strUrl)
    {
        OpenURL( strUrl );
    }
}
