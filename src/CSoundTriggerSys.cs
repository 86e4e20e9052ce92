/*
 * Plays a short NGUI click sound when a button is pressed. SoundTriggerSys makes its own
 * GameObject the UICamera generic event handler, so it receives OnClick for clicks. It fills two
 * bindings in Start, and on each click it plays the clip of the first binding whose Check accepts
 * the hovered object. Binding order matters: the first binding excludes the back and close button
 * names, so those clicks fall through to the second binding and its back sound.
 */
using UnityEngine;

/*-----------------------------------------------------
 * 本脚本挂载在游戏GameRoot上
 * 
 * 提供声音响应的框架
 * 
 * 在 soundBindings 中添加其中的按件名字按键，以增加新的声音类型
 * 
 * 添加新的声音类型的方法：
 * 1. 在 soundBindings中增加声音项目，并设置 关键字，例外，声音组
 * 2. 将声音资源放在 Resources/Audio/SoundEffect 目录下
 -----------------------------------------------------*/
[System.Serializable]
public class SoundTrigger
{
    public AudioClip audio;         //声音组
    public string[] keyword = new string[]{};   //按键关键字，当按键名称中包含该列表中任何一个将播放声音，另外可指定任一按键
    public string[] exclude = new string[]{};   //按键例外，当按键中包含该列表的关键字时，此时不会播放

    public SoundTrigger()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Accepts only a non-null object that carries a UIButton or UIImageButton. Names are matched
    /// by substring, and exclusions are tested first, so an exclusion match beats any keyword
    /// match.
    /// </summary>
    public bool Check( GameObject go )
    {
        if ( go == null ) return false;

        if ( go.GetComponent<UIButton>() == null && go.GetComponent<UIImageButton>() == null )
            return false;

        foreach (string tmp in exclude)
        {
            if (go.name.Contains(tmp))
                return false;
        }
        foreach (string tmp in keyword)
        {
            if (go.name.Contains(tmp))
                return true;;
        }

        return false;
    }
}

public class SoundTriggerSys : CGameSystem
{
    public SoundTrigger[] soundBindings;

    // Use this for initialization
    void Start()
    {
        UICamera.genericEventHandler = gameObject;

        soundBindings = new SoundTrigger[2];
        soundBindings[0] = new SoundTrigger();
        soundBindings[0].keyword = new string[] { string.Empty};
        soundBindings[0].exclude = new string[]{"Button - Back", "Button - Close"};
        soundBindings[0].audio = Resources.Load( "Audio/SoundEffect/click" , typeof( AudioClip )) as AudioClip;

        soundBindings[1] = new SoundTrigger();
        soundBindings[1].keyword = new string[] { "Button - Back", "Button - Close" };
        soundBindings[1].audio = Resources.Load("Audio/SoundEffect/back", typeof( AudioClip )) as AudioClip;
    }

    void OnClick()
    {
        foreach (SoundTrigger sound in soundBindings)
        {
            if (sound.Check(UICamera.hoveredObject) == true)
            {
                NGUITools.PlaySound(sound.audio);
                // Stops at the first match, so one click plays at most one sound.
                break;
            }
        }
    }
}
