/*
 * Loads the shared badge prefab from Resources, adds it under an NGUI widget and anchors it there;
 * Get later finds that badge again by the name its clone receives.
 */
using UnityEngine;

public class Badge
{
    public static GameObject Attach(UIWidget parent)
    {
        return Attach(parent, 0, 0);
    }

    public static GameObject Attach(UIWidget parent, int offsetX, int offsetY)
    {
        GameObject prefab = Resources.Load("UI/Common/Badge", typeof(GameObject)) as GameObject;
        GameObject ret = NGUITools.AddChild(parent.gameObject, prefab);

        UIWidget widget = ret.GetComponent<UIWidget>();
        widget.SetAnchor(parent.gameObject);
        // The left and right offsets differ by the badge's own width (integer halves), and the top
        // and bottom offsets by its height. For example, a width of 40 with offsetX 10 gives left
        // -10 and right 30.
        widget.leftAnchor.absolute = -widget.width / 2 + offsetX;
        widget.rightAnchor.absolute = widget.width / 2 + offsetX;
        widget.topAnchor.absolute = widget.height / 2 + offsetY;
        widget.bottomAnchor.absolute = -widget.height / 2 + offsetY;

        return ret;
    }

    public static GameObject Get(GameObject parent)
    {
        return PrefabHelper.Find<UIWidget>(parent, "Badge(Clone)").gameObject;
    }
}
