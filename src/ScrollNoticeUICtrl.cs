/*
 * Scrolls notices from ScrollNoticeSys across a clipped panel. Each notice moves from the panel's
 * right edge until it is fully past the left edge over fDurTime (8 s), and then the next one is
 * fetched. Clicks on the notice are forwarded to ScrollNoticeSys.ClickNotice.
 */
using UnityEngine;

public class ScrollNoticeUICtrl : MonoBehaviour
{
    public UIPanel panel_Content;
    public Transform label_Transform;
    public UILabel label_Content;
    public UIEventListener NoticeCLickEventListener;

    private float fDurTime = 8f;
    private float speed;
    private float fStartTime;
    private float fFromX;
    private float fToX;

    // Use this for initialization
    void Start ()
    {
        Reset();

        NoticeCLickEventListener.onClick = delegate {
            CGameRoot.GetGameSystem<ScrollNoticeSys>().ClickNotice();
        };

     }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void Reset()
    {
        string content = CGameRoot.GetGameSystem<ScrollNoticeSys>().GetNextNotice();
        // When there is no notice, fStartTime is not refreshed, so LateUpdate calls Reset again
        // every frame until one arrives.
        if (string.IsNullOrEmpty(content) == false)
        {
            label_Content.text = content;
            fFromX = panel_Content.width / 2 + panel_Content.baseClipRegion.x;
            // The start is the clip's right edge and the end is the left edge minus the label
            // width. With width 400, clip x 0 and label width 300, the label runs from 200 to -500
            // and is at -150 halfway, after 4 s.
            fToX = -panel_Content.width / 2 - label_Content.width + panel_Content.baseClipRegion.x;

            label_Transform.localPosition = new Vector3(fFromX, label_Transform.localPosition.y, label_Transform.localPosition.z);
            fStartTime = Time.time;
        }
    }

    void LateUpdate()
    {
        if (Time.time - fStartTime >= fDurTime)
        {
            Reset();
        }
        else
        {
            label_Transform.localPosition = new Vector3(Mathf.Lerp(fFromX, fToX, (Time.time - fStartTime) / fDurTime), label_Transform.localPosition.y, label_Transform.localPosition.z);
        }
    }
}
