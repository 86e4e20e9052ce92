/*
 * Game system that, on enter, instantiates the summary UI prefab and wires its back button to
 * switch to the login state. On leave it destroys that UI and unloads unused assets. While the
 * system is enabled, an OnGUI button in the screen centre also returns to login.
 */
using System;
public class CMemoryTestSysB : CGameSystem
{
	public const string cUIPerfabPath = "UI/Summarize/Summarize";

	public const string cUITexturePath = "UI/Summarize/SummarizeAltas";

	private CSummarizeUICtrl mUICtrl;

	private UnityEngine.GameObject prefab;

	public override bool SysEnter()
	{
		this.prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load(CMemoryTestSysB.cUIPerfabPath, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject uiObj = UnityEngine.Object.Instantiate((UnityEngine.Object)this.prefab) as UnityEngine.GameObject;
		this.mUICtrl = uiObj.GetComponent<CSummarizeUICtrl>();
		EventDelegate.Set(this.mUICtrl.Button_Back.onClick, delegate
		{
			CGameRoot.SwitchToState(EStateType.Login);
		});
		return true;
	}

	public override void SysLeave()
	{
		if (this.mUICtrl != null)
		{
			UnityEngine.Object.Destroy(this.mUICtrl.gameObject);
			// The prefab reference is dropped before UnloadUnusedAssets so this field no longer
			// keeps it in use.
			this.prefab = null;
			this.mUICtrl = null;
			UnityEngine.Resources.UnloadUnusedAssets();
		}
	}

	private void OnGUI()
	{
		if (!base.SysEnabled)
		{
			return;
		}
		// The button is 200×40, with its left edge at half the screen width minus 100 and its top
		// at half the height minus 20, which centres it.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 100), (float)(UnityEngine.Screen.height / 2 - 20), 200f, 40f), "Return"))
		{
			CGameRoot.SwitchToState(EStateType.Login);
		}
	}
}
