/*
 * Only holds references to the preloading screen's two progress label and bar pairs, the
 * download-content label and their root object; it has no logic.
 */
using UnityEngine;

public class PreLoadingUICtrl : CBaseUICtrl
{
    public UILabel proLabel;       //下载进度（泥头）
    public UISprite progress;      //下载进度条（泥头）
    public UILabel proLabelCur;    //下载进度（本地）
    public UISprite progressCur;   //下载进度条（本地）
    public UILabel downLabel;      //显示下载内容
    public GameObject proRoot;     //进度条的母体。
}
