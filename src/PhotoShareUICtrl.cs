/*
 * Runs a photo share screen that shows the player's head icon and name and offers two share
 * targets. Both targets go through ShareToMSDKCo, each with a different EShareScene. The coroutine
 * hides the buttons and the return button, then plays a shutter sound and a fade. It then captures
 * the screen, waits for the file, hands the file to MSDK.SharePhoto and finally restores the
 * return button. bShareToZone and bShareToFriend gate both click handlers and ShowButtons, so
 * after a share a second click shows a message box instead.
 */
using UnityEngine;
using System.Collections;

public class PhotoShareUICtrl : CBaseUICtrl
{
    public UITexture HeadTexture;
    public UILabel lblName;

    public UIEventListener m_ShareToZoneEventListener;
    public UIEventListener m_ShareToFriendEventListener;

    public UIButton m_ReturnButton;
    public GameObject goButtonsCnt;
    public GameObject cntLogo;
    public GameObject goFadeOutTexture;
    private bool bShareToZone;
    private bool bShareToFriend;

    void Start()
    {
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        if (box != null)
        {
            // Sizes the collider to the screen's pixel width and height.
            box.size = new Vector3(Screen.width, Screen.height, 0);
        }

        Player player = CGameRoot.GetGameSystem<PlayerSys>().self;
        // The icon can arrive after this object is gone; the Destroyed check keeps the callback
        // from writing to the texture then.
        CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.Share, player.id, player.url, (tex) => { if (!Destroyed) HeadTexture.mainTexture = tex; });
        lblName.text = player.name;

        m_ShareToZoneEventListener.onClick = go =>
            {
                // If either flag is set, both targets are blocked, not just the one that was used.
                if (!bShareToZone && !bShareToFriend )
                {
                    goButtonsCnt.GetComponent<TweenPosition>().PlayReverse();
                    ShareToZone();
                }
                else
                {
                    CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "您已经炫耀过了。", null);
                }
                
            };
        m_ShareToFriendEventListener.onClick = go =>
            {
                if (!bShareToFriend && !bShareToZone)
                {
                    goButtonsCnt.GetComponent<TweenPosition>().PlayReverse();
                    ShareToFriend();
                }
                else
                {
                    CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "您已经炫耀过了。", null);
                }
               
            };
    }

    public void ShareToZone()
    {
        // Clears callbacks on the tween that the click handler has just reversed, before the share
        // coroutine starts.
        goButtonsCnt.GetComponent<TweenPosition>().onFinished.Clear();
        StartCoroutine(ShareToMSDKCo(EShareScene.WXTIMELINE));
    }

    IEnumerator ShareToMSDKCo(EShareScene eScene)
    {
        cntLogo.SetActive(true);
        goButtonsCnt.SetActive(false);
        m_ReturnButton.gameObject.SetActive(false);
        AudioSource aduio = this.gameObject.GetComponent<AudioSource>();
        if (aduio == null)
        {
            aduio = this.gameObject.AddComponent<AudioSource>();
        }
        aduio.clip = Resources.Load("Audio/photo") as AudioClip;
        aduio.Play();
        aduio.loop = false;
        goFadeOutTexture.SetActive(true);
        // The fade texture stays up for 0.7 s and is then hidden; the extra frame lets the hidden
        // texture leave the screen before it is captured.
        yield return new WaitForSeconds(0.7f);
        goFadeOutTexture.SetActive(false);
        yield return null;
        //capture
        CShareSys shareSys = CGameRoot.GetGameSystem<CShareSys>();
        shareSys.CaptureScreen();
        // SharePhoto receives ShareFilePath only after WaitingForFile has finished.
        yield return StartCoroutine(shareSys.WaitingForFile());

        MSDK.Instance.SharePhoto(shareSys.ShareFilePath, eScene, shareSys.ShareTag);
        yield return new WaitForSeconds(2);
        m_ReturnButton.gameObject.SetActive(true);
        Resources.UnloadAsset(aduio.clip);
        // Once set, later clicks show the message box, and ShowButtons disables the zone listener.
        bShareToFriend = true;
    }

    void ShareToFriend()
    {
        goButtonsCnt.GetComponent<TweenPosition>().onFinished.Clear();
        StartCoroutine(ShareToMSDKCo(EShareScene.QQSESSION));
    }

    public void ShowButtons()
    {
        goButtonsCnt.SetActive(true);
        // Each listener is disabled by the flag of the other target.
        m_ShareToZoneEventListener.enabled = !bShareToFriend;
        m_ShareToFriendEventListener.enabled = !bShareToZone;
        // Resetting before PlayForward replays the slide-in from its start position.
        goButtonsCnt.GetComponent<TweenPosition>().ResetToBeginning();
        goButtonsCnt.GetComponent<TweenPosition>().PlayForward();
    }
    protected override void OnDestroy()
    {
        ReleaseTexture();
    }
}
