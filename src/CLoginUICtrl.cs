/*
 * Runs the login screen. Start loads a logo effect prefab from Resources, parents it under
 * EffectRoot, shows the button background and writes the platform version into label_Version.
 * ShowLoadingUI hides the effect, the button background and the buttons, and shows the loading
 * background. ShowLoginBtn brings the buttons back. The QQ and WeChat click handlers pass the
 * chosen platform to MSDK for login. Progress is drawn either by the Update timer while
 * bStartProgress is set, or by SetProgress. Both paths end by invoking OnEndProgress.
 * StartProgress swaps the button container for the progress container and sets the bar to zero.
 */
using UnityEngine;

public class CLoginUICtrl : CBaseUICtrl
{
    public GameObject TexBackGround_Loading;
    public GameObject TexBackGround_ShowButtons;
    public GameObject Progress;
    public GameObject BtnsCnt;

    public UISprite SpritProgress;
    public UILabel lblProgress;
    public VoidDelegate OnEndProgress;

    public GameObject EffectRoot;
    public GameObject goButons;
    public UILabel label_Version;


    private GameObject Eff;
    private float fStartTime;
    private bool bStartProgress;
    private string EffPath = "Prefabs/Effect/eff_ui_logo_02";

    void Start()
    {
        string effectPath = EffPath;
        GameObject MainUIBgNode = (GameObject)Resources.Load(effectPath, typeof(GameObject));
        // Instantiate creates a scene copy, so the loaded prefab asset itself stays untouched.
        Eff = (GameObject)Instantiate(MainUIBgNode) as GameObject;

        Eff.SetActive(true);

        Eff.transform.parent = EffectRoot.transform;
        Eff.transform.localScale = new Vector3(320f, 320f, 320f);
        Eff.transform.localPosition = new Vector3(0f, 0f, -100f);

        TexBackGround_Loading.SetActive(false);
        TexBackGround_ShowButtons.SetActive(true);
        // The displayed text is "V " followed by whatever string the platform layer returns.
        label_Version.text = "V " + CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.GetVersion();
    }

    /// <summary>
    /// Walks the hierarchy depth first. Each descendant that has a Renderer gets its material's
    /// render queue raised by one, and each level recurses into its own children.
    /// </summary>
    void EnumRender(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Renderer childRenderer = go.transform.GetChild(i).GetComponent<Renderer>();
            if (childRenderer != null)
            {
                childRenderer.material.renderQueue++;
            }
            EnumRender(go.transform.GetChild(i).gameObject);
        }
    }


    public void ShowLoadingUI()
    {
        if ( Eff != null)
            Eff.SetActive(false);
        TexBackGround_Loading.SetActive(true);
        TexBackGround_ShowButtons.SetActive(false);
        goButons.SetActive(false);
    }

    public void ShowLoginBtn() 
    {
        goButons.SetActive(true);
    }

    void OnQQLoginBtnClick()
    {
        Debug.Log("devuser ............. LoginQQ");    
        MSDK.Instance.MSDKLogin(EPlatform.ePlatform_QQ);
    }

    void OnWXLoginBtnClick()
    {

         MSDK.Instance.MSDKLogin(EPlatform.ePlatform_Weixin);  
    }

    void Update()
    {
        if (bStartProgress == true)
        {
            // The fraction is elapsed seconds divided by 2, but this branch only runs for the
            // first second. At 0.5 s the label shows 25% and the fill is 0.25. The bar then jumps
            // to 100% in the else branch.
            if (Time.time - fStartTime <= 1.0f)
            {
                int Value = (int)(((Time.time - fStartTime) / 2.0f) * 100);
                lblProgress.text = Value.ToString() + "%";
                SpritProgress.fillAmount = (((Time.time - fStartTime) / 2.0f));
            }
            else
            {
                lblProgress.text = "100%";
                SpritProgress.fillAmount = 1.0f;
                if (OnEndProgress != null)
                    OnEndProgress();
                // Once the timer branch completes it resets the start time to zero. OnEndProgress
                // is invoked just before that.
                fStartTime = 0.0f;
            }
        }
    }
    public void SetProgress(float rate)
    {
        // Clamps rate into 0..1 so the fill and label stay in range. A rate of 0.456 becomes the
        // label "45%", because the cast truncates.
        rate = Mathf.Min(1.0f, Mathf.Max(0.0f, rate));
        int Value = (int)(rate * 100);
        lblProgress.text = Value.ToString() + "%";
        SpritProgress.fillAmount = rate;
        // Every call with a rate of 1 or more fires OnEndProgress again. Callers should send the
        // final value only once if the callback must run only once.
        if (rate >= 1.0f)
        {
            lblProgress.text = "100%";
            SpritProgress.fillAmount = 1.0f;
            if (OnEndProgress != null)
                OnEndProgress();
        }

    }

    /// <summary>
    /// Only resets what is shown. It neither starts the Update timer nor touches OnEndProgress.
    /// </summary>
    public void StartProgress()
    {
        Progress.SetActive(true);
        BtnsCnt.SetActive(false);
        SpritProgress.fillAmount = 0.0f;
        lblProgress.text = "0%";
    }
}
