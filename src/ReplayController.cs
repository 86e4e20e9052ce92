using UnityEngine;

[AddComponentMenu("Tools/ReplayController")]
public class ReplayController : MonoBehaviour
{
    //控制显示时间
    public float updateInterval = 0.5f;
    //开始至今
    public float secondsLeft = 0f;

    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private float fps; // Current FPS value

    private GUIStyle fpsStyle = new GUIStyle();

    void Start()
    {
        fpsStyle.fontSize = 20;
        timeleft = updateInterval;

        //设置屏幕常亮
        Screen.sleepTimeout = -1;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame FPS scaled by timeScale. Dividing by frames gives the interval average,
        // e.g. 30 frames of 1/60 s average 60.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            fps = accum/frames;

            // Below 10 shows red, below 30 yellow, otherwise green.
            if (fps < 10) fpsStyle.normal.textColor = Color.red;
            else if (fps < 30) fpsStyle.normal.textColor = Color.yellow;
            else fpsStyle.normal.textColor = Color.green;

            // The interval restarts from the full length, so any overshoot is dropped.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    void OnGUI()
    {
        //在这里显示你的速度
        string format = System.String.Format("{0:F2} FPS", fps);
        GUI.Label(new Rect(100, 6, 80, 20), format, fpsStyle);
    }
}
