/*
 * Show activates the root and replays the window scale, window alpha and mask alpha tweens from
 * the start. Hide plays them in reverse and registers a one-shot callback that deactivates the
 * root when the scale tween ends.
 */
using UnityEngine;

public class MessageBoxController : MonoBehaviour
{
	public UIWidget container_Window;
    public UILabel label_Title;
    public UILabel label_Content;
	public UILabel label_OK;
	public UILabel label_Cancle;
	public UISprite sprite_Mask;
	public UIButton button_OK;
	public UIButton button_Cancel;
	public UIButton button_Sure;

    public GameObject goClose;
    public UIEventListener eventListener_Button_Close;
    public UIEventListener eventListener_Sprite_Mask;
	
	public void Show()
	{
		NGUITools.GetRoot(this.gameObject).SetActive(true);
		
		// Show must clear a pending close callback before replaying; otherwise a Hide still in
		// progress would deactivate the root right after the box reopens.
		EventDelegate.Remove(container_Window.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish);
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
		
		// The true argument makes the callback one-shot, so it is removed after firing and does
		// not run again when a later Show finishes its forward tween.
		EventDelegate.Add(container_Window.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish, true);
	}
	
	public void Window_Tween_OnFinish()
	{
		NGUITools.GetRoot(this.gameObject).SetActive(false);
	}
}
