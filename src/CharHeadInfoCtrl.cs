/*
 * Keeps an info panel with a name label, slider and icon over a world object. Each frame, once
 * mCamera is set, it projects mRoot's position raised by mHeight to the screen and converts that
 * to UI-local coordinates. SetRoot must supply the followed transform before the panel moves, and
 * SetIsSelf picks the label colors.
 */
using UnityEngine;

public class CharHeadInfoCtrl : MonoBehaviour
{
    public UILabel mNameLabel;
    public GameObject mInfoRoot;



    public UISlider mSlider;

    public UILabel mLabelSlider;

    public Color mSelfColor;
    public Color mSelfColorEage;

    public Color mOtherColor;
    public Color mOtherColorEage;

    private bool mIsSelf;
    [HideInInspector]
    public Camera mCamera;

    public UITexture m_PlayerIcon;
    private Transform mRoot;
    [HideInInspector]
    public float moffsetX;
    public float mHeight;

    public float mOffsetY = 1;

    public void SetIsSelf(bool isSelf)
    {
        mIsSelf = isSelf;

        if(isSelf)
        {
            mNameLabel.color = mSelfColor;
            mNameLabel.effectColor = mSelfColorEage;
        }
        else
        {
            mNameLabel.color = mOtherColor;
            mNameLabel.effectColor = mOtherColorEage;
        }
    }

    public string Name
    {
        set { mNameLabel.text = value; }
    }

    public void SetRoot(Transform root)
    {
        mRoot = root;
    }

    #region Unity lifecycle

    private void Start()
    {
        var mUIRoot = GetComponent<UIRoot>();
        // This requires a UIRoot on the same object. Its pixel adjustment for the current height
        // scales y in UpdatePos.
        mOffsetY = mUIRoot.GetPixelSizeAdjustment(Screen.height);
        mSlider.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (mCamera)
        {
            UpdatePos(mCamera);
        }
    }

    private void OnDestroy()
    {
        mCamera = null;
        m_PlayerIcon = null;
        mNameLabel = null;
    }
    #endregion

    public void UpdatePos(Camera sceneCam)
    {
        if (mRoot != null && sceneCam != null)
        {
            var pos = mRoot.position;
            pos.y += mHeight;

            var p = sceneCam.WorldToScreenPoint(pos);
            // Depth is the raised point's world z times 10, truncated.
            mNameLabel.depth = (int) (pos.z*10f);
            p.z = 0; //这个点放在UI摄像机里面是在前面或者后面根本没有区别
            // Screen coordinates start at the bottom-left, so subtracting half the screen centres
            // them. For example, x 1440 on a 1920-wide screen becomes 480 before the offset and
            // scale.
            p.x -= Screen.width/2;
            p.x -= moffsetX;
            // Screen x is converted to UI units by dividing by the screen-to-UI width ratio.
            p.x /= Screen.width/UIRoot.GetAjustWidth();

            p.y -= Screen.height/2;
            p.y *= mOffsetY;

            mInfoRoot.transform.localPosition = p;
        }
    }

    /// <summary>
    /// Start hides the slider, and the first value set shows it again.
    /// </summary>
    public void UpdateSliderPos(float curvalue)
    {
        if (mSlider.gameObject != null)
        {
            mSlider.gameObject.SetActive(true);
            mSlider.sliderValue = curvalue;
        }
    }
}
