/*
 * Fades the colors of the listed objects and their children through a chain of segments. Segment
 * idx lasts durationTimes[idx] seconds and moves linearly from colors[idx] to colors[idx+1].
 * Update only acts once every updateTime seconds, and it moves startTime0 and idx on when a
 * segment completes. After the last segment it spends one tick resetting idx to 0, so the chain
 * repeats. Colors are written to any _Color and _TintColor material property.
 */
using UnityEngine;

[AddComponentMenu("Tools/SetMatColorByTime")]
public class SetMatColorByTime : MonoBehaviour
{
    //全局计时器
    public float startTime0;

    //每状态持续时间，运行时间不能少于最后一个状态
    public float[] durationTimes;
    //颜色，比状态数量多1，即结尾状态
    public Color[] colors;
    //逐帧频率
    public float updateTime = (0.05f);
    //控制物体
    public GameObject[] objects;

    //当前状态
    private int idx;
    //本次时间
    private float lastUpdateTime;


    private void Start()
    {
        lastUpdateTime = Time.time;
        idx = 0;
        //从游戏一开始计时，不需要再设置startTime0
        startTime0 = Time.time;
    }

    /// <summary>
    /// Index of the color being faded towards; it is recomputed before each use.
    /// </summary>
    int newIdx = 1;


    private void setColors(GameObject g, Color col)
    {
        //子物体也呈现颜色
        Component[] cps = g.GetComponentsInChildren<Transform>();
        foreach (Transform t in cps)
        {
            // The Transform list includes g itself, so the root object is colored as well.
            Renderer render = t.gameObject.renderer;
            if (render)
            {
                //有些带_Color成员
                if (render.material.HasProperty("_Color"))
                {
                    render.material.SetColor("_Color", col);
                }
                //有些带_TintColor成员
                if (render.material.HasProperty("_TintColor"))
                {
                    render.material.SetColor("_TintColor", col);
                }
            }
        }
    }

    protected void Update()
    {
        //是否到结束时间
        if (Time.time > startTime0)
        {
            // Gated by updateTime, so colors change at most once per interval, e.g. every 0.05 s.
            float curTime = Time.time;
            //是否到了刷新时间
            if (curTime - lastUpdateTime >= updateTime)
            {

                //当前状态有效
                if (idx < durationTimes.Length)
                {
                    newIdx = idx + 1;
                    // The last segment fades towards the end color, or back towards colors[0] if there is none.
                    if (newIdx >= colors.Length) newIdx = 0;

                    //透明度变化，动态计算
                    float alphaScale = (curTime - startTime0)/durationTimes[idx];

                    // alphaScale is the time since the segment start over its length, e.g. 1.5 s
                    // into a 2 s red-to-blue segment gives 0.75, so r = 0.25 and b = 0.75.
                    Color col = Color.black;
                    col.r = colors[idx].r + (colors[newIdx].r - colors[idx].r)*alphaScale;
                    col.g = colors[idx].g + (colors[newIdx].g - colors[idx].g)*alphaScale;
                    col.b = colors[idx].b + (colors[newIdx].b - colors[idx].b)*alphaScale;
                    col.a = colors[idx].a + (colors[newIdx].a - colors[idx].a)*alphaScale;

                    for (int i = 0; i < objects.Length; ++i)
                    {
                        if (objects[i])
                        {
                            setColors(objects[i], col);
                        }
                    }

                    // The boundary moves on by the nominal duration rather than to curTime, so any
                    // lateness carries into the next segment's progress.
                    if (alphaScale >= 1) //大于等于1
                    {
                        //下一状况的开始时间
                        startTime0 += durationTimes[idx];

                        //下一状态
                        ++idx;
                    }

                }
                else
                {
                    //最后一个状态保持原样，再次循环需要从头开始
                    idx = 0;
                }

                //刷新时间最后处理
                lastUpdateTime = curTime;
            }
        }
        else
        {
            //lastUpdateTime在startTime之前，但是必须设置
            lastUpdateTime = Time.time;
        }
    }

}
