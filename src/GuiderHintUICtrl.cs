/*
 * Destroys its own object when the tween it listens to finishes.
 */
using UnityEngine;

public class GuiderHintUICtrl : MonoBehaviour
{
	void Start()
	{
	}
	
	public void OnTweenFinish()
	{
        Destroy(gameObject);
	}
}
