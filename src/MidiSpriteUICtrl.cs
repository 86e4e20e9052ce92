/*
 * Caches the UISlider and UISprite on its own object in Awake, plus optional widgets on children
 * named "Label", "Sprite", "Star" and "bEnd", and exposes them through read-only properties. A
 * child that is missing leaves its property null, so callers must check before use.
 */
using UnityEngine;

public class MidiSpriteUICtrl : MonoBehaviour
{
	UISprite m_UISprite;
	UISlider m_UISlider;
	
	UILabel m_UILabel;
	UISprite m_UILegato;
	UISprite m_Star;

    UISprite m_End;
	
	void Awake() 
	{
		m_UISlider = this.gameObject.GetComponent<UISlider>();
		m_UISprite = this.gameObject.GetComponent<UISprite>();

		Transform ltLabel = this.gameObject.transform.FindChild("Label");
		if(null != ltLabel)
		{
			m_UILabel = ltLabel.gameObject.GetComponent<UILabel>();
		}
		
		// The child named "Sprite" is exposed through the Legato property.
		Transform ltLegato = this.gameObject.transform.FindChild("Sprite");
		if(null != ltLegato)
		{
			m_UILegato = ltLegato.gameObject.GetComponent<UISprite>();
		}
		
		Transform ltStar = this.gameObject.transform.FindChild("Star");
		if(null != ltStar)
		{
			m_Star = ltStar.gameObject.GetComponent<UISprite>();
		}

         Transform ltbEnd = this.gameObject.transform.FindChild("bEnd");
		if(null != ltbEnd)
		{
			m_End = ltbEnd.gameObject.GetComponent<UISprite>();
		}

	}
	
	public UISprite Sprite{get{return m_UISprite;}}
	public UISlider Slider{get{return m_UISlider;}}
	
	public UILabel Label{get{return m_UILabel;}}
	public UISprite Legato{get{return m_UILegato;}}
	public UISprite Star{get{return m_Star;}}
    public UISprite bEnd { get { return m_End; } }
	
}
