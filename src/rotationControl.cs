/*
 * Touch controls for viewing models: one finger dragged in the bottom fifth of the screen spins
 * all listed models about world up, a drag elsewhere pans the camera, two fingers move it along z,
 * a touch beginning within half a second of the previous one restores the starting position, and
 * with no touches the models keep turning in the last drag direction.
 */
using UnityEngine;

public class rotationControl : MonoBehaviour
{

    public GameObject[] objectsList;//model
    public GameObject myCamera;
    Vector3 pos;
    float timeStamp_dl = 0;
    float dis2Touch;

    float dir = 1;
    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 20), "Moving area.");
        GUI.Label(new Rect(0, 20, 200, 20), "One touch to move.");
        GUI.Label(new Rect(0, 40, 200, 20), "Two touches to scale.");
        GUI.Label(new Rect(0, 60, 200, 20), "Double click to restore.");
        GUI.Label(new Rect(0, Screen.height * 0.8f, 200, 20), "Rotating area.");
        GUI.Label(new Rect(0, Screen.height * 0.8f + 20, 200, 20), "Horizontal touch to rotate.");
    }


    void Start()
    {
        pos = myCamera.transform.position;
    }

    void Update()
    {
        Vector3 curPos = myCamera.transform.position;
        if (Input.touchCount == 1)
        {
            // Restore the camera to default.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Restore the camera when the two touches are too close.
                if (Time.time - timeStamp_dl < 0.5f)//参数不要动
                {
                    // Restore
                    myCamera.transform.position = pos;
                }
                // Each touch start recorded here is what the next tap compares against; since the
                // value starts at 0, a tap in the first half second of play also restores.
                timeStamp_dl = Time.time;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)//拖动了
            {
                Vector2 v2 = Input.GetTouch(0).deltaPosition;//获取按住的滑动量

                if (v2.x < 0)
                {
                    // dir takes the sign of the rotation the drag applies through -v2.x, so the
                    // idle spin continues in the user's last direction.
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }

                // Horizontal move action
                if (Input.GetTouch(0).position.y < Screen.height * 0.2f)
                {
                    foreach (GameObject o in objectsList)
                    {
                        o.transform.Rotate(Vector3.up * (-v2.x), Space.World);
                    }

                }
                else
                {
                    // Pixels are divided by 100, so a 50-pixel drag moves the camera 0.5 units;
                    // the y direction is inverted.
                    curPos.x += v2.x / 100;
                    curPos.y -= v2.y / 100;
                    myCamera.transform.position = curPos;
                }
            }
        }
        else if (Input.touchCount == 2)
        {
            // Scale the camera.
            // Record the distance between two touches.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                dis2Touch = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }
            else
            {
                // shift is positive when the fingers pinch together: going from 300 to 200 pixels
                // apart adds 1 to z.
                float shift = dis2Touch - Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                dis2Touch = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                curPos.z += shift / 100;
                myCamera.transform.position = curPos;
            }
        }
        else
        {
            foreach (GameObject o in objectsList)
            {
                // Turns 0.5 degrees per frame, so the idle speed depends on frame rate.
                o.transform.Rotate(Vector3.up * dir * 0.5f, Space.World);
            }
        }

    }
}
