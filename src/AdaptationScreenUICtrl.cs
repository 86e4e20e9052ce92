/*
 * Scales this object once on start by the screen size relative to a 960 by 640 layout, each axis
 * separately.
 */
using UnityEngine;

public class AdaptationScreenUICtrl : MonoBehaviour {
	
	public AdaptationScreenUICtrl () {
	}
	
	void Start () {
		AdaptationScreen();
	}
	
	void AdaptationScreen()
	{
		float widRat = Screen.width / 960f;
		float heiRat = Screen.height/ 640f;

		gameObject.transform.localScale = new Vector3(widRat, heiRat,1);
	}
}
