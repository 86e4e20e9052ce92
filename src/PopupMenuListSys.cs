using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Queue of the popups shown on entering the main page. Callers add items to m_popupMenuList and
/// then call PopupMenuListStart; the items are shown in order, one a frame, each leaving the list
/// as it is shown; while a guide is on screen the next item waits until it has ended. SysLeave
/// drops what is left.
/// </summary>
public class PopupMenuListSys : CGameSystem
{
    public class PopupMenuListItem
    {
        public DVoid m_show;
    }

    public List<PopupMenuListItem> m_popupMenuList = new List<PopupMenuListItem>();

    private bool mShowing;

    public void PopupMenuListStart()
    {
        if (!mShowing)
        {
            StartCoroutine(ShowListCo());
        }
    }

    IEnumerator ShowListCo()
    {
        mShowing = true;
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        while (m_popupMenuList.Count > 0)
        {
            if (guiderSys != null && guiderSys.m_curGuiderUI != null)
            {
                yield return null;
                continue;
            }
            PopupMenuListItem item = m_popupMenuList[0];
            m_popupMenuList.RemoveAt(0);
            if (item.m_show != null)
            {
                item.m_show();
            }
            yield return null;
        }
        mShowing = false;
    }

    public override void SysLeave()
    {
        StopAllCoroutines();
        mShowing = false;
        m_popupMenuList.Clear();
    }
}
