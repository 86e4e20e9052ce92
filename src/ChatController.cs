/*
 * Holds a chat input and a text list. Start fills the list with twenty sample lines, and
 * submitting non-empty input invokes OnSendMsg.
 */
using UnityEngine;

public class ChatController : MonoBehaviour
{
    public UIInput input;
    public UITextList textList;
    public VoidDelegate OnSendMsg;
    string channel = null; //默认的channel
    private string name = "AAA"; //玩家的名字

    private void Start()
    {
        for (int i = 0; i < 20; ++i) textList.Add(i.ToString());
    }

    private void Update()
    {
    }

    //当用户在上面input框敲下回车的时候，就说明要发送聊天信息了.
    public void TextBox_OnSubmit()
    {
        // OnSendMsg is called without a null check, so it must be assigned before a non-empty
        // submit. The input is not cleared here.
        if (string.IsNullOrEmpty(input.value)) return;
        
        OnSendMsg();
    }
}
