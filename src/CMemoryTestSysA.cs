/*
 * A test system that loads the MemoryTestEmpty scene on entry. While enabled, it shows two centred
 * buttons: one switches to the main page state, the other unloads atlas materials and textures.
 */
using System;
using System.IO.Compression;
using UnityEngine;

public class CMemoryTestSysA : CGameSystem 
{
    void OnGUI()
    {
        if (!SysEnabled)
            return;
        // Both buttons are 200 by 40. The second starts where the first ends, so on a 1280 by 720
        // screen they sit at x 540, y 340 and y 380.
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 20, 200, 40), "GotoMainPage"))
        {
            CGameRoot.SwitchToState(EStateType.MainPage);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 40), "Unload"))
        {
            // Every loaded Material is checked by name, not only those in the scene, and matches
            // are unloaded before the final unused-asset sweep.
            Material [] materials = (Material [])Resources.FindObjectsOfTypeAll(typeof(Material));
            for (int i = 0; i < materials.Length; i++)
            {
                if (materials[i].name.Contains("UIAltas") || materials[i].name.Contains("SummarizeAltas"))
                {
                    Resources.UnloadAsset(materials[i]);
                }
            }

            Texture [] textures = (Texture [])Resources.FindObjectsOfTypeAll(typeof(Texture));
            for (int i = 0; i < textures.Length; i++)
            {
                if (textures[i].name.Contains("UIAltas") || textures[i].name.Contains("SummarizeAltas"))
                {
                    Resources.UnloadAsset(textures[i]);
                }
            }
            Resources.UnloadUnusedAssets();
        }
    }
	// Use this for initialization
    public override bool SysEnter()
    {
        Application.LoadLevel("MemoryTestEmpty");
        return false;
    }
}
