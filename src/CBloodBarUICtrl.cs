/*
 * Drives a fill bar for a rate from 0 to 1. It slides an effect object between two x positions and
 * tints the effect's renderers with a color blended from a table of thresholds.
 */
using UnityEngine;

public class CBloodBarUICtrl : CBaseUICtrl
{
    public UISprite Foreground;

    public GameObject Eff;
    public float mMinEffPos;
    public float mMaxEffPos;

    public Color[] mColorChange;
    /// <summary>
    /// Thresholds in ascending order, paired by index with mColorChange.
    /// </summary>
    public float[] mColorRate;

    public void SetRate(float rate)
    {
        var pos = Eff.transform.localPosition;
        pos.x = Mathf.Lerp(mMinEffPos, mMaxEffPos, rate);
        Eff.transform.localPosition = pos;

        MeshRenderer[] list = Eff.GetComponentsInChildren<MeshRenderer>();
        Color uLayerColor = GetLerpColor(rate);

        foreach (var renderer in list)
        {
            // Only the color channels change, and each material keeps its own alpha.
            uLayerColor.a = renderer.material.GetColor("_TintColor").a;
            renderer.material.SetColor("_TintColor", uLayerColor);
        }
        Foreground.fillAmount = rate;
    }

    /// <summary>
    /// Takes the last threshold below rate and the first at or above it, then blends their colors.
    /// With thresholds {0, 0.5, 1} and rate 0.75, min is 1, max is 2 and the factor is 0.5. A rate
    /// past every threshold sets min and max to the last entry, so the factor is 0.
    /// </summary>
    private Color GetLerpColor(float rate)
    {
        int min = 0;
        int max = mColorRate.Length - 1;

        for (int i = 0; i < mColorRate.Length; i++)
        {
            if (rate > mColorRate[i])
            {
                min = i;
            }
            else if (rate <= mColorRate[i])
            {
                max = i;
                break;
            }
        }

        float range = mColorRate[max] - mColorRate[min];
        float factor = range != 0f ? (rate - mColorRate[min]) / range : 0f;
        return Color.Lerp(mColorChange[min], mColorChange[max], factor);
    }
}
