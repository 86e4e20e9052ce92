/*
 * Locks a widget's aspect ratio to baseWidth/baseHeight (1.5 by default), letting width drive when
 * the widget is relatively wider than the base. For example, 1136x640 gives 1.775 > 1.5, so it
 * uses BasedOnWidth.
 */
using UnityEngine;

public class SmartAspectRatioAdjuster : MonoBehaviour
{
    public int baseWidth = 960;
    public int baseHeight = 640;

    void Start()
    {
        UIWidget widget = GetComponent<UIWidget>();

        if (widget == null)
            return;
    
        if (widget.localSize.x / widget.localSize.y > (float) baseWidth / (float) baseHeight)
        {
            widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        }
        else
        {
            widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        }
        
        widget.aspectRatio = (float) baseWidth / (float) baseHeight;
    }

	// Update is called once per frame
    void Update()
    {
    }
}
