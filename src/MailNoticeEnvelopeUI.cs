/*
 * Animates a notice popup. Start plays the container's scale and alpha tweens and the mask fade
 * forward, and the button plays them in reverse. About 0.3 seconds later the close callback runs,
 * or the popup destroys itself if no callback is set.
 */
using UnityEngine;

public class MailNoticeEnvelopeUI : CBaseUICtrl
{

    public delegate void OnCloseClick( );

    public GameObject m_container;
    public GameObject m_spriteMask;
    public UIEventListener m_BtnClick;
    public UILabel m_labelTitle;
    public UILabel m_labelText;
    public UITexture m_noticeTex;

    public OnCloseClick m_onCloseClick;

    void Awake()
    {
        if (m_BtnClick)
        {
            // Assigning onClick replaces any handler already on the listener.
            m_BtnClick.onClick = OnBtnClick;
        }        
    }

	// Use this for initialization
	void Start () 
    {
        Show();
	}

    // Update is called once per frame
    void Update()
    {

    }

    private void OnBtnClick( GameObject go )
    {
        Hide();
    }

	public void Show()
    {
        m_container.GetComponent<TweenScale>().PlayForward();
		m_container.GetComponent<TweenAlpha>().PlayForward();
		
        m_spriteMask.GetComponent<TweenAlpha>().PlayForward();		
	}

    public void Hide()
    {
        m_container.GetComponent<TweenScale>().PlayReverse();
		m_container.GetComponent<TweenAlpha>().PlayReverse();
        m_spriteMask.GetComponent<TweenAlpha>().PlayReverse();

        // Called by method name, so renaming Window_Tween_OnFinish breaks the close; the delay is
        // fixed and does not read the tweens' durations.
        Invoke("Window_Tween_OnFinish", 0.3f);
    }
	

	public void Window_Tween_OnFinish()
    {
        // When a callback is set, the object is not destroyed here, which leaves cleanup to the
        // callback's owner.
        if (m_onCloseClick != null)
        {
            m_onCloseClick();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

}
