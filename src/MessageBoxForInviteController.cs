/*
 * A message box with the same show and hide tween cycle as MessageBoxController. Show activates
 * the root and replays the window and mask tweens from the start. Hide reverses them and
 * deactivates the root through a one-shot callback when the scale tween ends. Here the close
 * button is also wired to Hide at start.
 */
using UnityEngine;

public class MessageBoxForInviteController : MonoBehaviour
{
    public UIWidget container_Window;
    public UILabel label_Title;
    public UILabel label_Content;
    public UILabel label_OK;
    public UILabel label_Cancle;
    public UISprite sprite_Mask;
    public UIButton button_OK;
    public UIButton button_Cancel;

    public GameObject goClose;
    public UIEventListener eventListener_Button_Close;
    public UIEventListener eventListener_Sprite_Mask;
    public UILabel labelTime;
    void Start()
    {
        // Only the close button is wired in this class; the OK, cancel and mask listeners are not
        // assigned here.
        eventListener_Button_Close.onClick = OnClose;
    }

    void Update()
    {

    }

    private void OnClose(GameObject go)
    {
        Hide();
    }

    /// <summary>
    /// Removes any pending hide callback, so reopening during a close does not disable the root
    /// when the tween ends.
    /// </summary>
    public void Show()
    {
        NGUITools.GetRoot(this.gameObject).SetActive(true);
        EventDelegate.Remove(container_Window.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish);

        // Setting tweenFactor to 0 restarts each tween from its beginning, even if it was halfway
        // through reversing.
        container_Window.GetComponent<TweenScale>().tweenFactor = 0;
        container_Window.GetComponent<TweenScale>().PlayForward();

        container_Window.GetComponent<TweenAlpha>().tweenFactor = 0;
        container_Window.GetComponent<TweenAlpha>().PlayForward();

        sprite_Mask.GetComponent<TweenAlpha>().tweenFactor = 0;
        sprite_Mask.GetComponent<TweenAlpha>().PlayForward();
    }

    public void Hide()
    {
        container_Window.GetComponent<TweenScale>().PlayReverse();
        container_Window.GetComponent<TweenAlpha>().PlayReverse();
        sprite_Mask.GetComponent<TweenAlpha>().PlayReverse();

        // Registered as one-shot, so each Hide deactivates the root only once and the callback
        // does not linger into the next opening.
        EventDelegate.Add(container_Window.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish, true);
    }

    public void Window_Tween_OnFinish()
    {
        // NGUITools.GetRoot walks up to the topmost parent, so the whole hierarchy containing the
        // box becomes inactive, not just the window.
        NGUITools.GetRoot(this.gameObject).SetActive(false);
    }
}
