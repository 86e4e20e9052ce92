/*
 * Places and styles a floating name tag over a room avatar. SetRoot records the avatar's world
 * position once. UpdatePos then projects that point, raised by mHeight, through the scene camera
 * and moves mInfoRoot into NGUI coordinates. SetIsSelf picks the name colors, and ShowObj and Hide
 * switch the root on and off with scale and alpha tweens.
 */
using UnityEngine;

public class CRoomPlayerUI : MonoBehaviour
{
	public UILabel mNameLabel;
	public GameObject mInfoRoot;

	public UIButton mButtonCare;
	public UIButton mButtonSee;
	public UIButton mButtonTick;
	public UIButton mButtonChangeLeader;
    public UIButton mButtonGift;
	public UILabel mCareLabel;
    public UISprite mSpriteChat;

	public UIEventListener mListenFrined;
	public UIEventListener mListenBlack;
	public UIEventListener mListenTick;
    public UIEventListener mListenGift;
    public UIEventListener mListenSee;
	public UIEventListener mListenChat;
	public Color mSelfColor;
	public Color mSelfColorEage;
	public Color mOtherColor;
	public Color mOtherColorEage;

	public UIWidget container_Window;

	bool mIsSelf;
	Transform mRoot;
	Vector3 mVec = new Vector3();

	public float mHeight = 0;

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
		set
		{
			mNameLabel.text = value;
		}
	}

	public void SetRoot(Transform root)
    {
		// Vector3 is a struct, so the position is captured here and UpdatePos keeps using it even
		// if root moves later.
		mVec.Set(root.position.x, root.position.y, root.position.z);
		mRoot = root;
	}

	public void UpdatePos(Camera sceneCam)
    {
		if(sceneCam != null)
        {
			Vector3 pos = mVec;
			pos.y += mHeight;
			Vector3 screentPos = sceneCam.WorldToScreenPoint(pos);
			// Depth comes from the world-space z of the point, so z 3.5 gives depth 35.
			mNameLabel.depth = (int)(pos.z * 10);
			screentPos.z = 0;
			// Moves the origin from the bottom-left corner of the screen to its center.
			screentPos.x -= Screen.width / 2;
			screentPos.y -= Screen.height / 2;
			// Dividing by screen width over the adjusted UI width turns pixels into UI units.
			mInfoRoot.transform.localPosition = screentPos / (Screen.width / UIRoot.GetAjustWidth());
            
		}
	}

    public void ShowObj() {

        NGUITools.GetRoot(gameObject).SetActive(true);

        // Setting tweenFactor to 0 makes each show replay from the start.
        container_Window.GetComponent<TweenScale>().tweenFactor = 0f;
        container_Window.GetComponent<TweenScale>().PlayForward();

        container_Window.GetComponent<TweenAlpha>().tweenFactor = 0f;
        container_Window.GetComponent<TweenAlpha>().PlayForward();
    }

    public void Hide()
    {
        container_Window.GetComponent<TweenScale>().PlayReverse();
        container_Window.GetComponent<TweenAlpha>().PlayReverse();

        NGUITools.GetRoot(gameObject).SetActive(false);
    }
}
