/*
 * Each frame it moves the "BlurCameras" rig to this object's pose and copies thisCam's field of
 * view to the rig's cameras. It then sets a Blur strength from the distance to the parent. The
 * objects it switches on are the same ones AutoCameraBlurAvatars switches off.
 */
using UnityEngine;


	public class AutoCameraBlurScene : MonoBehaviour
	{
        public Camera thisCam;
        public Camera myCam;
        public bool isOpenBlur = false;
        public float MinDistance = 1.0f;
        public float MaxDistance = 4.0f;
        float distance;
        public float sceneBlurSize = 5.0f;
        GameObject blurCamAndAvatars;
        AutoCameraBlurAvatars av;
        GameObject target;
        void Start()
        {

        }
		void Update()
		{
            // The rig is looked up every frame, and nothing happens until it exists.
            blurCamAndAvatars = GameObject.Find("BlurCameras");
            if (blurCamAndAvatars == null)
            {
                return;
            }
            av = blurCamAndAvatars.GetComponentInChildren<AutoCameraBlurAvatars>();
            // The parent is the focus point the distance is measured to, so this object needs a
            // parent.
            target = gameObject.transform.parent.gameObject;
			if (av && myCam&&av.s_cam)
			{
                av.s_cam.SetActive(true);
                myCam.gameObject.SetActive(true);
                blurCamAndAvatars.transform.position = gameObject.transform.position;
                blurCamAndAvatars.transform.rotation = gameObject.transform.rotation;

                Camera c = av.s_cam.GetComponentInChildren<Camera>();
                c.fieldOfView = thisCam.fieldOfView;
                myCam.fieldOfView = thisCam.fieldOfView;

                Blur blur = av.s_cam.GetComponentInChildren<Blur>();

                if (blur != null)
                {
                    distance = Vector3.Distance(gameObject.transform.position, target.transform.position);

                    if ( isOpenBlur && distance < MaxDistance && blur){
                        blur.enabled = true;
                        // fenzi is 1 at MinDistance and 0 at MaxDistance. With the defaults 1 and
                        // 4, a distance of 2.5 gives 0.5 and blurSize 2.5, while a distance of 0
                        // gives about 1.33 and blurSize 6.67.
                        float fenzi = ((MaxDistance - distance) / (MaxDistance - MinDistance));
                        blur.blurSize = fenzi * sceneBlurSize;
					} else{
                        blur.enabled = false;
                    }
                }
            }
		}
	}
