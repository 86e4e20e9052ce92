/*
 * Controls the top bar: profile head, currency buttons, back button and a row of energy icons.
 * SetEnergy repaints the icons and the overflow count. CostEnergy flies a sprite from the highest
 * lit icon, or from the overflow label, toward a target; PlayFlyEnergyAnimation then hides that
 * sprite and plays its child effects. Awake resolves the head control before Start, so code
 * reading headCtrl or texture_Profile after Awake gets the found instances.
 */
using UnityEngine;
using System.Collections;

public class TopBarCtrl : MonoBehaviour
{
    // root
    public UISprite sprite_Root;
    // back
    public UIButton button_Back;
    // self
    public UIWidget container_Self;
    public UILabel label_Nickname;
    public UILabel label_Level;
    public UITexture texture_Profile;
    // tokens
    public HeadCtrl headCtrl;
    public GameObject profile;
    public UIWidget container_Tokens;
    public UILabel label_Gold;
    public UILabel label_Diamond;
    public UIButton button_AddGold;
    public UIButton button_AddDiamond;
    public UIButton button_AddEnergy;
    // energy
    public UIWidget container_Energy;
    public UISprite[] sprite_Energy;
    public UILabel label_ExtraEnergy;
    public UILabel label_RemindRecoverTime;
    public UISprite sprite_FlyEnergy;
    public UISprite sprite_Back;
    public UISprite sprite_Bg;
    public UISprite sprite_Money;
    public UISprite sprite_Dia;


    void Start()
    {
        StartCoroutine(Init());
    }

    void Awake()
    {
        // Replaces any inspector value of headCtrl and texture_Profile with what is found under
        // profile.
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
        texture_Profile = headCtrl.m_Txt_Icon;
    }

    void Update()
    {
    }
    void Test()
    {
        EventDelegate.Add(button_AddEnergy.onClick, () =>
        {
            CostEnergy(button_AddDiamond.transform);
        });

    }
    /// <summary>
    /// Waits a single frame when the object is inactive and the left anchor rect is unset. It then
    /// updates the anchors once and clears the left anchor target, so container_Self keeps its
    /// resolved position without following that target afterwards.
    /// </summary>
    IEnumerator Init()
    {
        if (!gameObject.activeSelf && container_Self.leftAnchor.rect == null)
        {
            yield return null;
        }
        container_Self.UpdateAnchors();
        container_Self.leftAnchor.target = null;
    }

    public void SetBackButtonVisible(bool val)
    {
        SetBackButtonVisible(val, false);
    }

    /// <summary>
    /// With immediate true, both tweens jump straight to their end (shown) or start (hidden).
    /// Otherwise they play forward to show or backward to hide. Both tween components must exist on
    /// those objects.
    /// </summary>
    public void SetBackButtonVisible(bool val, bool immediate)
    {
        TweenTransform tweenTransform = container_Self.gameObject.GetComponent<TweenTransform>();
        TweenAlpha tweenAlpha = button_Back.gameObject.GetComponent<TweenAlpha>();

       
        if (immediate)
        {
            tweenTransform.Sample(val ? 1 : 0, true);
            tweenAlpha.Sample(val ? 1 : 0, true);
        }
        else
        {
            tweenTransform.Play(val);
            tweenAlpha.Play(val);
        }
    }

    public void SetEnergy(int lastNum, int num)
    {
        // The gain effect plays only when energy rises and the energy bar is active in the
        // hierarchy.
        if (num > lastNum && container_Energy.gameObject.activeInHierarchy)
        {
            container_Energy.GetComponentInChildren<Animation>().Play();
            container_Energy.GetComponentInChildren<ParticleSystem>().Play();
        }
        for (int i = 0; i < sprite_Energy.Length; ++i)
        {
            // Icons with an index below num are lit. For example, with 5 icons and num 3, icons
            // 0..2 show "lightning" and icons 3..4 show "lightning_BG".
            sprite_Energy[i].spriteName = i < num ? "lightning" : "lightning_BG";
        }

        SetExtraEnergy(num);
    }

    void SetExtraEnergy(int num)
    {
        // Counts beyond the icon row show in the overflow label. With 5 icons, num 7 gives "+2",
        // while num 5 or less clears the label.
        if (num <= sprite_Energy.Length)
        {
            label_ExtraEnergy.text = string.Empty;
            return;
        }
        label_ExtraEnergy.text = "+"+(num - sprite_Energy.Length).ToString();
    }

    public void CostEnergy(Transform tran)
    {
        sprite_FlyEnergy.enabled = true;
        TweenTransform tweenTransform = sprite_FlyEnergy.GetComponent<TweenTransform>();
        // Starts from the overflow label when it has text, otherwise from the highest lit icon. If
        // neither exists, from is null.
        tweenTransform.from = GetTopEnergyTransform();
        tweenTransform.to = tran;
        tweenTransform.enabled = true;
        // Reset before playing so each call restarts the flight from the beginning, even if a
        // previous flight is still running.
        tweenTransform.ResetToBeginning();
        tweenTransform.PlayForward();
    }

    int GetEnergyCount()
    {
        // Scans from the end, so the result is the highest lit icon's index plus one, or 0 when
        // none is lit.
        for (int i = sprite_Energy.Length - 1; i >= 0; --i)
        {
            if (sprite_Energy[i].spriteName == "lightning")
            {
                return i + 1;
            }
        }

        return 0;
    }

    Transform GetTopEnergyTransform()
    {
        if (!string.IsNullOrEmpty(label_ExtraEnergy.text))
        {
            return label_ExtraEnergy.transform;
        }
        for (int i = sprite_Energy.Length - 1; i >= 0; --i)
        {
            if (sprite_Energy[i].spriteName == "lightning")
            {
                return sprite_Energy[i].transform;
            }
        }

        return null;
    }

    public void PlayFlyEnergyAnimation()
    {
        // Hides the flying sprite on arrival, then plays every Animation and ParticleSystem
        // beneath it.
        sprite_FlyEnergy.enabled = false;

        foreach (Animation animation in sprite_FlyEnergy.GetComponentsInChildren<Animation>())
        {
            animation.Play();
        }

        foreach (ParticleSystem particle in sprite_FlyEnergy.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
    }
}
