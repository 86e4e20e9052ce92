using System;
using UnityEngine;

internal static class ShareDesc
{
    public static string[] tags = new string[]
    {
        string.Empty,
        "看看这首歌我唱的怎么样？你也来一首吧！",
        "我就是中国好声音！快来听听看吧！",
        "跟我一起随着音乐舞动一曲怎么样？",
        "最强舞者诞生了，那就是我！要来挑战下吗？",
        "我就是热舞派对中的焦点！快来一起愉快的玩耍吧！",
        "哎呀哎呀，一不小心就超过你了哦！看看我的最新排名吧！",
        "小小爱心，大大情意，快来全民偶像也送我一颗爱心吧！",
        "我的等级又提升了哦！以后就跟着我混吧！",
        "这是偶像的魅力！来看看粉丝们送了我多少礼物吧！",
        "一起来玩中国好声音吧！",
        "我就是热舞派对中的焦点！快来一起愉快的玩耍吧！"
    };

    public static string GetText(EShareTag tag)
    {
        int index = (int)tag;
        if (index < 0 || index >= tags.Length)
        {
            return string.Empty;
        }
        return tags[index];
    }
}

//同IOS的MSDKBase interface
public class MSDKBase
{
	virtual public void _MSDKLogin( EPlatform platform ){
        CGameRoot.GetGameSystem<CLoginSys>().GerenateLoginInfo(platform);
        CGameRoot.GetGameSystem<CLoginSys>().AutoLogin();
	}

    virtual public bool _RefreshToken()
    {
        CGameRoot.GetGameSystem<CLoginSys>().RefreshFromConfig();
        return false;
	}

    virtual public bool _Logout()
    {
        return false;
	}

    virtual public bool _SharePhoto(string file, int scene, string desc)
    {
        return false;
	}

    virtual public bool _ShareStruct(int scene, string strDesc, string strFile, string strTargetUrl)
    {
        return false;
    }

    virtual public bool _ShareMusic(int scene, string strTitle, string strUrl, string strDataUrl, string StrDesc, string strImgUrl)
    {

        Debug.Log("begin ShareMusic");
        Debug.Log(strUrl);

        return false;
	}

    virtual public bool _SendToGameFriend(string strOpenId, string strDesc, string strGameTag, string strImg)
    {
        return false;
    }

    virtual public bool _IsPlatformInstalled(int nPlatform)
    {
        return true;
    }

    virtual public bool _PlayVideo(string strPath)
    {
        return false;
    }

    virtual public void _ShowNotice(bool bShow, int nType, int nSceneId)
    {
        return;
    }
    virtual public void _UpdateNoticeInfo(int nNoticeType, int nSceneID)
    {  
#if UNITY_EDITOR
        DateTime dtNow = DateTime.Now;
        dtNow.AddDays(10);
        string test_str = string.Format("Type={0};ID=397;StartTime=1405494000;EndTime={1};Content=test test test test test test test test test test test test test test test test /n test test test test test test test test test test test test test test<br>    test test test test test test test test test test test test test test test test test test test test test test test testtesttestte sttesttestte sttestte sttestt esttest testtesttes ttesttest testtest testtes ttest;", nSceneID, CUtility.LocalTimeToServerTime(dtNow));
#endif
        return;
    }
    virtual public void _GetLocation()
    {
        return;
    }

    virtual public void _OpenURL(string strUrl)
    {
        return;
    }
};

public class MSDK
{
	public static string TargetUrl="http://game.example/";
	//视频播放地址格式化串
	public static string VideoPlayUrl = "{0}?fileID={1}";	
	//视频分享WEB服务器上传URL，此URL是可定制的，由游戏方部署该WEB服务并和MSDK进行对接，部署WEB服务后，需要把相应的
	//URL填进此处。	
	public static string cDefaultWebSet = "http://media.example:82/playmedia.fcgi";	
	
	public MSDK()
	{
#if UNITY_ANDROID
        m_MsdkBase = MSDK_ANDRIOD.Instance;
#elif UNITY_IPHONE
        m_MsdkBase = MSDK_IOS.Instance;
#else
        m_MsdkBase = new MSDKBase();
        
#endif
	}

    MSDKBase m_MsdkBase;

    static MSDK m_Instance;
    public static MSDK Instance
    {
        get 
        {
            if (m_Instance == null)
            {
                m_Instance = new MSDK();
            }
            return m_Instance;
        }
    }

    //MSDk 打开MainUI
    public void MSDKLogin(EPlatform platform)
    {
        if (m_MsdkBase != null)
        {
            m_MsdkBase._MSDKLogin(platform);
        }
    }
	
	/// <summary>
	/// 刷新Access_Token，对于异常需要重新登陆的情况不需要转到登陆页重新登陆，直接调用该方法
	/// </summary>
	/// <returns><c>true</c>, if token was refreshed, <c>false</c> otherwise.</returns> 游戏调用是否成功
	public bool RefreshToken(){
        if (m_MsdkBase != null)
        {
            return m_MsdkBase._RefreshToken();
        }
		return false;
	}
	
	/// <summary>
	/// 注销帐号
	/// </summary>
	/// <returns><c>true</c>, if out was logged, <c>false</c> otherwise.</returns> 游戏调用是否成功
	public bool Logout(){
		if ( m_MsdkBase!=null )
        {
			return m_MsdkBase._Logout();
		}
		return false;
	}
	
	/// <summary>
	/// 分享图片（多图分享）
	/// </summary>
	/// <returns><c>true</c>, if photo was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="file">多个图片的完整路径，之前通过win_randpic得到全路径</param>
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	public bool SharePhoto(string file, EShareScene scene, EShareTag tag){
        CTaskSys taskSys = CGameRoot.GetGameSystem<CTaskSys>();
        if (taskSys != null && tag == EShareTag.ROOM_SUM)
        {
            taskSys.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_SHARE_ROOM_ACCOUNT, 0);
        }
		if ( m_MsdkBase!=null )
        {
            return m_MsdkBase._SharePhoto(file, (int)scene, ShareDesc.GetText(tag));
		}
		return false;
	}
	
	/// <summary>
	/// 分享结构化消息
	/// </summary>
	/// <returns><c>true</c>, if photo was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	public bool ShareStruct(int scene, EShareTag eTag,string strFile , string strTargetUrl){
		if ( m_MsdkBase!=null )
        {
            return m_MsdkBase._ShareStruct(scene, ShareDesc.GetText(eTag), strFile, strTargetUrl);
		}
		return false;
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
	public bool ShareMusic(int scene, string strTitle, string strUrl, string strDataUrl, string StrDesc, string strImgUrl){
        if (m_MsdkBase != null)
        {
            return m_MsdkBase._ShareMusic(scene, strTitle, strUrl, strDataUrl, StrDesc, strImgUrl);
		}
		return false;
	}
	
	/// <summary>
	/// 分享给好友，
	/// </summary>
	/// <returns><c>true</c>, if to game friend share was sended, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="openId">分享好友的openId,不能为空。</param>
	/// <param name="desc">描述信息，不能为空，</param>
	/// <param name="gameTag">附加字段，不能为空</param>
	/// <param name="stringImg">图片路径信息，不能为空</param>
	public bool SendToGameFriend(string strOpenId, EShareTag eTag, string strGameTag, string stringImg){
        if (m_MsdkBase != null)
        {
            return m_MsdkBase._SendToGameFriend(strOpenId, ShareDesc.GetText(eTag), strGameTag, stringImg);
		}
		return false;
	}

    public bool _IsPlatformInstalled(int nPlatform)
    {
        if (m_MsdkBase != null)
        {
            return m_MsdkBase._IsPlatformInstalled(nPlatform);
        }
        return false;
    }

    public bool PlayVideo(string strPath)
    {
        if (m_MsdkBase != null)
        {
            return m_MsdkBase._PlayVideo(strPath);
        }
        return false;
    }
	
    public void ShowNotice(bool bShow, eMSG_NOTICETYPE eType, int nSceneId)
    {
        if (m_MsdkBase != null)
        {
            m_MsdkBase._ShowNotice(bShow, (int)eType, nSceneId);
        }
    }

	public void UpdateNoticeInfo(eMSG_NOTICETYPE eType,int nSceneID)
	{
		if(m_MsdkBase != null)
        {
			m_MsdkBase._UpdateNoticeInfo((int)eType,nSceneID);
		}
	}

    public void GetLocation()
    {
        if (m_MsdkBase != null)
        {
            m_MsdkBase._GetLocation();
        }
    }

    public void OpenURL(string strUrl)
    {
        if (m_MsdkBase != null)
        {
            m_MsdkBase._OpenURL(strUrl);
        }
    }
    
};

public class MSDK_ANDRIOD : MSDKBase
{
    AndroidJavaObject m_activity;
	
	static MSDK_ANDRIOD m_Instance;
	
	public static MSDK_ANDRIOD Instance{
		get {
			if ( m_Instance==null )
            {
				m_Instance = new MSDK_ANDRIOD();
                m_Instance.Init();
			}
			return m_Instance;
		}
	}
	
	public void Init(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

    override public void _MSDKLogin(EPlatform platform)
    {
        Debug.Log("start MsdkLogin;");
        m_activity.Call("MsdkLogin", (int)platform);
        Debug.Log("end MsdkLogin;");
    }
	
	/// <summary>
	/// 刷新Access_Token，对于异常需要重新登陆的情况不需要转到登陆页重新登陆，直接调用该方法
	/// </summary>
	/// <returns><c>true</c>, if token was refreshed, <c>false</c> otherwise.</returns> 游戏调用是否成功
    override public bool _RefreshToken()
    {
		m_activity.Call("RefreshToken");
		return true;
	}
	
	/// <summary>
	/// 注销帐号
	/// </summary>
	/// <returns><c>true</c>, if out was logged, <c>false</c> otherwise.</returns> 游戏调用是否成功
	override public bool _Logout()
    {
		m_activity.Call("Logout");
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
        m_activity.Call("SharePhoto", file, scene, desc);
		return true;
	}
	
	/// <summary>
	/// 分享结构化消息
	/// </summary>
	/// <returns><c>true</c>, if photo was shared, <c>false</c> otherwise.</returns> 游戏调用是否成功
	/// <param name="scene">加好友分享平台.qq,微信.微信朋友圈分享时可以回传一个字段（sharetime：时间戳），用于验证是否是从msdk分过去的</param>
	override public bool _ShareStruct(int scene, string strDesc, string strFile, string strTargetUrl)
    {
        m_activity.Call("ShareStruct", scene, strDesc, strFile, strTargetUrl);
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
	override public bool _ShareMusic(int scene, string strTitle, string strUrl, string strDataUrl, string strDesc, string strImgUrl)
    {
        Debug.Log("Start Call ShareMusic");
		m_activity.Call("ShareMusic",scene,strTitle,strUrl,strDataUrl,strDesc,strImgUrl);
        Debug.Log("end Call ShareMusic");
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
        Debug.Log("Start Call _SendToGameFriend");
		m_activity.Call("SendToGameFriend",strOpenId,strDesc,strGameTag,strImg);
        Debug.Log("end Call _SendToGameFriend");
		return true;
	}

    override public bool _IsPlatformInstalled(int nPlatform)
    {
        Debug.Log("Start Call _IsPlatformInstalled");
        return m_activity.Call<bool>("IsPlatformInstalled", nPlatform);
    }

    override public bool _PlayVideo(string strPath)
    {
        Debug.Log("Start Call test");
        m_activity.Call("PlayVideo", strPath);
        return true;
    }

    override public void _ShowNotice(bool bShow, int nType,int nSceneId)
    {
        Debug.Log("Start Call test");
        m_activity.Call("ShowNotice", bShow, nType, nSceneId);
    }

	override public void _UpdateNoticeInfo(int nNoticeType,int nSceneID)
	{
		Debug.Log("Start Call test");
		m_activity.Call("UpdateNoticeInfo", nNoticeType,nSceneID);
	}

    override public void _GetLocation()
    {
        Debug.Log("Start Call _GetLocation");
        m_activity.Call("GetLocation");
    }

    override public void _OpenURL(string strUrl)
    {
        Debug.Log("Start Call _GetLocation");
        m_activity.Call("OpenUrl", strUrl);
    }

}
