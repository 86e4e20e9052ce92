/*
 * Runs a waiting overlay made of a spinner that a coroutine started in Start turns 30° every 0.1
 * s, an optional percent label, and a dimming mask. SetMode chooses which parts are visible and
 * sets the mask's alpha and tween, and SetPercent updates the label that mode 1 shows.
 * SetDescribeText writes the description straight to its label.
 */
using System;
using System.Collections;
using UnityEngine;

public class CWaitingMaskUICtrl : CBaseUICtrl
{
    public UISprite spriteLoading;
    public UISprite spriteBg;
    public UILabel percentLoading;
    public UISprite mask;
    public UILabel describeLabel;

    private string mStrDescribe;

    #region Unity message

    private void Start()
    {
        StartChangeTxt();
        StartChangeDescribe();
    }

    #endregion

    #region Private methods
    /// <summary>
    /// Mask tint for modes 0 and 1, with alpha 43/255. Other modes use a fainter 10/255.
    /// </summary>
    private static readonly Color cMaskColor = new Color(0, 0, 0, 43f/255f);

    public void SetDescribeText(String strDesc)
    {
        mStrDescribe = strDesc;
        describeLabel.text = mStrDescribe;
        StartCoroutine(UpdateDescribeText());
    }

    /// <summary>
    /// Mode 0 is loading, 1 loading with progress; any other value falls into the plain-mask
    /// branch with the spinner hidden and the mask tween off.
    /// </summary>
    public void SetMode(int mode)
    {
        if (mode == 0)
        {
            spriteLoading.gameObject.SetActive(true);
            spriteBg.gameObject.SetActive(true);
            percentLoading.gameObject.SetActive(true);
            mask.gameObject.SetActive(true);

            mask.color = cMaskColor;

            // Mode 0 turns the percent label on and then off again, so it ends hidden.
            percentLoading.gameObject.SetActive(false);

            TweenAlpha ta = mask.gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                ta.enabled = true;
            }
        }
        else if (mode == 1)
        {
            spriteLoading.gameObject.SetActive(true);
            spriteBg.gameObject.SetActive(true);
            percentLoading.gameObject.SetActive(true);
            mask.gameObject.SetActive(true);

            mask.color = cMaskColor;

            percentLoading.gameObject.SetActive(true);
            // The progress label starts at 0% and changes only when SetPercent is called.
            percentLoading.text = "0%";

            TweenAlpha ta = mask.gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                ta.enabled = true;
            }
        }
        else
        {
            spriteLoading.gameObject.SetActive(false);
            spriteBg.gameObject.SetActive(false);
            percentLoading.gameObject.SetActive(false);
            mask.gameObject.SetActive(true);

            percentLoading.gameObject.SetActive(false);

            mask.color = new Color(0, 0, 0, 10f/255f);

            TweenAlpha ta = mask.gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                ta.enabled = false;
            }
        }
    }

    public void StartChangeTxt()
    {
        StartCoroutine(ChangeTxtCo());
    }

    public void StartChangeDescribe()
    {
        StartCoroutine(UpdateDescribeText());
    }

    /// <summary>
    /// For example, 45 becomes "45%".
    /// </summary>
    public void SetPercent(int nPercent)
    {
        percentLoading.text = String.Format("{0}%", nPercent);
    }

    private IEnumerator ChangeTxtCo()
    {
        float fAngle = 0;

        while (true)
        {
            // The angle resets after reaching -360, so each turn steps through -30 to -360 in
            // twelve frames of 0.1 s.
            if (fAngle <= -360)
            {
                fAngle = 0;
            }

            fAngle -= 30;
            spriteLoading.transform.eulerAngles = new Vector3(0, 0, fAngle);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator UpdateDescribeText()
    {
        if (string.IsNullOrEmpty(mStrDescribe))
        {
            yield break;
        }
    }

    #endregion
}
