/*
 * Each time the object is enabled, it activates every object in activate and then deactivates
 * every object in deactivate, so an object listed in both ends up inactive.
 */
using System.Collections.Generic;
using UnityEngine;
public class UIActiveObjects : MonoBehaviour
{
	public List<GameObject> activate;

	public List<GameObject> deactivate;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		for (int i = 0; i < this.activate.Count; i++)
		{
			NGUITools.SetActive(this.activate[i], true);
		}
		for (int i = 0; i < this.deactivate.Count; i++)
		{
			NGUITools.SetActive(this.deactivate[i], false);
		}
	}
}
