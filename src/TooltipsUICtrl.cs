/*
 * Shows a caption with a background for a set time. SetText activates the object, sizes the
 * background to the text, records the start time and plays the animation, and Update deactivates
 * it once showTime seconds have passed.
 */
using UnityEngine;

public class TooltipsUICtrl : MonoBehaviour
{
    public  UILabel text;
    public UISprite background;

    public new Animation animation;

    private float m_ShowTime;
    private float m_BeginTime;

    private int TipsHeight = 74;
    private int TipsWidth = 30;

    void Start()
    {
        background.alpha = 0f;
        text.alpha = 0f;

        NGUITools.SetActive(gameObject, false);
    }

    protected virtual void SetAlpha(float val)
    {
        background.alpha = val;
        text.alpha = val;
    }

    void Update()
    {
        if (NGUITools.GetActive(gameObject))
        {
            if ((Time.time - m_BeginTime) >= m_ShowTime)
            {
                NGUITools.SetActive(gameObject, false);
            }
        }
    }


    public void SetText(string tooltipText, float showTime)
    {
        // Without both widgets, nothing is shown.
        if (null == text || null == background)
        {
            return;
        }

        NGUITools.SetActive(gameObject, true);


        background.alpha = 1f;
        text.alpha = 1f;


        text.text = tooltipText;
        m_ShowTime = showTime;

        // Pads the background around the text, so a 100 by 20 label gives a 130 by 94 background.
        background.width = text.width + TipsWidth;
        background.height = text.height + TipsHeight;

        m_BeginTime = Time.time;

        //播放动画
        if (null != animation)
        {
             animation.Play();
        }
    }
}
