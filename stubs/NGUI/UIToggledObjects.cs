// Stands in for NGUI's UIToggledObjects: follows the UIToggle on its object, activating its objects while the toggle
// is on and deactivating them while it is off (the deactivate list the other way round), its first state included.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
	}

	public void Toggle()
	{
		if (!enabled) return;
		bool val = UIToggle.current.value;
		foreach (GameObject go in activate) NGUITools.SetActive(go, val);
		foreach (GameObject go in deactivate) NGUITools.SetActive(go, !val);
	}
}
