/*
 * On Awake, sets the render queue of each child renderer's material to the queue value.
 */
using UnityEngine;

[System.Obsolete("Use UIEffectQueuer instead.")]
public class ParticleQueuer : MonoBehaviour
{
	public int queue = 3100;
	
	void Awake()
	{
		var array = GetComponentsInChildren<Renderer>() as Renderer[];
		foreach (var renderer in array)
		{
			renderer.material.renderQueue = queue;
		}
	}
}
