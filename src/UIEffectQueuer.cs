/*
 * Keeps this object's child renderers in the same render queue as the NGUI draw call of its
 * UITexture. The queue is reapplied only when that value changes.
 */
using UnityEngine;
public class UIEffectQueuer : MonoBehaviour
{
	public Material material;

	private UITexture texture;

	private int lastRenderQ = 3000;

	private void Awake()
	{
		// Without a UITexture, Update returns early every frame.
		this.texture = base.GetComponent<UITexture>();
		if (this.texture == null)
		{
			UnityEngine.Debug.LogWarning("Need an UITexture to queue.");
			return;
		}
		this.texture.material = this.material;
	}

	private void Update()
	{
		if (this.texture == null)
		{
			return;
		}
		if (this.texture.drawCall == null)
		{
			return;
		}
		if (this.lastRenderQ == this.texture.drawCall.renderQueue)
		{
			return;
		}
		this.lastRenderQ = this.texture.drawCall.renderQueue;
		Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
		Renderer[] array = renderers;
		for (int i = 0; i < array.Length; i++)
		{
			Renderer renderer = array[i];
			// Renderer.material gives each renderer its own material instance, so shared materials
			// are left unchanged.
			renderer.material.renderQueue = this.texture.drawCall.renderQueue;
		}
	}
}
