// Stands in for NGUI's UIEventListener: per-object delegates fed by the events UICamera sends.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;

	/// <summary>
	/// This stub has only click and drag delegates, unlike NGUI's, which also has onPress, onHover,
	/// onSelect, onSubmit and more.
	/// </summary>
	public VoidDelegate onClick;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
