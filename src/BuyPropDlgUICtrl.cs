using UnityEngine;

public class BuyPropDlgUICtrl : MonoBehaviour
{
    public UIEventListener OKEventListener;
    public UIEventListener CancleEventlistener;
    public GameObject goDialog;
    public GameObject goMask;
    public UILabel lblContent;
    public UILabel lblNeedDiamonds;

    public void Show()
    {
        this.gameObject.SetActive(true);
        EventDelegate.Remove(goDialog.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish);
        goDialog.GetComponent<TweenScale>().PlayForward();
        goDialog.GetComponent<TweenAlpha>().PlayForward();
        goMask.GetComponent<TweenAlpha>().PlayForward();
        // The mask's collider is resized to the full screen in pixels so it catches every touch
        // behind the dialog while it is shown.
        goMask.GetComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height);
    }
    public void Hide()
    {
        goDialog.GetComponent<TweenScale>().PlayReverse();
        goDialog.GetComponent<TweenAlpha>().PlayReverse();
        goMask.GetComponent<TweenAlpha>().PlayReverse();
        // The one-shot finish handler is added only on hide and Show removes it, so the forward
        // tween at Show does not deactivate the root; it fires once when the reverse scale tween ends.
        EventDelegate.Add(goDialog.GetComponent<TweenScale>().onFinished, Window_Tween_OnFinish, true);
        return;
    }

    //动画播放完了之后，关闭对话框
    public void Window_Tween_OnFinish()
    {
        // Deactivates the whole UI root of this dialog, not just this object, once the closing
        // tween has finished.
        NGUITools.GetRoot(this.gameObject).SetActive(false);
    }

}
