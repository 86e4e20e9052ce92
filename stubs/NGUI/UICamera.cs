// Stands in for NGUI's UICamera: where the host's taps come in and are sent to the tapped object as NGUI events.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static List<UICamera> list = new List<UICamera>();

	// Also receives every event that is sent, after the object it is meant for.
	public static GameObject genericEventHandler;
	public static GameObject hoveredObject;

	static GameObject mSelected;

	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera cam in list)
			{
				Camera c = cam != null ? cam.GetComponent<Camera>() : null;
				if (c != null) return c;
			}
			return Camera.main;
		}
	}

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	// True while a touch that came through here is being handed to the UI.
	public static bool IsClickUI()
	{
		return hoveredObject != null;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		void Send(GameObject to)
		{
			if (obj == null) to.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
			else to.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		Send(go);
		if (genericEventHandler != null && genericEventHandler != go) Send(genericEventHandler);
	}

	// The host's tap on go: OnPress(true), selection, OnPress(false), OnClick. False when go can't be hit:
	// missing, inactive, its collider off, or a disabled button (whose collider the game would have turned off).
	// As in UICamera's Update, scripts made since the last frame have had their Start first.
	public static bool Tap(GameObject go)
	{
		Scene.RunStarts();
		if (!CanHit(go)) return false;
		Begin(go);
		try
		{
			Notify(go, "OnPress", true);
			selectedObject = go;
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		}
		finally { End(); }
		return true;
	}

	// The host's submit (Enter) on an input: OnSubmit to go, and the UIInput's onSubmit list.
	public static bool Submit(GameObject go)
	{
		Scene.RunStarts();
		if (!CanHit(go)) return false;
		Begin(go);
		try
		{
			selectedObject = go;
			Notify(go, "OnSubmit", null);
			UIInput input = go.GetComponent<UIInput>();
			if (input != null) input.Submit();
		}
		finally { End(); }
		return true;
	}

	static bool CanHit(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		UIButton btn = go.GetComponent<UIButton>();
		if (btn != null && !btn.isEnabled) return false;
		UIImageButton img = go.GetComponent<UIImageButton>();
		return img == null || img.isEnabled;
	}

	static void Begin(GameObject go)
	{
		hoveredObject = go;
	}

	static void End()
	{
		hoveredObject = null;
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}
