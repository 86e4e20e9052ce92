/*
 * Plays scale and fade tweens forward on the container and mask when it starts, and in reverse on
 * confirm. 0.3 s later Window_Tween_OnFinish raises PromptWindowDestroy, runs the optional finish
 * callback and destroys the object.
 */
using UnityEngine;

public class TipsCtrl : MonoBehaviour
{
    public UILabel m_labelContent = null;
    //动态改变大小背景
    public GameObject m_container;
    //全屏灰度
    public GameObject m_spriteMask;
    public OnTipsFinish m_tipsFinishCallBack = null;

    public delegate void OnTipsFinish();
    
    void Start()
    {
        Show();
    }

    public void OnConfirmClick()
    {
        Hide();
    }

    public void Show()
    {
        // The container needs TweenScale and TweenAlpha components and the mask a TweenAlpha.
        m_container.GetComponent<TweenScale>().PlayForward();
        m_container.GetComponent<TweenAlpha>().PlayForward();
        m_spriteMask.GetComponent<TweenAlpha>().PlayForward();
    }

    public void Hide()
    {
        m_container.GetComponent<TweenScale>().PlayReverse();
        m_container.GetComponent<TweenAlpha>().PlayReverse();
        m_spriteMask.GetComponent<TweenAlpha>().PlayReverse();
        // Invoke finds the method by name, so renaming it silently breaks closing; the delay is
        // fixed and does not read the tweens' durations.
        Invoke("Window_Tween_OnFinish", 0.3f);
    }

    //提示界面tween关闭时会调用此函数
    public void Window_Tween_OnFinish()
    {
        //界面管理器释放界面
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PromptWindowDestroy));
        if(m_tipsFinishCallBack != null)
        {
            m_tipsFinishCallBack();
        }
        //结束时销毁
        Destroy(gameObject);
    }
}
