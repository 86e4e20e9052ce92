/*
 * Each frame it looks for "_SceneCamera". While that object is inactive, it turns off s_cam and
 * the myCam of any AutoCameraBlurScene under it.
 */
using UnityEngine;


	public class AutoCameraBlurAvatars : MonoBehaviour
	{
        public GameObject s_cam;
        GameObject g;
        void Update()
        {
            if (g == null)
            {
                // Find returns only active objects, so the reference is cached while the camera is
                // still active.
                g = GameObject.Find("_SceneCamera");
            }
            if (g && !g.activeSelf && s_cam != null)
            {
                s_cam.SetActive(false);
                AutoCameraBlurScene ab=g.GetComponentInChildren<AutoCameraBlurScene>();
                if (ab)
                {
                    ab.myCam.gameObject.SetActive(false);
                }
            }
        }
    }
