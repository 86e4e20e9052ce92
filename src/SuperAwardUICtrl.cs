using UnityEngine;

/// <summary>
/// Holds buy and close listeners plus tip and caption labels; no behaviour is defined here.
/// </summary>
public class SuperAwardUICtrl : CBaseUICtrl
{
	public UIEventListener	m_BtnBuyClick;
	public UIEventListener	m_BtnCloseClick;

	public UILabel	m_Tips;
	public UILabel	m_BtnCaption;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
