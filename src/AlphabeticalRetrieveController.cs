/*
 * Drives a 27-entry alphabet index ("#" then A to Z) built from an NGUI table and a slider. Awake
 * writes the letters into the table's labels. Dragging the slider picks the toggle whose row
 * matches the slider's scaled position, and Select goes the other way, picking a toggle by
 * character and moving the slider to it. Both paths record the chosen toggle and put its letter in
 * the bubble label.
 */
using UnityEngine;

public class AlphabeticalRetrieveController : MonoBehaviour
{
    public UISlider slider;
    public UITable table;
    public UITweener tweener_Bubble;
    public UILabel label_Bubble;

    private UIToggle selection;

    /// <summary>
    /// Text of the first label under the last chosen toggle, or null until Slider_OnChange or
    /// Select has chosen one.
    /// </summary>
    public string Selection
    {
        get
        {
            return selection != null ? selection.GetComponentInChildren<UILabel>().text : null;
        }
    }

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(slider.onChange, Slider_OnChange);
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 将第一、二个字母设为相关于表格的字母
    void Awake()
    {
//start 字母检索表
        UILabel[] labels = table.GetComponentsInChildren<UILabel>();
        // Label 0 gets "#" and labels 1 to 26 get A to Z; for example, i = 2 writes "C" into
        // labels[3].
        labels[0].text = "#";
        for (int i = 0; i < labels.Length && i < 26; ++i)
        {
            labels[i + 1].text = ((char)('A' + i)).ToString();
        }
//end
    }

    void Slider_OnChange()
    {


        float height = table.GetComponentInChildren<UIToggle>().GetComponent<UIWidget>().localSize.y;


        foreach (UIToggle toggle in table.GetComponentsInChildren<UIToggle>())
        {
            // Slider value v is scaled to v * 27 * height and compared with each toggle's |y|, and
            // the first toggle within half a row wins. With height 20 and v = 0.5 the target is
            // 270, so a toggle at y = -270 is picked.
            if (Mathf.Abs(Mathf.Abs(toggle.transform.localPosition.y) - slider.value * (27 * height)) < height / 2)
            {
                toggle.value = true;
                selection = toggle;
                label_Bubble.text = Selection;
                tweener_Bubble.ResetToBeginning();
                tweener_Bubble.PlayForward();
                break;
            }
        }
    }

    // 选择与val相关联的按钮，同时显示气泡文本提示
    public void Select(char val)
    {
        // 如果val不是字母的话
        if (!char.IsLetter(val))
            // 将#号视为索引
            val = '#';
//start 检索
        foreach (UIToggle toggle in table.GetComponentsInChildren<UIToggle>())
        {
            string str = PrefabHelper.Find<UILabel>(toggle.gameObject).text;
            if (string.Compare(str, val.ToString(), true) == 0)
            {
                toggle.value = true;
                selection = toggle;
                label_Bubble.text = Selection;
                // NGUI's static UIProgressBar.current points at this slider only while its value
                // is assigned below, and is cleared right after.
                UIProgressBar.current = slider;

                if (val == '#')
                {
                    slider.value = 0;
                }
                else
                {
                    // Band center for the letter: 'C' gives (3 + 0.5) / 27 = 0.1296. The
                    // letter is uppercased first, so lowercase input maps to the same band.
                    slider.value = ((char.ToUpper(val) - 'A' + 1) + .5f) / 27;
                }
                UIProgressBar.current = null;
                break;
            }
        }
//end
    }
}
