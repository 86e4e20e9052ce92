/*
 * Builds and shows notice popups from the notice table. InitNotice filters records by their time
 * window and by the stored popup history, splits them into a login list and main-page/mail lists,
 * and sorts them by priority; it must run before the Show methods. ShowLoginNotice and
 * ShowMainPageNotice display the head of their list in one shared popup, and each close displays
 * the next one. Each shown notice is recorded in a history list, which is written to Notice.xml
 * once a list is exhausted. Mail notices are shown from the clicked mail item's own data instead.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 公告系统
/// </summary>
public class NoticeSys : CGameSystem
{

    //prefab界面
    public MailNoticeEnvelopeUI m_UICtrl;
    //界面上要显示的记录
    public List<ResTable.ResNotice> m_loginNotice = new List<ResTable.ResNotice>();
    public List<ResTable.ResNotice> m_mainPageNotice = new List<ResTable.ResNotice>();
    public List<ResTable.ResNotice> m_mailNotice = new List<ResTable.ResNotice>();

    public class NoticeXml
    {
        /// <summary>
        /// A record with popupType 1 is never created; see AddXmlRecord.
        /// </summary>
        public int m_id = -1;
        /// <summary>
        /// 弹出类型 1为只弹一次
        /// </summary>
        public int m_popupType;
        public DateTime m_date = new DateTime();

        public NoticeXml()
        { }

        public NoticeXml(int id, int popupType, DateTime date)
        {
            this.m_id = id;
            this.m_popupType = popupType;
            this.m_date = date;
        }
    }
    //Xml序列化
    public List<NoticeXml> m_noticeXml = new List<NoticeXml>();


    // Use this for initialization
    void Start()
    {
        LoadXml();
        
    }
    //刷新频繁所以只打开是调用
    public override bool SysEnter()
    {
        return true;
    }
    /*
     * 对获取的数据处理(相应的通知系统在通知界面跳转前需调用一下)
     */
    public bool InitNotice()
    {
        CRecordMgrSys resRecord = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (resRecord != null)
        {
            //读取表
            RecordTable<ResTable.ResNotice> tabResNotice = resRecord.LoadTable<ResTable.ResNotice>((int)CRecordMgrSys.cIdxNotice);
            if (tabResNotice != null)
            {
                //先把上次的数据清空
                m_loginNotice.Clear();
                m_mainPageNotice.Clear();
                m_mailNotice.Clear();

                for (int i = 0; i < tabResNotice.Count; i ++ )
                {
                    ResTable.ResNotice resNotice = tabResNotice.GetRecord(i);
                    if (IsAlive(resNotice.szBeginTime, resNotice.szEndTime) && IsCanShow(resNotice.iID, resNotice.iPopupType))
                    {
                        // Type 1 goes to both the main-page and mail lists, and any other value
                        // goes to the login list.
                        if (resNotice.iNoticeType == 1)
                        {
                            m_mainPageNotice.Add(resNotice);
                            m_mailNotice.Add(resNotice);
                        }
                        else
                        {
                            m_loginNotice.Add(resNotice);
                        }
                    }
                }
                //按优先级排序
                if (m_loginNotice.Count != 0)
                {
                    // Ascending iPriorityType, so lower values show first; the mail list is not
                    // sorted.
                    m_loginNotice.Sort((ResTable.ResNotice x, ResTable.ResNotice y) =>
                        {
                            return x.iPriorityType.CompareTo(y.iPriorityType);
                        });
                }
                if (m_mainPageNotice.Count != 0)
                {
                    m_mainPageNotice.Sort((ResTable.ResNotice x, ResTable.ResNotice y) =>
                        {
                            return x.iPriorityType.CompareTo(y.iPriorityType);
                        });
                }
            }
        }
        // Returns false on every path, including after a successful fill.
        return false;
    }
    public override void SysLeave()
    {
        if (m_UICtrl != null)
        {
            m_UICtrl.ReleaseTexture();

            UnityEngine.Object.Destroy(m_UICtrl.gameObject);//界面关闭
            m_UICtrl = null;
        }
    }

    public bool IsAlive(byte[] timeBegin, byte[] timeEnd)
    {
        bool flag = false;
        //文件中为日期字符串，解析后与当前时间比较进行判断
        String beginTime = CUtility.TdrBytesToString(timeBegin);
        String endTime = CUtility.TdrBytesToString(timeEnd);
        // An empty begin or end string means the notice is never shown. Both bounds are inclusive
        // and compared with local time, and the format has a literal vertical bar between date and
        // time. ParseExact throws FormatException on any string that does not match.
        if (beginTime.Length > 0 && endTime.Length > 0)
        {
            CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            System.DateTime dtStart = System.DateTime.ParseExact(beginTime, "yyyy-MM-dd|HH:mm:ss", ci);
            System.DateTime dtEnd = System.DateTime.ParseExact(endTime, "yyyy-MM-dd|HH:mm:ss", ci);
            if (System.DateTime.Now >= dtStart && System.DateTime.Now <= dtEnd)
            {
                flag = true;
            }
        }
        return flag;
    }
   /**
    * 读取第一个数据(已读取并判断是否显示过)
    */
    public void ShowLoginNotice()
    {
        if(m_loginNotice.Count != 0)
        {
            // The first call instantiates the popup; later calls reactivate the existing one.
            if ( m_UICtrl == null)
            {
                GameObject UIInst = UnityEngine.Object.Instantiate(Resources.Load("UI/Mail/MailNoticeEnvelopeUI")) as GameObject;
                m_UICtrl = UIInst.GetComponent<MailNoticeEnvelopeUI>();
            }
            else
            {
                m_UICtrl.gameObject.SetActive(true);
                m_UICtrl.Show();
            }
            // The notice is recorded when it is displayed. setNotice then removes the head, so
            // each close records and shows the following notice.
            AddXmlRecord(m_loginNotice[0].iID, m_loginNotice[0].iPopupType, DateTime.Now);
            setNotice(m_loginNotice);
            m_UICtrl.m_onCloseClick = CloseLoginNotice;
        }
    }

    public void CloseLoginNotice()
    {
        if (m_loginNotice.Count != 0)
        {
            // Index 0 now holds the next notice, because setNotice removed the one on screen.
            AddXmlRecord(m_loginNotice[0].iID, m_loginNotice[0].iPopupType, DateTime.Now);
            setNotice(m_loginNotice);
            m_UICtrl.Show();
        }
        else
        {
            // Only when the list is empty is the popup destroyed, the history saved and
            // LoginNoticeOver raised.
            if (m_UICtrl != null)
            {
                UnityEngine.Object.Destroy(m_UICtrl.gameObject);//界面关闭
                m_UICtrl = null;
                SaveXml();
                //发送登陆界面公告显示完毕消息
                CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.LoginNoticeOver));
            }
        }
    }

    public void ShowMainPageNotice()
    {
        if (m_mainPageNotice.Count != 0)
        {
            if (m_UICtrl == null)
            {
                GameObject UIInst = UnityEngine.Object.Instantiate(Resources.Load("UI/Mail/MailNoticeEnvelopeUI")) as GameObject;
                m_UICtrl = UIInst.GetComponent<MailNoticeEnvelopeUI>();
            }
            else
            {
                m_UICtrl.gameObject.SetActive(true);
                m_UICtrl.Show();
            }
            AddXmlRecord(m_mainPageNotice[0].iID, m_mainPageNotice[0].iPopupType, DateTime.Now);
            setNotice(m_mainPageNotice);
            m_UICtrl.m_onCloseClick = CloseMainPageNotice;
        }
    }

    public void CloseMainPageNotice()
    {
        if (m_mainPageNotice.Count != 0)
        {
            AddXmlRecord(m_mainPageNotice[0].iID, m_mainPageNotice[0].iPopupType, DateTime.Now);
            setNotice(m_mainPageNotice);
            m_UICtrl.Show();
        }
        else
        {
            if (m_UICtrl != null)
            {
                UnityEngine.Object.Destroy(m_UICtrl.gameObject);//界面关闭
                m_UICtrl = null;
                // The main-page flow raises the same LoginNoticeOver event when it finishes.
                SaveXml();
                //发送公告显示完毕消息
                CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.LoginNoticeOver));
            }
        }
    }

    public void ShowMailNotice(GameObject go)
    {
        if (m_UICtrl == null)
        {
            GameObject UIInst = UnityEngine.Object.Instantiate(Resources.Load("UI/Mail/MailNoticeEnvelopeUI")) as GameObject;
            m_UICtrl = UIInst.GetComponent<MailNoticeEnvelopeUI>();
        }
        else
        {
            m_UICtrl.gameObject.SetActive(true);
        }
        // Content comes from the clicked mail item. An empty texture name falls back to the item's
        // text, and nothing is written to the history.
        MailItemUI mailUI = go.GetComponent<MailItemUI>();
        if (mailUI != null)
        {
            if (mailUI.m_noticeTexName.Length == 0)
            {
                m_UICtrl.m_noticeTex.enabled = false;
                m_UICtrl.m_labelText.enabled = true;
                m_UICtrl.m_labelText.text = mailUI.m_DisPlayText.text;
            }
            else
            {
                m_UICtrl.m_noticeTex.enabled = true;
                m_UICtrl.m_labelText.enabled = false;
                Texture labelTex = (Texture)Resources.Load(mailUI.m_noticeTexName);
                m_UICtrl.m_noticeTex.mainTexture = labelTex;
            }
            m_UICtrl.m_labelTitle.text = mailUI.m_PlayerName.text;
        }
        m_UICtrl.m_onCloseClick = CloseMailNotice;
    }

    public void CloseMailNotice()
    {
        if (m_UICtrl != null)
        {
            UnityEngine.Object.Destroy(m_UICtrl.gameObject);//界面关闭
            m_UICtrl = null;
        }
    }

    //------------------------------------------------------------------------------------------------------------------------------------------------
    //xml序列化
    string NoticeCfgName { get { return Application.persistentDataPath + "/Notice.xml"; } }
    void LoadXml()
    {
        // A null result starts an empty history and writes it out at once.
        m_noticeXml = (List<NoticeXml>)XMLHelper.DeSerializerObject(NoticeCfgName, typeof(List<NoticeXml>));
        if (m_noticeXml == null)
        {
            m_noticeXml = new List<NoticeXml>();
            //xml为空则增加默认设置
            SaveXml();
        }

    }
    void SaveXml()
    {
        XMLHelper.SerializerObject(NoticeCfgName, m_noticeXml);
    }
    //根据xml及弹出类型进行判断是否符合显示(true进行显示)
    bool IsCanShow(int id, int popupType)
    {
        // Uses the popupType from the table, not the stored one. Example: for a stored id, type 2
        // stays hidden if the stored date is today, type 3 stays hidden for good, and any other
        // type is shown.
        foreach (var record in this.m_noticeXml)
        {
            if (record.m_id == id)
            {
                if (popupType == 3)
                {

                    return false;
                }
                else if (popupType == 2)
                {
                    if (record.m_date.Date == DateTime.Now.Date)
                    {
                        return false;
                    }
                }

            }
        }
        return true;
    }

    /**
     * popupType 1为只弹一次(不写入)
     */
    void AddXmlRecord(int id, int popupType, DateTime date)
    {
        // An existing record is updated in place (type and date) and a new one is appended
        // otherwise, so each id appears at most once.
        if (popupType == 1)
        {
            return;
        }
        bool flag = true;
        foreach (var record in this.m_noticeXml)
        {
            if (record.m_id == id)
            {
                flag = false;
                record.m_popupType = popupType;
                record.m_date = date;
                break;
            }
        }
        if (flag)
        {
            NoticeXml record = new NoticeXml(id, popupType, date);
            m_noticeXml.Add(record);
        }
    }
    //暂时没有用到
    void ExamineXmlRecord()
    {
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------
    void setNotice(List<ResTable.ResNotice> noticeList)
    {
        if (noticeList.Count == 0)
        {
            return;
        }
        ResTable.ResNotice resNotice = noticeList[0];
        // A non-empty value is loaded with Resources.Load as a texture and the text label is
        // hidden; otherwise the notice text is shown.
        String url = CUtility.TdrBytesToString(resNotice.szImgURL);
        if (url.Length > 0)
        {
            m_UICtrl.m_labelText.enabled = false;
            m_UICtrl.m_noticeTex.enabled = true;
                        Texture labelTex = (Texture)Resources.Load(url );
            m_UICtrl.m_noticeTex.mainTexture = labelTex;
        }
        else
        {
            m_UICtrl.m_labelText.enabled = true;
            m_UICtrl.m_noticeTex.enabled = false;
            m_UICtrl.m_labelText.text = CUtility.TdrBytesToString(resNotice.szNoticeText);
        }
        m_UICtrl.m_labelTitle.text = CUtility.TdrBytesToString(resNotice.szNoticeTitle);
        // Removing the head is what moves the queue forward between Close calls.
        noticeList.RemoveAt(0);
    }

}
