using UnityEngine;

/// <summary>
/// One cell of the seven-day daily login reward row.
/// </summary>
public class LoginBonusItem : MonoBehaviour {

    public GameObject m_spriteBgNormal;  //普通底框
    public GameObject m_spriteBgActive;  //已经选择的完成状态  
    public GameObject m_spriteReceive;   //已领取确认
    public UILabel m_labelPrice;        //价格
    public UILabel m_labelDay;          //月份  
    public UITexture m_textureIcon;     //物品显示


    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
