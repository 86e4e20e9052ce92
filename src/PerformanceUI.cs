/*
 * Shows the graphics device name and a performance rank on a UILabel on the same object and, when
 * bShowFps is set, appends a smoothed frame rate. Update adds each frame's instantaneous rate to a
 * running sum. The FPS coroutine turns that sum into an average string every frequency seconds and
 * then resets it. OnGUI writes the string into the label.
 */
using UnityEngine;
using System.Collections;

public class PerformanceUI : MonoBehaviour
{

    public bool bShowFps;
    private int m_nRank;
    public float frequency = 0.5f;
    public int nbDecimal = 1;
    float accum = 0f;
    int frames = 0;
    Color color = Color.white;
    string sFPS = "";

    void Awake()
    {
        // The rank is read once here, and later label refreshes in OnGUI reuse this cached value.
        m_nRank = Performance.defaultPerformance.getRank();
        UILabel ulabel = GetComponent<UILabel>();
        if (ulabel)
            ulabel.text = "Performance = {" + SystemInfo.graphicsDeviceName + " }" + m_nRank.ToString();
    }
    
    void Start()
    {
        // The coroutine starts only if bShowFps is already true at this point, so turning it on
        // later does not start the averaging.
        if (bShowFps)
            StartCoroutine(FPS());
    }

    IEnumerator FPS()
    {
        while (true)
        {
            // Update the FPS meter evey 0.5 seconds
            float fps = accum / frames;
            // The format is "f" plus the clamped decimal count, so nbDecimal 1 and an average of
            // 59.94 give "59.9"; values outside 0 to 10 are clamped.
            sFPS = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));

            accum = 0;
            frames = 0;

            yield return new WaitForSeconds(frequency);
        }
    }

    void Update()
    {
        if (bShowFps)
        {
            // timeScale / deltaTime is this frame's rate: at timeScale 1 and a 0.02 s frame it
            // adds 50, so 25 such frames sum to 1250 and average 50.
            accum += Time.timeScale / Time.deltaTime;
            frames++;
        }
    }

    void OnGUI()
    {
        if (bShowFps)
        {
            UILabel ulabel = GetComponent<UILabel>();
            if (ulabel)
                ulabel.text = "Performance = {" +  SystemInfo.graphicsDeviceName + " }" + m_nRank.ToString() + " " + sFPS;
        }
    }
}
